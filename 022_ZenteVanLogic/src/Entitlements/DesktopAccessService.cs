/*
 * Activates a desktop license for a signed-in user and returns a DesktopAccessResult with an
 * outcome and a message. The checks run in a fixed order: lease signing must be set up, the
 * request fields must be present, sign-in must succeed and the email must be verified. It then
 * resolves one customer membership, finds the product, and confirms a usable grant or starts a
 * trial. Next it can release a chosen device, claims a device place, records the device details
 * and issues a signed offline lease. Each failed step returns at once, so later steps never run
 * after an earlier refusal.
 */
using ZenteVan.Domain.Administration;
using ZenteVan.Domain.Entitlements;
using ZenteVan.Domain.Identity;
using ZenteVan.Logic.Identity;
using ZenteVan.Logic.Repositories;

namespace ZenteVan.Logic.Entitlements;

public sealed class DesktopAccessService
{
    private readonly AdministrationIdentityService _identitySvc;
    private readonly IZenteVanRepository _repository;
    private readonly EntitlementLeaseService _leaseService;

    public DesktopAccessService(
        AdministrationIdentityService identityService,
        IZenteVanRepository repository,
        EntitlementLeaseService leaseService)
    {
        _identitySvc = identityService;
        _repository = repository;
        _leaseService = leaseService;
    }

