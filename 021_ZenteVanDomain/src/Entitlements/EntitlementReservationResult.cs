/*
 * Pairs a reservation key with its entitlement decision, an optional expiry and an IsExisting
 * flag.
 */
using System;

namespace ZenteVan.Domain.Entitlements;

public sealed record EntitlementReservationResult(
    Guid ReservationKey,
    EntitlementDecision Decision,
    DateTime? ExpiresUtc,
    bool IsExisting);
