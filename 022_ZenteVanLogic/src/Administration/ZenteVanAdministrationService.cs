/*
 * Checks and normalizes administrative requests for subscriptions, plan and customer catalogs,
 * licenses, products, entitlement definitions, plans, customers and their members, then passes
 * each one to the matching IZenteVanRepository method. A write method tests its rules in order and
 * throws InvalidOperationException at the first one that fails. It then builds a trimmed or
 * canonical copy with a `with` expression and forwards that copy. Read methods mostly pass
 * straight through, but several return a null result for a non-positive id without calling the
 * repository. The only state is the repository and password hasher given to the constructor. The
 * password hasher is used only when saving a customer member.
 */
using ZenteVan.Domain.Administration;
using ZenteVan.Domain.Billing;
using ZenteVan.Domain.Entitlements;
using ZenteVan.Domain.Identity;
using ZenteVan.Logic.Identity;
using ZenteVan.Logic.Repositories;
using System.Net.Mail;

namespace ZenteVan.Logic.Administration;

/// <summary>
/// No method here is marked async; each returns the repository's task directly. A failed check
/// therefore throws synchronously when the method is called, before any task exists, not when the
/// caller awaits.
/// </summary>
public sealed class ZenteVanAdministrationService
{
    private readonly IZenteVanRepository _repository;
    private readonly PlatformPasswordHasher _passwordHasher;
    /// <summary>
    /// Both dependencies are stored as given, with no null checks, and are used for the lifetime of
    /// the instance.
    /// </summary>
    public ZenteVanAdministrationService(IZenteVanRepository repository, PlatformPasswordHasher passwordHasher)
    { _repository = repository; _passwordHasher = passwordHasher; }

