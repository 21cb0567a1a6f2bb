/*
 * Records one used quantity for a customer, product and entitlement definition at a point in time,
 * as a plain property bag with no behaviour.
 */
namespace ZenteVan.Domain.Entitlements;

/// <summary>Usage ledger line.</summary>
public sealed class EntitlementUsageEvent
{
    public long Id { get; set; }

    public string IdempotencyKey { get; set; } = string.Empty;
    public long CustomerId { get; set; }
    public long ProductId { get; set; }
    public long EntitlementDefinitionId { get; set; }
    /// <summary>
    /// Nullable, so an event can exist without a linked reservation.
    /// </summary>
    public long? ReservationId { get; set; }
    public decimal Quantity { get; set; }
    public string? SubjectKey { get; set; }
    public string? ResourceKey { get; set; }
    public string MetadataJson { get; set; } = null!;
    public DateTime OccurredUtc { get; set; }
}
