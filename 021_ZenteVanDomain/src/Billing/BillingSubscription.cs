/*
 * Holds a customer's subscription to a plan, with its current period, grace end and provider
 * identifiers. None of its properties carry logic.
 */
using System;

namespace ZenteVan.Domain.Billing;

public sealed class BillingSubscription
{
	public long Id { get; set; }

	public long CustomerId { get; set; }

	public long ProductId { get; set; }

	public long PlanId { get; set; }

	/// <summary>
	/// Unlike PlanId, this is nullable, so a subscription can have no scheduled plan.
	/// </summary>
	public long? ScheduledPlanId { get; set; }

	public BillingSubscriptionStatus Status { get; set; }

	public BillingEnrollmentSource EnrollmentSource { get; set; }

	public DateTime StartsUtc { get; set; }

	public DateTime? CurrentPeriodStartUtc { get; set; }

	public DateTime? CurrentPeriodEndUtc { get; set; }

	public DateTime? GraceEndsUtc { get; set; }

	/// <summary>
	/// These flags are ints rather than bools. Only IsCurrent has a default, 1, so the other two
	/// start at 0.
	/// </summary>
	public int CancelAtPeriodEnd { get; set; }

	public int IsAdministratorOverride { get; set; }

	public int IsCurrent { get; set; } = 1;

	public string? ProviderCustomerId { get; set; }

	public string? ProviderSubscriptionId { get; set; }

	public DateTime CreatedUtc { get; set; }
}
