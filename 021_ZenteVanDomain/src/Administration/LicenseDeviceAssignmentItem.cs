/*
 * Describes one device assigned to a customer's enrollment license as an immutable positional
 * record.
 */
namespace ZenteVan.Domain.Administration;

/// <summary>
/// Describes one customer-level device allocation for an enrollment license.
/// </summary>
public sealed record LicenseDeviceAssignmentItem(
    long AssignmentId,
    long DeviceId,
    string DeviceKey,
    string DisplayName,
    string Platform,
    DateTime? LastSeenUtc)
{
    /// <summary>
    /// These init properties take their values from the same-named parameters, keeping construction
    /// and deconstruction order.
    /// </summary>
    public long AssignmentId { get; init; } = AssignmentId;

    public long DeviceId { get; init; } = DeviceId;

    public string DeviceKey { get; init; } = DeviceKey;

    public string DisplayName { get; init; } = DisplayName;

    public string Platform { get; init; } = Platform;

    public DateTime? LastSeenUtc { get; init; } = LastSeenUtc;
}
