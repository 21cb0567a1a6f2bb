/*
 * Holds one invoice line, tied to its invoice by InvoiceId. Quantity is decimal, so it can be
 * fractional, while the amounts are long integers.
 */
namespace ZenteVan.Domain.Billing;

public sealed class BillingInvoiceLine
{
	public long Id { get; set; }

	public long InvoiceId { get; set; }

	public string LineCode { get; set; } = string.Empty;

	public string Description { get; set; } = string.Empty;

	public decimal Quantity { get; set; }

	public long UnitAmountMinor { get; set; }

	public long SubtotalMinor { get; set; }

	public string? UsageSnapshotJson { get; set; }

	public int SortOrder { get; set; }
}
