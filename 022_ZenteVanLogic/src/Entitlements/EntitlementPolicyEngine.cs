/*
 * Decides whether a request for some quantity of an entitlement is allowed, working from a
 * preloaded snapshot of customer, product, definition, grants, assignments, policy values and
 * usage. Evaluate runs a fixed chain of gates and returns the first denial it hits: quantity,
 * snapshot presence, activity flags, suspension, effective grants and assignment. It then merges
 * the policy values of each policy type and checks the feature flag, the per-request limit and the
 * usage quotas, in that order. The helpers hold no state, and the current time comes only from the
 * utcNow argument.
 */
using ZenteVan.Domain.Entitlements;
using ZenteVan.Logic.Repositories;

namespace ZenteVan.Logic.Entitlements;

public static class EntitlementPolicyEngine
{
    /// <summary>
    /// The order of the checks decides which reason a caller sees. For example, a zero quantity
    /// with a null snapshot reports InvalidQuantity, not ProductNotEntitled.
    /// </summary>
    public static EntitlementDecision Evaluate(
        EntitlementCheckRequest request,
        EntitlementEvaluationSnapshot? snapshot,
        DateTime utcNow)
    {
        if (request.Quantity <= 0)
        {
            return Denied(
                request,
                EntitlementDecisionReason.InvalidQuantity,
                "Requested quantity must be greater than zero.");
        }
        if (snapshot is null)
        {
            return Denied(
                request,
                EntitlementDecisionReason.ProductNotEntitled,
                "No effective entitlement grant was found.");
        }
        // The flags are compared with 1, so any other stored value, not just 0, counts as
        // inactive.
        if (snapshot.Customer.IsActive != 1)
        {
            return Denied(
                request,
                EntitlementDecisionReason.CustomerInactive,
                "The customer is not active.");
        }
        if (snapshot.Product.IsActive != 1 || snapshot.Definition.IsActive != 1)
        {
            return Denied(
                request,
                EntitlementDecisionReason.ProductInactive,
                "The product or entitlement is not active.");
        }
        // Grants have not been filtered by time yet at this point, so the denial lists the ids of
        // every grant in the snapshot, including expired ones.
        if (snapshot.IsSuspended)
        {
            return Denied(
                request,
                EntitlementDecisionReason.ProductSuspended,
                "The product entitlement is suspended.",
                snapshot.Grants.Select(item => item.Id).ToArray());
        }

        // Only grants that are active, already started, and not yet ended or still in grace count
        // from here on; later results list only these ids.
        List<EntitlementGrant> grants = snapshot.Grants
            .Where(item => IsGrantEffective(item, utcNow))
            .ToList();
        if (grants.Count == 0)
        {
            return Denied(
                request,
                EntitlementDecisionReason.GrantNotEffective,
                "No active grant covers the requested time.");
        }
        // The request key checked depends on the definition's AssignmentScope; see HasAssignment
        // for how a blank key is handled.
        if (snapshot.Definition.AssignmentRequired == 1 &&
            !HasAssignment(
                snapshot.Definition.AssignmentScope,
                request,
                snapshot.Assignments))
        {
            return Denied(
                request,
                EntitlementDecisionReason.AssignmentMissing,
                "An active " +
                snapshot.Definition.AssignmentScope.ToString().ToLowerInvariant() +
                " assignment is required.",
                grants.Select(item => item.Id).ToArray());
        }

        // Each policy type gets one merged policy, sorted by type. That sort also sets the order
        // in which the usage loop below checks quotas.
        List<EffectiveEntitlementPolicy> policies = snapshot.Policies
            .GroupBy(item => item.PolicyType)
            .Select(group => Merge(group.Key, group.ToList(), grants))
            .Where(item => item is not null)
            .Cast<EffectiveEntitlementPolicy>()
            .OrderBy(item => item.PolicyType)
            .ToList();
        // A full-product grant with no policy rows gets a synthetic enabled, unlimited feature
        // flag. Without it, the feature check below would have nothing to test.
        if (policies.Count == 0 && grants.Any(item => item.IsFullProductGrant == 1))
        {
            policies.Add(new EffectiveEntitlementPolicy(
                EntitlementPolicyType.FeatureFlag,
                EntitlementMergeStrategy.MaximumNumeric,
                EntitlementOverageBehavior.Deny,
                EntitlementWindowType.None,
                null,
                1,
                null,
                true,
                true,
                grants.Select(item => item.Id).ToArray()));
        }

        // If no feature-flag policy exists, there is no feature gate and evaluation continues.
        EffectiveEntitlementPolicy? feature = policies.FirstOrDefault(
            item => item.PolicyType == EntitlementPolicyType.FeatureFlag);
        if (feature is not null && !feature.IsEnabled)
        {
            return Denied(
                request,
                EntitlementDecisionReason.FeatureDisabled,
                "The feature is disabled by the effective entitlement.",
                grants.Select(item => item.Id).ToArray(),
                policies);
        }

        // The per-request limit compares only this request's quantity, ignoring past usage. With a
        // Value of 10 and a Quantity of 12 the request is denied and reports 0 used and 0
        // remaining.
        EffectiveEntitlementPolicy? rateLimit = policies.FirstOrDefault(
            item => item.PolicyType == EntitlementPolicyType.RateLimitPerRequest);
        if (rateLimit is not null &&
            !rateLimit.IsUnlimited &&
            rateLimit.Value is decimal maximum &&
            request.Quantity > maximum)
        {
            return new EntitlementDecision(
                false,
                EntitlementDecisionReason.RateLimitExceeded,
                "The request quantity exceeds the per-request limit of " +
                maximum + ".",
                request.Quantity,
                0,
                0,
                maximum,
                0m,
                rateLimit.OverageBehavior,
                null,
                null,
                policies,
                grants.Select(item => item.Id).ToArray());
        }

        decimal actualUsedQuantity = 0;
        decimal actualReservedQuantity = 0;
        decimal? limitQuantity = null;
        decimal? remainingQuantity = null;
        EntitlementOverageBehavior overageBehavior =
            EntitlementOverageBehavior.Deny;
        DateTime? windowStartsUtc = null;
        DateTime? windowEndsUtc = null;

        // Usage is matched per policy type, and a missing usage row counts as zero used and zero
        // reserved. Unlimited policies are skipped before they can affect the reported figures.
        foreach (EffectiveEntitlementPolicy policy in policies.Where(IsUsagePolicy))
        {
            EntitlementUsageState? usage = snapshot.Usage.FirstOrDefault(
                item => item.PolicyType == policy.PolicyType);
            decimal used = usage?.UsedQuantity ?? 0;
            decimal reserved = usage?.ReservedQuantity ?? 0;
            if (policy.IsUnlimited)
            {
                continue;
            }
            decimal limit = policy.Value ?? 0;
            // Reserved units count against the limit. With limit 100, used 60, reserved 30 and
            // quantity 15, projected is 105 and remainder is 10.
            decimal projected = used + reserved + request.Quantity;
            decimal remainder = Math.Max(
                0,
                limit - used - reserved);
            // Keeps the figures of the policy with the smallest remainder for the final decision.
            // On a tie, the earlier policy in type order is kept.
            if (!remainingQuantity.HasValue || remainder < remainingQuantity.Value)
            {
                actualUsedQuantity = used;
                actualReservedQuantity = reserved;
                limitQuantity = limit;
                remainingQuantity = remainder;
                overageBehavior = policy.OverageBehavior;
                windowStartsUtc = usage?.WindowStartsUtc;
                windowEndsUtc = usage?.WindowEndsUtc;
            }
            // An overage behavior other than Deny lets the request through even past the limit.
            // The loop goes on to check the remaining policies.
            if (projected > limit &&
                policy.OverageBehavior == EntitlementOverageBehavior.Deny)
            {
                return new EntitlementDecision(
                    false,
                    policy.PolicyType == EntitlementPolicyType.ConcurrentSessions
                        ? EntitlementDecisionReason.ConcurrentLimitExceeded
                        : EntitlementDecisionReason.UsageLimitExceeded,
                    $"The {policy.PolicyType} limit has been reached.",
                    request.Quantity,
                    used,
                    reserved,
                    limit,
                    remainder,
                    policy.OverageBehavior,
                    usage?.WindowStartsUtc,
                    usage?.WindowEndsUtc,
                    policies,
                    grants.Select(item => item.Id).ToArray());
            }
        }
        // The reported remainder is what is left after this request, clamped at zero: a remainder
        // of 10 with a quantity of 15 gives 0. It stays null when no limited usage policy applied.
        return new EntitlementDecision(
            true,
            EntitlementDecisionReason.Allowed,
            "The operation is allowed.",
            request.Quantity,
            actualUsedQuantity,
            actualReservedQuantity,
            limitQuantity,
            remainingQuantity.HasValue
                ? Math.Max(0m, remainingQuantity.Value - request.Quantity)
                : null,
            overageBehavior,
            windowStartsUtc,
            windowEndsUtc,
            policies,
            grants.Select(item => item.Id).ToArray());
    }

