/*
 * Holds one dated span of a subscription and stores CustomerId next to SubscriptionId. EndsUtc is
 * required, while GraceEndsUtc may be null.
 */
using System;

namespace ZenteVan.Domain.Billing;

public sealed class BillingSubscriptionPeriod
{
	public long Id { get; set; }

	public long SubscriptionId { get; set; }

	public long CustomerId { get; set; }

	public DateTime StartsUtc { get; set; }

	public DateTime EndsUtc { get; set; }

	public DateTime? GraceEndsUtc { get; set; }

	/// <summary>
	/// An int flag that starts at 0 on a new instance.
	/// </summary>
	public int IsActive { get; set; }

	public DateTime CreatedUtc { get; set; }
}
