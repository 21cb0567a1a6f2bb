namespace ZenteVan.Domain.Administration;

/// <summary>
/// Payload submitted when a customer cancels their own subscription.
/// </summary>
public sealed record CustomerCancellationRequest(
    long CustomerId,
    long SubscriptionId,
    string? Reason = null);
