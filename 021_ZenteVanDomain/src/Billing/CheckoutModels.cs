/*
 * Immutable records that carry billing data for a plan checkout, a hosted payment session, a
 * payment notification and a customer catalog upsert; they hold no logic and compare by value.
 */
using System;

namespace ZenteVan.Domain.Billing;

/// <summary>
/// PaymentId is nullable, so a prepared checkout can exist without a payment id.
/// </summary>
public sealed record PreparedPlanCheckout(
    long? PaymentId,
    PlanChangeKind Kind,
    bool RequiresPayment,
    bool IsScheduled,
    long CustomerId,
    long PlanId,
    long AmountMinor,
    string Currency,
    string Description,
    string CustomerEmail,
    string Message);

public sealed record HostedPaymentSession(
    string SessionId,
    string RedirectUrl);

/// <summary>
/// IsSuccessful is a nullable bool, so a notification can leave the outcome unset; the last three
/// parameters default to null and may be omitted.
/// </summary>
public sealed record CommercePaymentNotification(
    long PaymentId,
    string ProviderEventId,
    string ProviderSessionId,
    string ProviderPaymentId,
    string ProviderCustomerId,
    bool? IsSuccessful,
    DateTime OccurredUtc,
    long? AmountMinor = null,
    string? Currency = null,
    string? FailureReason = null);

public sealed record CustomerCatalogUpsertRequest(
    string CustomerKey,
    string CustomerName,
    string OwnerEmail);
