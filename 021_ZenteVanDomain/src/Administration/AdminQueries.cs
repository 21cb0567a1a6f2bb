/*
 * Immutable records carry customer search parameters in and return one page of customer list rows
 * with the overall total count.
 */
namespace ZenteVan.Domain.Administration;

public sealed record PageResult<T>(IReadOnlyList<T> Items, int Page, int PageSize, long TotalCount);

/// <summary>
/// Defaults are page 1, 50 rows per page, with inactive customers included.
/// </summary>
public sealed record CustomerSearchRequest(
    string? Search = null,
    int Page = 1,
    int PageSize = 50,
    bool IncludeInactive = true);

public sealed record CustomerListItem(
    long Id,
    string ExternalKey,
    string Name,
    string? Email,
    bool IsActive,
    int ActiveLicenseCount,
    int ActiveDeviceCount,
    DateTime CreatedUtc);
