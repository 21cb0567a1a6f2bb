/*
 * Immutable outcome of an entitlement check: whether it is allowed and why, the requested, used
 * and reserved quantities, limit and remaining amount, the time window, and the policies and
 * grants behind it.
 */
using System;
using System.Collections.Generic;

namespace ZenteVan.Domain.Entitlements;

public sealed record EntitlementDecision(
    bool IsAllowed,
    EntitlementDecisionReason Reason,
    string Message,
    decimal RequestedQuantity,
    decimal UsedQuantity,
    decimal ReservedQuantity,
    decimal? EffectiveLimit,
    decimal? Remaining,
    EntitlementOverageBehavior OverageBehavior,
    DateTime? WindowStartsUtc,
    DateTime? WindowEndsUtc,
    IReadOnlyList<EffectiveEntitlementPolicy> Policies,
    IReadOnlyList<long> SourceGrantIds);
