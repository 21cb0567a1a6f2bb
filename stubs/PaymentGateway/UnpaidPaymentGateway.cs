// Stand-in for the hosted payment provider behind ICommercePaymentGateway (a card-payment service
// such as Stripe, which cannot be reached here). It never takes a payment: every checkout it opens
// stays unpaid. A notification is accepted only when it carries the HMAC-SHA256 signature of its
// exact payload under the secret it is built with. The service builds it with none, so it refuses
// every notification; only a test that builds its own gateway with a secret can report a checkout
// as paid or failed.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using ZenteVan.Domain.Billing;
using ZenteVan.Logic.Billing;

namespace ZenteVan.PaymentGateway.StandIn;

public sealed class UnpaidPaymentGateway : ICommercePaymentGateway
{
    private readonly byte[] secret;
    private readonly string checkoutBaseUrl;

    public UnpaidPaymentGateway(string notificationSecret, string checkoutBaseUrl)
    {
        secret = Encoding.UTF8.GetBytes(notificationSecret ?? string.Empty);
        this.checkoutBaseUrl = checkoutBaseUrl.TrimEnd('/');
    }

    public BillingPaymentProvider Provider => BillingPaymentProvider.External;

    /// <summary>Opens a session that nobody can pay; the session id (last part of the redirect address) carries the payment id.</summary>
    public Task<HostedPaymentSession> CreateCheckoutAsync(PreparedPlanCheckout checkout, CancellationToken cancellationToken = default)
    {
        var sessionId = $"standin_{checkout.PaymentId}_{Guid.NewGuid():N}";
        return Task.FromResult(new HostedPaymentSession(sessionId, $"{checkoutBaseUrl}/{sessionId}"));
    }

    public CommercePaymentNotification ReadNotification(string payload, string signature)
    {
        if (secret.Length == 0) throw new InvalidOperationException("Payment notifications are not configured.");
        var expected = HMACSHA256.HashData(secret, Encoding.UTF8.GetBytes(payload ?? string.Empty));
        byte[] given;
        try { given = Convert.FromHexString(signature ?? string.Empty); }
        catch (FormatException) { given = []; }
        if (!CryptographicOperations.FixedTimeEquals(expected, given)) throw new InvalidOperationException("The payment notification signature is invalid.");
        return JsonSerializer.Deserialize<CommercePaymentNotification>(payload!, JsonSerializerOptions.Web)
            ?? throw new InvalidOperationException("The payment notification is empty.");
    }
}