    /// <summary>
    /// Collapses all values of one policy type into a single effective policy. It returns null only
    /// for an empty list.
    /// </summary>
    private static EffectiveEntitlementPolicy? Merge(
        EntitlementPolicyType policyType,
        IReadOnlyList<EntitlementPolicyValue> values,
        IReadOnlyList<EntitlementGrant> grants)
    {
        if (values.Count == 0)
        {
            return null;
        }
        // Highest Priority comes first, with ties broken by larger Id. The top candidate's
        // MergeStrategy then governs the whole group, even when other values name a different
        // strategy.
        List<EntitlementPolicyValue> candidates = values
            .OrderByDescending(item => item.Priority)
            .ThenByDescending(item => item.Id)
            .ToList();
        EntitlementMergeStrategy strategy = candidates[0].MergeStrategy;
        if (strategy == EntitlementMergeStrategy.PriorityOverride)
        {
            // Under PriorityOverride, lower-priority values are dropped entirely.
            candidates = [candidates[0]];
        }
        // Minimum strategies are unlimited only if every value is unlimited; the other strategies
        // need just one unlimited value.
        bool isUnlimited = strategy switch
        {
            EntitlementMergeStrategy.MinimumNumeric or
            EntitlementMergeStrategy.MinimumWindow =>
                candidates.All(item => item.IsUnlimited == 1),
            EntitlementMergeStrategy.PriorityOverride =>
                candidates[0].IsUnlimited == 1,
            _ => candidates.Any(item => item.IsUnlimited == 1)
        };
        // A null NumericValue counts as 0 for sum, min and max. For values 5, null and 10:
        // Additive gives 15, Minimum gives 0 and Maximum gives 10. Other strategies take the top
        // value as is, which may be null.
        decimal? numericValue = isUnlimited
            ? null
            : strategy switch
            {
                EntitlementMergeStrategy.AdditiveNumeric =>
                    candidates.Sum(item => item.NumericValue ?? 0),
                EntitlementMergeStrategy.MinimumNumeric or
                EntitlementMergeStrategy.MinimumWindow =>
                    candidates.Min(item => item.NumericValue ?? 0),
                EntitlementMergeStrategy.MaximumNumeric or
                EntitlementMergeStrategy.MaximumWindow =>
                    candidates.Max(item => item.NumericValue ?? 0),
                _ => candidates[0].NumericValue
            };
        // Only MinimumNumeric needs every value enabled. MinimumWindow and the rest are enabled if
        // any one value is.
        bool isEnabled = strategy == EntitlementMergeStrategy.MinimumNumeric
            ? candidates.All(item => item.IsEnabled == 1)
            : candidates.Any(item => item.IsEnabled == 1);
        // Deny wins if any candidate has it. OrderBy is stable, so otherwise the behavior comes
        // from the highest-priority candidate.
        EntitlementOverageBehavior overage = candidates
            .OrderBy(item => item.OverageBehavior == EntitlementOverageBehavior.Deny
                ? 0
                : 1)
            .First().OverageBehavior;
        // Window settings and text come from the top candidate. The source ids are all effective
        // grants, not only those tied to these values.
        return new EffectiveEntitlementPolicy(
            policyType,
            strategy,
            overage,
            candidates[0].WindowType,
            candidates[0].RollingWindowSeconds,
            numericValue,
            candidates[0].TextValue,
            isUnlimited,
            isEnabled,
            grants.Select(item => item.Id).Distinct().ToArray());
    }

