/*
 * Runs the entitlement policy engine directly, with no store: each case builds an evaluation
 * snapshot in memory and asks for a decision at one fixed instant. Snapshot supplies an active
 * customer, product and definition, one grant, and the given policies, usage and assignments.
 * Evaluate wraps a check request around that snapshot. The tests then read the allowed flag, the
 * reason, the remaining amount or the effective limit.
 */
using ZenteVan.Domain.Entitlements;
using ZenteVan.Logic.Entitlements;
using ZenteVan.Logic.Repositories;

namespace ZenteVan.Tests;

public class PolicyEngineTests
{
    /// <summary>
    /// A fixed UTC instant keeps grant windows and usage periods independent of the clock.
    /// </summary>
    private static readonly DateTime Now = new(2026, 6, 1, 12, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Id is priority + 1, so policies with different priorities get distinct ids; IsEnabled is
    /// stored as 1 or 0, and every policy uses a calendar-month window.
    /// </summary>
    private static EntitlementPolicyValue Policy(EntitlementPolicyType type, decimal? value, EntitlementMergeStrategy merge = EntitlementMergeStrategy.PriorityOverride, int priority = 0, bool enabled = true, EntitlementOverageBehavior overage = EntitlementOverageBehavior.Deny) =>
        new() { Id = priority + 1, Priority = priority, PolicyType = type, MergeStrategy = merge, NumericValue = value, IsEnabled = enabled ? 1 : 0, OverageBehavior = overage, WindowType = EntitlementWindowType.CalendarMonth };

    /// <summary>
    /// The default grant is active from a day before Now and has no end; assignments and usage
    /// default to empty arrays.
    /// </summary>
    private static EntitlementEvaluationSnapshot Snapshot(EntitlementPolicyValue[] policies, EntitlementUsageState[]? usage = null, EntitlementGrant? grant = null, bool assignmentRequired = false, EntitlementAssignment[]? assignments = null) =>
        new(new RhoCustomer { Id = 1, IsActive = 1 }, new RhoProduct { Id = 1, IsActive = 1 },
            new EntitlementDefinition { Id = 1, IsActive = 1, AssignmentRequired = assignmentRequired ? 1 : 0, AssignmentScope = EntitlementScopeType.Device },
            [grant ?? new EntitlementGrant { Id = 7, Status = EntitlementGrantStatus.Active, StartsUtc = Now.AddDays(-1) }],
            policies, assignments ?? [], usage ?? [], false);

    /// <summary>
    /// Every check is for customer C1, product P1 and entitlement E1, with a default quantity of 1.
    /// </summary>
    private static EntitlementDecision Evaluate(EntitlementEvaluationSnapshot snapshot, decimal quantity = 1, string? deviceKey = null) =>
        EntitlementPolicyEngine.Evaluate(new EntitlementCheckRequest("C1", "P1", "E1", quantity, DeviceKey: deviceKey), snapshot, Now);

    [Fact]
    public void Evaluate_AllowsAndDeniesByPolicyMergeAndWindow()
    {
        // The usage window covers Now and already counts 7 and 2 against the quota. With a quota
        // of 10, a request for 1 leaves 10 − 7 − 2 − 1 = 0, and a request for 2 goes over.
        var used = new[] { new EntitlementUsageState(EntitlementPolicyType.UsageQuota, Now.AddDays(-1), Now.AddDays(29), 7, 2) };
        var quota = Snapshot([Policy(EntitlementPolicyType.UsageQuota, 10)], used);
        var allowed = Evaluate(quota);
        Assert.True(allowed.IsAllowed);
        Assert.Equal(0m, allowed.Remaining);
        Assert.Equal(EntitlementDecisionReason.UsageLimitExceeded, Evaluate(quota, 2).Reason);

        // Additive merge sums both grants' values, minimum merge takes the smaller one.
        var additive = Snapshot([Policy(EntitlementPolicyType.UsageQuota, 4, EntitlementMergeStrategy.AdditiveNumeric, 1), Policy(EntitlementPolicyType.UsageQuota, 6, EntitlementMergeStrategy.AdditiveNumeric)], used);
        Assert.Equal(10m, Evaluate(additive).EffectiveLimit);
        // Minimum merge gives min(20, 9) = 9, below the 10 that existing usage plus a request of 1
        // reaches.
        var minimum = Snapshot([Policy(EntitlementPolicyType.UsageQuota, 20, EntitlementMergeStrategy.MinimumNumeric, 1), Policy(EntitlementPolicyType.UsageQuota, 9, EntitlementMergeStrategy.MinimumNumeric)], used);
        Assert.Equal(EntitlementDecisionReason.UsageLimitExceeded, Evaluate(minimum).Reason);

        // Overage that is not Deny never blocks.
        Assert.True(Evaluate(Snapshot([Policy(EntitlementPolicyType.UsageQuota, 10, overage: EntitlementOverageBehavior.AllowAndRecord)], used), 5).IsAllowed);
        // A per-request limit of 5 refuses one request for 6 even with no usage recorded. A
        // concurrent-sessions state already at 1 fills a limit of 1, and a quantity of 0 is
        // refused as invalid.
        Assert.Equal(EntitlementDecisionReason.RateLimitExceeded, Evaluate(Snapshot([Policy(EntitlementPolicyType.RateLimitPerRequest, 5)]), 6).Reason);
        Assert.Equal(EntitlementDecisionReason.FeatureDisabled, Evaluate(Snapshot([Policy(EntitlementPolicyType.FeatureFlag, null, enabled: false)])).Reason);
        Assert.Equal(EntitlementDecisionReason.ConcurrentLimitExceeded, Evaluate(Snapshot([Policy(EntitlementPolicyType.ConcurrentSessions, 1)], [new(EntitlementPolicyType.ConcurrentSessions, Now, Now, 1, 0)])).Reason);
        Assert.Equal(EntitlementDecisionReason.InvalidQuantity, Evaluate(quota, 0).Reason);
    }

    [Fact]
    public void Evaluate_ChecksGrantTimeGraceAndAssignment()
    {
        var expired = new EntitlementGrant { Id = 7, Status = EntitlementGrantStatus.Active, StartsUtc = Now.AddDays(-30), EndsUtc = Now.AddDays(-1) };
        // The grant ended yesterday. Once the same object gets a grace end tomorrow and
        // IsFullProductGrant is set, it is allowed even with no policies.
        Assert.Equal(EntitlementDecisionReason.GrantNotEffective, Evaluate(Snapshot([], grant: expired)).Reason);
        expired.GraceEndsUtc = Now.AddDays(1);
        expired.IsFullProductGrant = 1;
        Assert.True(Evaluate(Snapshot([], grant: expired)).IsAllowed);

        var device = new EntitlementAssignment { ScopeType = EntitlementScopeType.Device, ExternalKey = "DEV-1", Status = EntitlementAssignmentStatus.Active };
        var assigned = Snapshot([Policy(EntitlementPolicyType.FeatureFlag, null)], assignmentRequired: true, assignments: [device]);
        // Device keys match regardless of case: "dev-1" finds the active DEV-1 assignment, while
        // DEV-2 has none.
        Assert.True(Evaluate(assigned, deviceKey: "dev-1").IsAllowed);
        Assert.Equal(EntitlementDecisionReason.AssignmentMissing, Evaluate(assigned, deviceKey: "DEV-2").Reason);
    }
}
