/*
 * Declares the billing status and classification enums with explicit integer values starting at 0.
 * The zero member, such as Pending, Draft or None, is what `default` or an unset field of each
 * type holds.
 */
namespace ZenteVan.Domain.Billing;

public enum BillingSubscriptionStatus
{
    Pending = 0,
    Trialing = 1,
    Active = 2,
    PastDue = 3,
    Suspended = 4,
    Cancelled = 5,
    Expired = 6,
    Superseded = 7
}

public enum BillingInvoiceStatus
{
    Draft = 0,
    Open = 1,
    Paid = 2,
    Overdue = 3,
    Void = 4,
    Refunded = 5
}

public enum BillingPaymentStatus { Pending = 0, Succeeded = 1, Failed = 2, Refunded = 3 }
/// <summary>
/// Explicit values fix each provider's integer. A new provider takes an unused number, such as 5,
/// instead of shifting the existing ones.
/// </summary>
public enum BillingPaymentProvider { None = 0, Stripe = 1, Offline = 2, ElviNia = 3, External = 4 }
public enum BillingTermType { Recurring = 0, Trial = 1, FixedTerm = 2, Perpetual = 3 }
public enum BillingInterval { OneTime = 0, Monthly = 1, Quarterly = 2, Yearly = 3, Custom = 4 }
public enum BillingEnrollmentSource { OnlinePayment = 0, Complimentary = 1, Administrative = 2, Import = 3, OfflinePayment = 4 }
public enum PlanChangeKind { Purchase = 0, Upgrade = 1, Downgrade = 2, Renewal = 3 }