    /// <summary>
    /// The key fields must not be blank, but they are forwarded untrimmed. An end equal to the
    /// start is rejected. Enum.IsDefined catches status values cast from numbers that the enum does
    /// not name.
    /// </summary>
    public Task<long> ActivateSubscriptionAsync(SubscriptionActivationRequest request, CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrWhiteSpace(request.CustomerKey) || string.IsNullOrWhiteSpace(request.ProductCode) || string.IsNullOrWhiteSpace(request.PlanCode) || string.IsNullOrWhiteSpace(request.ExternalSubscriptionKey))
            throw new InvalidOperationException("Customer, product, plan, and external subscription keys are required.");
        if (request.EndsUtc <= request.StartsUtc) throw new InvalidOperationException("Subscription end must be after its start.");
        if (!Enum.IsDefined(request.Status)) throw new InvalidOperationException("The subscription status is invalid.");
        return _repository.ActivateSubscriptionAsync(request, cancellationToken);
    }

    /// <summary>
    /// Text fields, flags and entitlement seeds are normalized before the upsert.
    /// </summary>
    public Task<long> UpsertPlanCatalogAsync(PlanCatalogUpsertRequest request, CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrWhiteSpace(request.ProductCode) || string.IsNullOrWhiteSpace(request.ProductName) || string.IsNullOrWhiteSpace(request.PlanCode) || string.IsNullOrWhiteSpace(request.PlanName))
            throw new InvalidOperationException("Product and plan identities are required.");
        if (request.PlanAmountMinor < 0) throw new InvalidOperationException("Plan price cannot be negative.");
        // The length is counted after trimming, so a padded code of three characters passes and is
        // sent on trimmed and upper-cased. Only the length is checked here.
        if (request.PlanCurrency.Trim().Length != 3) throw new InvalidOperationException("Plan currency must be a three-letter code.");
        if (request.Entitlements.Count == 0) throw new InvalidOperationException("A plan must define at least one entitlement policy.");
        // Any flag value other than 1 becomes 0; for example, a PlanIsActive of 2 is stored as
        // inactive. Entitlements go through the EntitlementPolicySeed overload of
        // NormalizeEntitlements.
        return _repository.UpsertPlanCatalogAsync(request with { ProductCode=request.ProductCode.Trim(), ProductName=request.ProductName.Trim(), PlanCode=request.PlanCode.Trim(), PlanName=request.PlanName.Trim(), PlanCurrency=request.PlanCurrency.Trim().ToUpperInvariant(), PlanIsActive=request.PlanIsActive==1?1:0, PlanIsPublic=request.PlanIsPublic==1?1:0, Entitlements=NormalizeEntitlements(request.Entitlements) }, cancellationToken);
    }

    public Task<long> UpsertCustomerCatalogAsync(CustomerCatalogUpsertRequest request, CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrWhiteSpace(request.CustomerKey) || string.IsNullOrWhiteSpace(request.CustomerName)) throw new InvalidOperationException("Customer identity is required.");
        // MailAddress.TryCreate parses the trimmed value. A missing or unparsable address fails
        // the check.
        if (!MailAddress.TryCreate(request.OwnerEmail?.Trim(), out var owner)) throw new InvalidOperationException("A valid owner email address is required.");
        // owner.Address keeps only the address part, so input that carries a display name is
        // forwarded without it.
        return _repository.UpsertCustomerCatalogAsync(request with { CustomerKey=request.CustomerKey.Trim(), CustomerName=request.CustomerName.Trim(), OwnerEmail=owner.Address }, cancellationToken);
    }

    public Task SetSubscriptionStateAsync(SubscriptionStateRequest request, CancellationToken cancellationToken = default)
    {
        // Unlike activation, a state change needs no plan code. A reason and an actor are also
        // required.
        if (string.IsNullOrWhiteSpace(request.CustomerKey) || string.IsNullOrWhiteSpace(request.ProductCode) || string.IsNullOrWhiteSpace(request.ExternalSubscriptionKey)) throw new InvalidOperationException("Customer, product, and external subscription keys are required.");
        if (string.IsNullOrWhiteSpace(request.Reason) || string.IsNullOrWhiteSpace(request.Actor)) throw new InvalidOperationException("A subscription state change requires a reason and actor.");
        // All fields, including Reason and Actor, are forwarded untrimmed.
        return _repository.SetSubscriptionStateAsync(request, cancellationToken);
    }

    public Task<long> GrantAdministrativeAsync(AdministrativeGrantRequest request, CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrWhiteSpace(request.Reason) || string.IsNullOrWhiteSpace(request.IssuedBy)) throw new InvalidOperationException("An administrative grant requires a reason and issuer.");
        // A full-product grant may come with an empty entitlement list. A partial grant needs at
        // least one entitlement.
        if (!request.FullProduct && request.Entitlements.Count == 0) throw new InvalidOperationException("Select the full product or at least one entitlement.");
        // Only customer-scoped grants may omit PrincipalKey; every other scope type must name a
        // principal.
        if (request.ScopeType != EntitlementScopeType.Customer && string.IsNullOrWhiteSpace(request.PrincipalKey)) throw new InvalidOperationException("A scoped administrative grant requires a principal.");
        return _repository.GrantAdministrativeAsync(request with { Entitlements=NormalizeEntitlements(request.Entitlements) }, cancellationToken);
    }

    /// <summary>
    /// ExternalKey is the only field checked; the request is forwarded unchanged.
    /// </summary>
    public Task<long> AssignAsync(AssignmentRequest request, CancellationToken cancellationToken = default)
        => string.IsNullOrWhiteSpace(request.ExternalKey) ? throw new InvalidOperationException("Assignment identity is required.") : _repository.AssignAsync(request, cancellationToken);

    /// <summary>
    /// The grant id itself is not range-checked here, only the reason and the actor.
    /// </summary>
    public Task RevokeGrantAsync(long grantId, string reason, string revokedBy, CancellationToken cancellationToken = default)
        => string.IsNullOrWhiteSpace(reason) || string.IsNullOrWhiteSpace(revokedBy) ? throw new InvalidOperationException("Revocation reason and actor are required.") : _repository.RevokeGrantAsync(grantId, reason, revokedBy, cancellationToken);

    /// <summary>
    /// A zero or negative id gives a completed task holding null, so the repository is never
    /// queried for it.
    /// </summary>
    public Task<LicenseAdministrationDetail?> GetLicenseAdministrationAsync(long grantId, CancellationToken cancellationToken = default)
        => grantId <= 0 ? Task.FromResult<LicenseAdministrationDetail?>(null) : _repository.GetLicenseAdministrationAsync(grantId, cancellationToken);

    public Task SaveLicenseAsync(SaveLicenseRequest request, CancellationToken cancellationToken = default)
    {
        // PlanId is optional, but when present it must be positive.
        if (request.GrantId <= 0) throw new InvalidOperationException("The license identity is required.");
        if (request.PlanId.HasValue && request.PlanId.Value <= 0) throw new InvalidOperationException("The selected plan is invalid.");
        if (!Enum.IsDefined(request.Source) || !Enum.IsDefined(request.Status) || !Enum.IsDefined(request.ScopeType)) throw new InvalidOperationException("The selected license source, status, or scope is invalid.");
        if (request.ScopeType != EntitlementScopeType.Customer && string.IsNullOrWhiteSpace(request.PrincipalKey)) throw new InvalidOperationException("A scoped license requires a principal identity.");
        // A license with no end date is open-ended; when an end is given, it must come strictly
        // after the start.
        if (request.EndsUtc.HasValue && request.EndsUtc.Value <= request.StartsUtc) throw new InvalidOperationException("The license end must be after its start.");
        // Grace may end exactly when the license ends, because only a strictly earlier grace end
        // is rejected. A grace date without an end date always fails.
        if (request.GraceEndsUtc.HasValue && (!request.EndsUtc.HasValue || request.GraceEndsUtc.Value < request.EndsUtc.Value)) throw new InvalidOperationException("Grace access requires an end date and cannot end before it.");
        if (string.IsNullOrWhiteSpace(request.Actor)) throw new InvalidOperationException("The administrator identity is required.");
        // Policies are grouped by trimmed code plus policy type, with case ignored, so two
        // policies whose codes differ only in case or surrounding spaces count as duplicates if
        // their policy type is the same. The same code with different policy types is allowed. The
        // first duplicated group found is the one reported.
        var duplicate=request.Entitlements.GroupBy(item=>(item.EntitlementCode.Trim(),item.PolicyType),StringTupleComparer.OrdinalIgnoreCase).FirstOrDefault(group=>group.Count()>1);
        if(duplicate!=null) throw new InvalidOperationException($"The {duplicate.Key.Item1} policy is duplicated.");
        foreach(var policy in request.Entitlements)
        {
            // Each policy's code must not be blank, and all four enum fields must be defined
            // values.
            if(string.IsNullOrWhiteSpace(policy.EntitlementCode) || !Enum.IsDefined(policy.PolicyType) || !Enum.IsDefined(policy.MergeStrategy) || !Enum.IsDefined(policy.OverageBehavior) || !Enum.IsDefined(policy.WindowType)) throw new InvalidOperationException("Every entitlement policy must have a valid definition and policy configuration.");
            // Rolling windows must state a duration; a zero or negative number of seconds is
            // rejected.
            if(policy.RollingWindowSeconds is <=0 && policy.WindowType==EntitlementWindowType.Rolling) throw new InvalidOperationException($"{policy.EntitlementCode} requires a positive rolling-window duration.");
            // Limit policies that are not unlimited need a non-negative whole number. For example,
            // 2.5 truncates to 2, does not match, and is rejected, while 3.0 passes.
            if(policy.PolicyType==EntitlementPolicyType.Limit && !policy.IsUnlimited && (!policy.NumericValue.HasValue || policy.NumericValue.Value<0 || decimal.Truncate(policy.NumericValue.Value)!=policy.NumericValue.Value)) throw new InvalidOperationException("The registered-device limit must be a non-negative whole number or unlimited.");
        }
        // Unlimited policies have NumericValue cleared, so a stale number cannot travel with them.
        // Text and metadata are only trimmed here, so a blank value becomes an empty string rather
        // than null. Reason is optional and trimmed when present.
        var normalized=request with { PrincipalKey=request.PrincipalKey?.Trim(), PrincipalName=request.PrincipalName?.Trim(), Reason=request.Reason?.Trim(), Actor=request.Actor.Trim(), Entitlements=request.Entitlements.Select(item=>item with { EntitlementCode=item.EntitlementCode.Trim(), NumericValue=item.IsUnlimited?null:item.NumericValue, TextValue=item.TextValue?.Trim(), MetadataJson=item.MetadataJson?.Trim() }).ToList() };
        return _repository.SaveLicenseAsync(normalized,cancellationToken);
    }

    /// <summary>
    /// The request is forwarded without any checks on the id or on releasedBy.
    /// </summary>
    public Task ReleaseAssignmentAsync(long assignmentId, string releasedBy, CancellationToken cancellationToken = default)
        => _repository.ReleaseAssignmentAsync(assignmentId, releasedBy, cancellationToken);

    public Task<IReadOnlyList<RhoProduct>> ListProductsAsync(CancellationToken cancellationToken = default)
        => _repository.ListProductsAsync(cancellationToken);

    /// <summary>
    /// The product id is passed through unchecked; the result is whatever the repository returns
    /// for it.
    /// </summary>
    public Task<IReadOnlyList<EntitlementDefinition>> ListDefinitionsAsync(long productId, CancellationToken cancellationToken = default)
        => _repository.ListDefinitionsAsync(productId, cancellationToken);

    /// <summary>
    /// This uses the same non-positive id short-circuit as the license lookup.
    /// </summary>
    public Task<ProductAdministrationDetail?> GetProductAdministrationAsync(long productId, CancellationToken cancellationToken = default)
        => productId <= 0 ? Task.FromResult<ProductAdministrationDetail?>(null) : _repository.GetProductAdministrationAsync(productId, cancellationToken);

    public Task<long> SaveProductAsync(SaveProductRequest request, CancellationToken cancellationToken = default)
    {
        // A null Id does not match the pattern and passes; only an explicit zero or negative id is
        // refused.
        if (request.Id is <= 0) throw new InvalidOperationException("The product identity is invalid.");
        // The bounds are inclusive and apply to the trimmed length, so a two-character code is
        // accepted and a 181-character one is not.
        if (request.Code.Trim().Length is < 2 or > 180) throw new InvalidOperationException("Product code must contain between 2 and 180 characters.");
        if (request.Name.Trim().Length is < 2 or > 300) throw new InvalidOperationException("Product name must contain between 2 and 300 characters.");
        // A null description yields a null length, the comparison is false, and a missing
        // description passes.
        if (request.Description?.Trim().Length > 1200) throw new InvalidOperationException("Product description cannot exceed 1200 characters.");
        if (!Enum.IsDefined(request.ProductKind)) throw new InvalidOperationException("The product kind is invalid.");
        // The linked application is optional, and a null id passes this check.
        if (request.CatalogApplicationId is <= 0) throw new InvalidOperationException("The linked release application is invalid.");
        if (string.IsNullOrWhiteSpace(request.Actor)) throw new InvalidOperationException("The administrator identity is required.");
        // A blank description is stored as null through NullIfBlank. Code, name and actor are
        // trimmed.
        return _repository.SaveProductAsync(request with { Code=request.Code.Trim(), Name=request.Name.Trim(), Description=NullIfBlank(request.Description), Actor=request.Actor.Trim() }, cancellationToken);
    }

    public Task<long> SaveEntitlementDefinitionAsync(SaveEntitlementDefinitionRequest request, CancellationToken cancellationToken = default)
    {
        // A null Id passes, but ProductId is not nullable here and must be positive.
        if (request.Id is <=0 || request.ProductId<=0) throw new InvalidOperationException("The entitlement identity is invalid.");
        if (request.Code.Trim().Length is < 2 or > 180) throw new InvalidOperationException("Entitlement code must contain between 2 and 180 characters.");
        if (request.Name.Trim().Length is < 2 or > 240) throw new InvalidOperationException("Entitlement name must contain between 2 and 240 characters.");
        if (request.Description?.Trim().Length > 1200) throw new InvalidOperationException("Entitlement description cannot exceed 1200 characters.");
        // All four enum fields must be defined values.
        if (!Enum.IsDefined(request.ValueType) || !Enum.IsDefined(request.DefaultPolicyType) || !Enum.IsDefined(request.DefaultMergeStrategy) || !Enum.IsDefined(request.AssignmentScope)) throw new InvalidOperationException("The entitlement type, policy, merge strategy, or scope is invalid.");
        if (string.IsNullOrWhiteSpace(request.Actor)) throw new InvalidOperationException("The administrator identity is required.");
        // The input is normalized as in SaveProductAsync.
        return _repository.SaveEntitlementDefinitionAsync(request with { Code=request.Code.Trim(), Name=request.Name.Trim(), Description=NullIfBlank(request.Description), Actor=request.Actor.Trim() }, cancellationToken);
    }

    public Task<long> SavePlanAsync(SavePlanRequest request, CancellationToken cancellationToken = default)
    {
        if (request.Id is <=0 || request.ProductId<=0) throw new InvalidOperationException("The plan identity is invalid.");
        if (request.Code.Trim().Length is < 2 or > 180) throw new InvalidOperationException("Plan code must contain between 2 and 180 characters.");
        if (request.Name.Trim().Length is < 2 or > 240) throw new InvalidOperationException("Plan name must contain between 2 and 240 characters.");
        if (request.Description?.Trim().Length > 1200) throw new InvalidOperationException("Plan description cannot exceed 1200 characters.");
        if (!Enum.IsDefined(request.TermType) || !Enum.IsDefined(request.Interval)) throw new InvalidOperationException("The plan term or interval is invalid.");
        // `is not > 0` also matches null, so a custom interval with no day count is rejected along
        // with zero or negative counts.
        if (request.Interval == BillingInterval.Custom && request.CustomIntervalDays is not > 0) throw new InvalidOperationException("A custom interval requires a positive number of days.");
        if (request.TermType == BillingTermType.FixedTerm && request.FixedTermDays is not > 0) throw new InvalidOperationException("A fixed-term plan requires a positive number of days.");
        if (request.TermType == BillingTermType.Trial && request.TrialDays is not > 0) throw new InvalidOperationException("A trial plan requires a positive number of trial days.");
        // Offline lease days are optional; a null value passes, and only an explicit zero or
        // negative count fails.
        if (request.OfflineLeaseDays is <=0) throw new InvalidOperationException("Offline lease days must be positive when specified.");
        // The currency check matches the plan-catalog upsert: the trimmed length must be 3, and
        // the code is upper-cased when forwarded.
        if (request.Currency.Trim().Length != 3) throw new InvalidOperationException("Plan currency must be a three-letter code.");
        if (request.AmountMinor < 0) throw new InvalidOperationException("Plan price cannot be negative.");
        if (request.Entitlements.Count == 0) throw new InvalidOperationException("A plan must contain at least one entitlement policy.");
        if (string.IsNullOrWhiteSpace(request.Actor)) throw new InvalidOperationException("The administrator identity is required.");
        // Duplicate detection is the same as in SaveLicenseAsync: trimmed code plus policy type,
        // with case ignored.
        var duplicate=request.Entitlements.GroupBy(item=>(item.EntitlementCode.Trim(),item.PolicyType),StringTupleComparer.OrdinalIgnoreCase).FirstOrDefault(group=>group.Count()>1);
        if(duplicate!=null) throw new InvalidOperationException($"The {duplicate.Key.Item1} policy is duplicated.");
        foreach(var policy in request.Entitlements)
        {
            if(string.IsNullOrWhiteSpace(policy.EntitlementCode) || !Enum.IsDefined(policy.PolicyType) || !Enum.IsDefined(policy.MergeStrategy) || !Enum.IsDefined(policy.OverageBehavior) || !Enum.IsDefined(policy.WindowType)) throw new InvalidOperationException("Every plan policy must have a valid definition and policy configuration.");
            // Unlike the license check, `is not > 0` also rejects a rolling window whose duration
            // is null.
            if(policy.WindowType==EntitlementWindowType.Rolling && policy.RollingWindowSeconds is not > 0) throw new InvalidOperationException($"{policy.EntitlementCode} requires a positive rolling-window duration.");
        }
        // Blank text, metadata and provider ids become null here, not empty strings. Unlimited
        // policies have NumericValue cleared.
        return _repository.SavePlanAsync(request with { Code=request.Code.Trim(), Name=request.Name.Trim(), Description=NullIfBlank(request.Description), Currency=request.Currency.Trim().ToUpperInvariant(), ProviderProductId=NullIfBlank(request.ProviderProductId), ProviderPriceId=NullIfBlank(request.ProviderPriceId), Actor=request.Actor.Trim(), Entitlements=request.Entitlements.Select(item=>item with { EntitlementCode=item.EntitlementCode.Trim(), NumericValue=item.IsUnlimited?null:item.NumericValue, TextValue=NullIfBlank(item.TextValue), MetadataJson=NullIfBlank(item.MetadataJson) }).ToList() }, cancellationToken);
    }

    /// <summary>
    /// The customer key is forwarded as given, without trimming or a blank check.
    /// </summary>
    public Task<CustomerEntitlementSummary?> GetCustomerSummaryAsync(string customerKey, CancellationToken cancellationToken = default)
        => _repository.GetCustomerSummaryAsync(customerKey, cancellationToken);

    /// <summary>
    /// The current UTC time is read here and passed to the repository as the dashboard's reference
    /// moment.
    /// </summary>
    public Task<AdministrationDashboardSnapshot> GetDashboardAsync(CancellationToken cancellationToken=default)=>_repository.GetAdministrationDashboardAsync(DateTime.UtcNow,cancellationToken);
    /// <summary>
    /// Paging is clamped rather than rejected: page 0 becomes 1, a page size of 500 becomes 200,
    /// and a page size of 0 becomes 1. The search text is trimmed.
    /// </summary>
    public Task<PageResult<CustomerListItem>> SearchCustomersAsync(CustomerSearchRequest request,CancellationToken cancellationToken=default)
    { var safe=request with { Search=request.Search?.Trim(), Page=Math.Max(1,request.Page), PageSize=Math.Clamp(request.PageSize,1,200) }; return _repository.SearchCustomersAsync(safe,cancellationToken); }
    /// <summary>
    /// A non-positive customer id returns a completed null task.
    /// </summary>
    public Task<CustomerAdministrationDetail?> GetCustomerDetailAsync(long customerId,CancellationToken cancellationToken=default)=>customerId<=0?Task.FromResult<CustomerAdministrationDetail?>(null):_repository.GetCustomerDetailAsync(customerId,cancellationToken);

    public Task<long> SaveCustomerAsync(SaveCustomerRequest request,CancellationToken cancellationToken=default)
    {
        if(string.IsNullOrWhiteSpace(request.Name)) throw new InvalidOperationException("Customer name is required.");
        // Email is optional; when given, it only needs to contain an '@'. Member saves use a
        // stricter parse.
        if(!string.IsNullOrWhiteSpace(request.Email) && !request.Email.Contains('@',StringComparison.Ordinal)) throw new InvalidOperationException("Enter a valid customer email address.");
        // A whitespace-only email passes the check and is trimmed to an empty string, not null.
        return _repository.SaveCustomerAsync(request with { Name=request.Name.Trim(), Email=request.Email?.Trim(), ExternalKey=request.ExternalKey?.Trim() },cancellationToken);
    }

    public Task<long> SaveCustomerMemberAsync(SaveCustomerMemberRequest request,CancellationToken cancellationToken=default)
    {
        if(request.CustomerId<=0) throw new InvalidOperationException("The customer identity is required.");
        // Both ids are optional, but any id that is supplied must be positive.
        if((request.MembershipId.HasValue && request.MembershipId.Value<=0) || (request.UserId.HasValue && request.UserId.Value<=0)) throw new InvalidOperationException("The person identity is invalid.");
        // A null username becomes an empty string, so the length check below rejects it instead of
        // throwing on null.
        var userName=request.UserName?.Trim()??string.Empty;
        var displayName=request.DisplayName?.Trim()??string.Empty;
        // Inclusive bounds on the trimmed length: 3 to 120 characters for the username and 2 to
        // 200 for the display name.
        if(userName.Length is < 3 or > 120) throw new InvalidOperationException("Username must contain between 3 and 120 characters.");
        if(displayName.Length is < 2 or > 200) throw new InvalidOperationException("Display name must contain between 2 and 200 characters.");
        if(!Enum.IsDefined(request.Role)) throw new InvalidOperationException("The customer role is invalid.");
        // Actor and reason are required and are trimmed in the forwarded copy.
        if(string.IsNullOrWhiteSpace(request.Actor)||string.IsNullOrWhiteSpace(request.Reason)) throw new InvalidOperationException("Person changes require an administrator and reason.");
        string? email=null;
        if(!string.IsNullOrWhiteSpace(request.Email))
        {
            var value=request.Email.Trim();
            // After trimming, the parsed address must equal the input with case ignored. Input
            // that TryCreate reshapes, such as a value with a display name, is rejected rather
            // than silently reduced.
            if(!MailAddress.TryCreate(value,out var address) || !string.Equals(address.Address,value,StringComparison.OrdinalIgnoreCase)) throw new InvalidOperationException("Enter a valid email address.");
            email=address.Address;
        }
        // When no new password is given, the hash stays null and the repository receives a null
        // hash.
        string? hash=null;
        if(!string.IsNullOrWhiteSpace(request.NewPassword))
        {
            // Length is counted on the raw password, including spaces. It needs at least 10
            // characters with one letter and one digit, and char.IsLetter accepts letters from any
            // script.
            if(request.NewPassword.Length<10 || !request.NewPassword.Any(char.IsLetter) || !request.NewPassword.Any(char.IsDigit)) throw new InvalidOperationException("The new password must contain at least 10 characters with letters and numbers.");
            // The password is hashed here, before anything is forwarded.
            hash=_passwordHasher.Hash(request.NewPassword);
        }
        // NewPassword is set to null in the forwarded copy, so only the hash passed as a separate
        // argument reaches the repository.
        var normalized=request with { UserName=userName, DisplayName=displayName, Email=email, NewPassword=null, Actor=request.Actor.Trim(), Reason=request.Reason.Trim() };
        return _repository.SaveCustomerMemberAsync(normalized,hash,cancellationToken);
    }

    /// <summary>
    /// Actor and reason are required, but the request is forwarded untrimmed.
    /// </summary>
    public Task SetCustomerStatusAsync(SetCustomerStatusRequest request,CancellationToken cancellationToken=default)
        => string.IsNullOrWhiteSpace(request.Actor)||string.IsNullOrWhiteSpace(request.Reason)?throw new InvalidOperationException("Customer status changes require an actor and reason."):_repository.SetCustomerStatusAsync(request,cancellationToken);
    /// <summary>
    /// The same actor and reason rule applies to device release, again forwarded untrimmed.
    /// </summary>
    public Task ReleaseDeviceAsync(ReleaseDeviceRequest request,CancellationToken cancellationToken=default)
        => string.IsNullOrWhiteSpace(request.Actor)||string.IsNullOrWhiteSpace(request.Reason)?throw new InvalidOperationException("Device release requires an actor and reason."):_repository.ReleaseDeviceAsync(request,cancellationToken);

    /// <summary>
    /// publicOnly is passed through as given; the repository applies the filter.
    /// </summary>
    public Task<IReadOnlyList<ProductPlanSummary>> ListProductPlansAsync(bool publicOnly, CancellationToken cancellationToken = default)
        => _repository.ListProductPlansAsync(publicOnly, cancellationToken);

    /// <summary>
    /// A null, empty or whitespace-only string becomes null; any other string is returned trimmed.
    /// </summary>
    private static string? NullIfBlank(string? value) => string.IsNullOrWhiteSpace(value) ? null : value.Trim();

    /// <summary>
    /// Grant entitlements have their code trimmed, NumericValue cleared when unlimited, and blank
    /// text or metadata turned into null.
    /// </summary>
    private static IReadOnlyList<GrantEntitlementRequest> NormalizeEntitlements(IReadOnlyList<GrantEntitlementRequest> entitlements) => entitlements.Select(item => item with { EntitlementCode=item.EntitlementCode.Trim(), NumericValue=item.IsUnlimited ? null : item.NumericValue, TextValue=NullIfBlank(item.TextValue), MetadataJson=NullIfBlank(item.MetadataJson) }).ToList();

    /// <summary>
    /// Catalog seeds have their code and name trimmed and NumericValue cleared when unlimited; they
    /// carry no text or metadata fields to normalize.
    /// </summary>
    private static IReadOnlyList<EntitlementPolicySeed> NormalizeEntitlements(IReadOnlyList<EntitlementPolicySeed> entitlements) => entitlements.Select(item => item with { EntitlementCode=item.EntitlementCode.Trim(), EntitlementName=item.EntitlementName.Trim(), NumericValue=item.IsUnlimited ? null : item.NumericValue }).ToList();

    /// <summary>
    /// Treats two keys as equal when the codes match with case ignored and the policy types are
    /// identical. The hash uses the case-insensitive string hash, so keys that compare equal also
    /// hash equally; GroupBy needs that to put them in one group.
    /// </summary>
    private sealed class StringTupleComparer:IEqualityComparer<(string,EntitlementPolicyType)>
    {
        /// <summary>
        /// One shared instance is enough because the comparer holds no state.
        /// </summary>
        public static StringTupleComparer OrdinalIgnoreCase { get; } = new();
        public bool Equals((string,EntitlementPolicyType) x,(string,EntitlementPolicyType) y) => string.Equals(x.Item1,y.Item1,StringComparison.OrdinalIgnoreCase) && x.Item2==y.Item2;
        public int GetHashCode((string,EntitlementPolicyType) value)=>HashCode.Combine(StringComparer.OrdinalIgnoreCase.GetHashCode(value.Item1),value.Item2);
    }
}
