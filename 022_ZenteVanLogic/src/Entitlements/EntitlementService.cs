/*
 * Decides and meters a customer's use of a product. EvaluateAsync loads repository data for one
 * instant and lets EntitlementPolicyEngine decide. ReserveAsync builds on it and reuses any
 * reservation already stored under the same customer, product and idempotency key, so retries
 * don't reserve twice. A granted reservation is then closed by CommitAsync with the actual
 * quantity, or by ReleaseAsync, both keyed by its reservation key.
 */
using ZenteVan.Domain.Entitlements;
using ZenteVan.Logic.Repositories;

namespace ZenteVan.Logic.Entitlements;

public sealed class EntitlementService
{
    private readonly IZenteVanRepository _repository;
    public EntitlementService(IZenteVanRepository repository) => _repository = repository;

    public async Task<EntitlementDecision> EvaluateAsync(
        EntitlementCheckRequest request,
        CancellationToken cancellationToken = default)
    {
        // The same instant feeds both loading and evaluating so they agree; a caller-supplied
        // AtUtc evaluates at another time, and a local value is converted to UTC first.
        var now = (request.AtUtc ?? DateTime.UtcNow).ToUniversalTime();
        var evaluation = await _repository.LoadEvaluationAsync(request, now, cancellationToken);
        return EntitlementPolicyEngine.Evaluate(request, evaluation, now);
    }
    public async Task<EntitlementReservationResult> ReserveAsync(
        EntitlementCheckRequest request, TimeSpan? reservationLifetime = null,
        CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrWhiteSpace(request.IdempotencyKey))
            throw new InvalidOperationException("An idempotency key is required to reserve entitlement usage.");
        var existing = await _repository.FindReservationAsync(
            request.CustomerKey, request.ProductCode, request.IdempotencyKey, cancellationToken);
        // An existing reservation is returned flagged IsExisting, without evaluating the request
        // again.
        if (existing is not null) return existing with { IsExisting = true };
        var decision = await EvaluateAsync(request, cancellationToken);
        // A denied request stores nothing and returns Guid.Empty as its reservation key, carrying
        // the decision.
        if (!decision.IsAllowed) return new EntitlementReservationResult(
            Guid.Empty, decision, null, false);
        // Expiry counts from the real current time, not AtUtc; with the default lifetime, a
        // reservation made at 10:00 UTC expires at 10:15.
        return await _repository.TryReserveAsync(
            request, decision, DateTime.UtcNow.Add(reservationLifetime ?? TimeSpan.FromMinutes(15)),
            cancellationToken);
    }
    public Task CommitAsync(
        EntitlementCommitRequest request, CancellationToken cancellationToken = default)
    {
        // An actual quantity of zero passes; only negative quantities are rejected.
        if (request.ReservationKey == Guid.Empty || request.ActualQuantity < 0 ||
            string.IsNullOrWhiteSpace(request.IdempotencyKey))
            throw new InvalidOperationException("A reservation, nonnegative actual quantity, and idempotency key are required.");
        return _repository.CommitReservationAsync(request, cancellationToken);
    }
    public Task ReleaseAsync(
        EntitlementReleaseRequest request, CancellationToken cancellationToken = default)
    {
        // Releasing needs no quantity, only the reservation and an idempotency key.
        if (request.ReservationKey == Guid.Empty || string.IsNullOrWhiteSpace(request.IdempotencyKey))
            throw new InvalidOperationException("A reservation and idempotency key are required.");
        return _repository.ReleaseReservationAsync(request, cancellationToken);
    }
}
