/*
 * Immutable record holding one resolved entitlement policy: its type, merge and overage rules,
 * window, value or text, and source grant ids.
 */
using System.Collections.Generic;

namespace ZenteVan.Domain.Entitlements;

/// <summary>
/// Record equality compares SourceGrantIds by list reference, not by contents.
/// </summary>
public sealed record EffectiveEntitlementPolicy(
    EntitlementPolicyType PolicyType,
    EntitlementMergeStrategy MergeStrategy,
    EntitlementOverageBehavior OverageBehavior,
    EntitlementWindowType WindowType,
    int? RollingWindowSeconds,
    decimal? Value,
    string? TextValue,
    bool IsUnlimited,
    bool IsEnabled,
    IReadOnlyList<long> SourceGrantIds);
