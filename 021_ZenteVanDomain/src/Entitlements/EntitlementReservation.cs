/*
 * Holds one reserved quantity of an entitlement for a customer and product, with its committed
 * amount, status and time bounds; it has no behaviour, so nothing here checks that these values
 * agree.
 */
namespace ZenteVan.Domain.Entitlements;

/// <summary>
/// One reservation row.
/// </summary>
public sealed class EntitlementReservation
{
    public long Id { get; set; }
    public Guid ReservationKey { get; set; }
    public long CustomerId { get; set; }
    public long ProductId { get; set; }
    public long EntitlementDefinitionId { get; set; }
    public decimal ReservedQuantity { get; set; }
    public decimal CommittedQuantity { get; set; }
    public EntitlementReservationStatus Status { get; set; }
    public DateTime WindowStartsUtc { get; set; }
    public DateTime WindowEndsUtc { get; set; }
    public DateTime ExpiresUtc { get; set; }

    public string IdempotencyKey { get; set; } = string.Empty;

    /// <summary>
    /// Declared non-nullable but starts as null, because null! only suppresses the nullable
    /// warning.
    /// </summary>
    public string ContextJson { get; set; } = null!;
    public DateTime CreatedUtc { get; set; }
    /// <summary>
    /// Null until set; the type allows a reservation with no completion time.
    /// </summary>
    public DateTime? CompletedUtc { get; set; }
}
