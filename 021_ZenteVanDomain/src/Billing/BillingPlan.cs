/*
 * A mutable billing plan row for one product: its term, interval, optional day counts, price and
 * provider ids, with flags stored as ints.
 */
using System;

namespace ZenteVan.Domain.Billing;

public sealed class BillingPlan
{
	public long Id { get; set; }

	public long ProductId { get; set; }

	public string Code { get; set; } = string.Empty;

	public string Name { get; set; } = string.Empty;

	public string? Description { get; set; }

	public BillingTermType TermType { get; set; }

	public BillingInterval Interval { get; set; }

	public int? CustomIntervalDays { get; set; }

	public int? FixedTermDays { get; set; }

	public int? TrialDays { get; set; }

	public int? OfflineLeaseDays { get; set; }

	/// <summary>
	/// Currency starts as USD when not set.
	/// </summary>
	public string Currency { get; set; } = "USD";

	/// <summary>
	/// The price is a long, so it holds only whole units of whatever minor unit the plan uses.
	/// </summary>
	public long AmountMinor { get; set; }

	public int IsActive { get; set; }

	public int IsPublic { get; set; }

	public int SortOrder { get; set; }

	public string? ProviderProductId { get; set; }

	public string? ProviderPriceId { get; set; }
}
