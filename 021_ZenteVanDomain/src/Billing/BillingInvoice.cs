/*
 * Holds one invoice as a mutable object with settable properties and no logic. Money fields are
 * long integers, and the period, due and paid times are DateTime values.
 */
using System;

namespace ZenteVan.Domain.Billing;

public sealed class BillingInvoice
{
	public long Id { get; set; }

	public long CustomerId { get; set; }

	public long SubscriptionId { get; set; }

	public long? SubscriptionPeriodId { get; set; }

	public string InvoiceNumber { get; set; } = string.Empty;

	public BillingInvoiceStatus Status { get; set; }

	public string Currency { get; set; } = "usd";

	public long SubtotalMinor { get; set; }

	public long DiscountMinor { get; set; }

	public long TaxMinor { get; set; }

	public long TotalMinor { get; set; }

	public DateTime PeriodStartUtc { get; set; }

	public DateTime PeriodEndUtc { get; set; }

	public DateTime DueUtc { get; set; }

	public DateTime? PaidUtc { get; set; }

	/// <summary>
	/// Both snapshot fields start as the JSON text of an empty object, so a newly built instance
	/// has non-null JSON in each.
	/// </summary>
	public string CustomerSnapshotJson { get; set; } = "{}";

	public string IssuerSnapshotJson { get; set; } = "{}";

	public DateTime CreatedUtc { get; set; }
}