    private static bool HasAssignment(
        EntitlementScopeType scope,
        EntitlementCheckRequest request,
        IReadOnlyList<EntitlementAssignment> assignments)
    {
        // A scope not listed here falls back to the subject key.
        string? key = scope switch
        {
            EntitlementScopeType.Subject => request.SubjectKey,
            EntitlementScopeType.Device => request.DeviceKey,
            EntitlementScopeType.Installation => request.InstallationKey,
            EntitlementScopeType.ApiClient => request.ApiClientKey,
            EntitlementScopeType.Resource => request.ResourceKey,
            _ => request.SubjectKey
        };
        // A blank key never matches. Otherwise an active assignment of the same scope must carry
        // the key, compared without regard to case.
        return !string.IsNullOrWhiteSpace(key) &&
            assignments.Any(item =>
                item.Status == EntitlementAssignmentStatus.Active &&
                item.ScopeType == scope &&
                string.Equals(item.ExternalKey, key, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Feature flags and the per-request limit are absent from this list because Evaluate checks
    /// them earlier against the request alone.
    /// </summary>
    private static bool IsUsagePolicy(EffectiveEntitlementPolicy value) =>
        value.PolicyType is EntitlementPolicyType.PurchaseQuota or
            EntitlementPolicyType.UsageQuota or
            EntitlementPolicyType.ConcurrentSessions or
            EntitlementPolicyType.RateLimitPerMinute or
            EntitlementPolicyType.RateLimitPerHour or
            EntitlementPolicyType.RateLimitPerDay or
            EntitlementPolicyType.TrialUnits or
            EntitlementPolicyType.StorageQuota;

    /// <summary>
    /// The start, end and grace bounds are all inclusive. An ended grant stays effective until
    /// GraceEndsUtc, and a null EndsUtc means the grant never ends.
    /// </summary>
    private static bool IsGrantEffective(EntitlementGrant grant, DateTime utcNow) =>
        grant.Status == EntitlementGrantStatus.Active &&
        grant.StartsUtc <= utcNow &&
        (grant.EndsUtc is null || grant.EndsUtc.Value >= utcNow ||
            grant.GraceEndsUtc is not null && grant.GraceEndsUtc.Value >= utcNow);

    /// <summary>
    /// Every denial reports zero used, reserved and remaining, a null limit and Deny overage.
    /// Omitted grant or policy lists become empty arrays, never null.
    /// </summary>
    private static EntitlementDecision Denied(
        EntitlementCheckRequest request,
        EntitlementDecisionReason reason,
        string message,
        IReadOnlyList<long>? grants = null,
        IReadOnlyList<EffectiveEntitlementPolicy>? policies = null) =>
        new(
            false,
            reason,
            message,
            request.Quantity,
            0,
            0,
            null,
            0m,
            EntitlementOverageBehavior.Deny,
            null,
            null,
            policies ?? Array.Empty<EffectiveEntitlementPolicy>(),
            grants ?? Array.Empty<long>());
}
