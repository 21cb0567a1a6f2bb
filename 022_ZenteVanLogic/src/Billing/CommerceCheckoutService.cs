/*
 * Starts a plan change for a customer and settles its payment. The repository prepares the change
 * first. A scheduled change returns at once. A change needing no payment is settled through the
 * same notification path the gateway uses. A paid change gets a hosted checkout session, whose
 * provider and session id are stored against the payment before its redirect URL is returned.
 */
using ZenteVan.Domain.Billing;
using ZenteVan.Logic.Repositories;

namespace ZenteVan.Logic.Billing;

public sealed class CommerceCheckoutService
{
    private readonly IZenteVanRepository _repository;
    private readonly ICommercePaymentGateway _paymentGateway;

    public CommerceCheckoutService(
        IZenteVanRepository repository, ICommercePaymentGateway paymentGateway)
    {
        _repository = repository; _paymentGateway = paymentGateway;
    }
    public async Task<PlanCheckoutResult> BeginAsync(
        long customerId, long planId, bool actorIsOwner, string actor,
        CancellationToken cancellationToken = default)
    {
        var prepared = await _repository.PreparePlanCheckoutAsync(
            customerId, planId, actorIsOwner, actor, cancellationToken);
        // A scheduled change stops here, before a payment record is required and before any
        // gateway call is made.
        if (prepared.IsScheduled) return new PlanCheckoutResult(
            prepared.Kind, false, true, prepared.Message, null);
        if (prepared.PaymentId is null)
            throw new InvalidOperationException("The plan change did not create a payment record.");
        if (!prepared.RequiresPayment)
        {
            // A free change is completed by applying a notification built locally, with a
            // reference of the form internal-free:{paymentId} and the current UTC time, instead of
            // calling the gateway.
            await _repository.ApplyPaymentNotificationAsync(new CommercePaymentNotification(
                prepared.PaymentId.Value, $"internal-free:{prepared.PaymentId.Value}",
                null, null, null, true, DateTime.UtcNow, null, null, null), cancellationToken);
            return new PlanCheckoutResult(
                prepared.Kind, false, false, prepared.Message, null);
        }
        var hosted = await _paymentGateway.CreateCheckoutAsync(prepared, cancellationToken);
        // The session is attached only after the gateway call returns; if CreateCheckoutAsync
        // throws, no session is stored for the payment.
        await _repository.AttachHostedPaymentSessionAsync(
            prepared.PaymentId.Value, _paymentGateway.Provider, hosted.SessionId, cancellationToken);
        return new PlanCheckoutResult(
            prepared.Kind, true, false, prepared.Message, hosted.RedirectUrl);
    }
    /// <summary>
    /// The gateway turns the raw payload and signature into a notification, which then goes through
    /// the same repository method used for free changes.
    /// </summary>
    public Task ProcessNotificationAsync(
        string payload, string signature, CancellationToken cancellationToken = default)
        => _repository.ApplyPaymentNotificationAsync(
            _paymentGateway.ReadNotification(payload, signature), cancellationToken);
}