    public async Task<DesktopAccessResult> ActivateAsync(DesktopAccessRequest request,
        CancellationToken cancellationToken = default)
    {
        // This runs first so that no credentials are checked when no lease could be signed anyway.
        if (!_leaseService.IsConfigured)
            return Result(DesktopAccessOutcome.InvalidRequest,
                "The licensing service is not ready to issue signed offline leases.");
        // These two fields are trimmed later, so a whitespace-only value is rejected here. User
        // name and password are not checked here and go straight to sign-in.
        if (string.IsNullOrWhiteSpace(request.ProductCode) || string.IsNullOrWhiteSpace(request.DeviceKey))
            return Result(DesktopAccessOutcome.InvalidRequest,
                "The product and device identity are required.");

        // Authenticate.
        var identity = await _identitySvc.SignInAsync(new AdministrationSignInRequest(
                request.UserName, request.Password, IdentityClientKind.Service),
            cancellationToken);
        // A null identity means sign-in failed.
        if (identity is null)
            return Result(DesktopAccessOutcome.InvalidCredentials,
                "The user name or password is incorrect.");

        // An unverified email is reported as InvalidCredentials, not as its own outcome.
        if (!await _repository.IsEmailVerifiedAsync(identity.UserId, cancellationToken))
            return Result(DesktopAccessOutcome.InvalidCredentials,
                "Verify the account email before activating a desktop license or trial.");

        var memberships = identity.Memberships;
        AuthenticatedCustomerMembership? membership;
        // With no customer key, the membership is picked only when there is exactly one. Zero or
        // two memberships both return CustomerSelectionRequired along with the list.
        if (string.IsNullOrWhiteSpace(request.CustomerKey))
        {
            if (memberships.Count != 1)
                return new DesktopAccessResult(DesktopAccessOutcome.CustomerSelectionRequired,
                    "Choose the customer that owns this license.", null, null, null, null,
                    Memberships: memberships);
            membership = memberships[0];
        }
        else
        {
            // The match ignores case and uses the trimmed key. A key the account has no membership
            // for is treated as a credential failure.
            membership = memberships.FirstOrDefault(item =>
                             string.Equals(item.CustomerKey, request.CustomerKey.Trim(),
                                 StringComparison.OrdinalIgnoreCase));
            if (membership is null)
                return Result(DesktopAccessOutcome.InvalidCredentials,
                    "This account cannot manage licenses for the selected customer.");
        }

        var products = await _repository.ListProductsAsync(cancellationToken);
        // Only products with IsActive equal to 1, of DesktopApp or SaaS kind, with a matching code
        // ignoring case are accepted.
        var product = products.FirstOrDefault(item =>
            item.IsActive == 1 &&
            item.ProductKind is RhoProductKind.DesktopApp or RhoProductKind.SaaS &&
            string.Equals(item.Code, request.ProductCode.Trim(), StringComparison.OrdinalIgnoreCase));
        if (product is null)
            return Result(DesktopAccessOutcome.InvalidRequest,
                "This desktop product is not available.", membership);

        var now = DateTime.UtcNow;
        var summary = await _repository.GetCustomerSummaryAsync(membership.CustomerKey, cancellationToken);
        // A grant counts if it is for this product, is Active, has started, and has no end, an end
        // not yet passed, or a grace end not yet passed. For example, EndsUtc yesterday with
        // GraceEndsUtc tomorrow is usable. A null summary gives false through the "== true".
        var hasUsableGrant = summary?.Grants.Any(grant =>
            grant.ProductId == product.Id &&
            grant.Status == EntitlementGrantStatus.Active &&
            grant.StartsUtc <= now &&
            (grant.EndsUtc == null || grant.EndsUtc >= now ||
             (grant.GraceEndsUtc != null && grant.GraceEndsUtc >= now))) == true;

        int? trialDays = null;
        // Start a trial only when no active grant applies. Existing
        // entitlements remain the source of truth.
        if (!hasUsableGrant && request.StartTrial)
        {
            // A trial is tried only when one is requested and no grant applies. TrialDays is kept
            // even when the start fails, so the result can report it.
            var startedTrial = await _repository.TryStartDesktopTrialAsync(
                identity.UserId, membership.CustomerKey, product.Code,
                request.DeviceKey.Trim(), request.DeviceName, request.Platform, cancellationToken);
            trialDays = startedTrial.TrialDays;
            if (!startedTrial.Started)
                return new DesktopAccessResult(DesktopAccessOutcome.TrialStartFailed, startedTrial.Message,
                    membership.CustomerKey, membership.CustomerName, product.Name,
                    TrialDays: startedTrial.TrialDays);
            // A started trial counts as a grant without reading the summary again.
            hasUsableGrant = true;
        }
        if (!hasUsableGrant)
            return new DesktopAccessResult(DesktopAccessOutcome.NoEntitlement,
                "No active license is available for this product. Buy a plan or start an available trial.",
                membership.CustomerKey, membership.CustomerName, product.Name);

        // Keep installed product instances aligned with the license while
        // leaving the number of simultaneous devices under the grant's control.
        var activeDevices = await _repository.ListActiveProductDevicesAsync(
            membership.CustomerKey, product.Code, cancellationToken);
        // The release happens before assignment, so the freed place can go to this device in the
        // same call. A device id not in the active list returns DeviceLimitReached with the list.
        if (request.ReleaseDeviceId is not null)
        {
            var selected = activeDevices.FirstOrDefault(item => item.DeviceId == request.ReleaseDeviceId.Value);
            if (selected is null)
                return new DesktopAccessResult(DesktopAccessOutcome.DeviceLimitReached,
                    "Choose one of this product's active devices to release.",
                    membership.CustomerKey, membership.CustomerName, product.Name,
                    Devices: activeDevices);
            await _repository.ReleaseDeviceAsync(
                new ReleaseDeviceRequest(selected.DeviceId, product.Id,
                    identity.UserName, "Customer self-service device replacement"),
                cancellationToken);
        }

        // The check asks for one unit of "application.access", scoped to the trimmed device key at
        // the same `now` used for grants.
        var availabilityRequest = new EntitlementCheckRequest(
            membership.CustomerKey,
            product.Code,
            "application.access",
            decimal.One,
            EntitlementScopeType.Device,
            DeviceKey: request.DeviceKey.Trim(),
            AtUtc: now);
        var assigned = await _repository.TryAssignForLeaseAsync(availabilityRequest, now, cancellationToken);
        if (!assigned)
        {
            // The list is read again so the returned devices reflect any release made above.
            activeDevices = await _repository.ListActiveProductDevicesAsync(
                membership.CustomerKey, product.Code, cancellationToken);
            return new DesktopAccessResult(DesktopAccessOutcome.DeviceLimitReached,
                "All licensed device places are in use. Release an existing device or upgrade to a plan with more devices.",
                membership.CustomerKey, membership.CustomerName, product.Name,
                Devices: activeDevices, TrialDays: trialDays);
        }

        // Device name and platform are saved only after a place has been assigned.
        await _repository.UpdateDeviceMetadataAsync(
            membership.CustomerKey,
            request.DeviceKey.Trim(),
            request.DeviceName,
            request.Platform,
            cancellationToken);

        // The lease is bound to the trimmed device key, which is passed both as the binding value
        // and as the final argument. The requested minutes are passed through unchanged.
        var lease = await _leaseService.IssueAsync(new EntitlementLeaseRequest(
            membership.CustomerKey,
            product.Code,
            EntitlementLeaseBinding.Device,
            request.DeviceKey.Trim(),
            request.RequestedMinutes,
            request.DeviceKey.Trim()), cancellationToken);

        return new DesktopAccessResult(DesktopAccessOutcome.Allowed,
            "The license is active on this device.",
            membership.CustomerKey, membership.CustomerName, product.Name, lease, TrialDays: trialDays);
    }

    /// <summary>
    /// Builds results that carry no product, device or lease data. The customer fields stay null
    /// when no membership is given.
    /// </summary>
    private static DesktopAccessResult Result(
        DesktopAccessOutcome outcome, string message,
        AuthenticatedCustomerMembership? membership = null) =>
        new(outcome, message, membership?.CustomerKey, membership?.CustomerName);
}
