using ZenteVan.Domain.Billing;

namespace ZenteVan.Logic.Billing;

/// <summary>
/// Creates hosted checkout sessions and verifies payment-provider notifications.
/// Card data must never be accepted by this interface; implementations receive
/// only the prepared billing references and checkout amounts.
/// </summary>
public interface ICommercePaymentGateway
{
    BillingPaymentProvider Provider { get; }

    Task<HostedPaymentSession> CreateCheckoutAsync(
        PreparedPlanCheckout checkout,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Parses a provider notification only after checking its signature against the raw payload;
    /// the payload must be passed exactly as received.
    /// </summary>
    CommercePaymentNotification ReadNotification(string payload, string signature);
}
