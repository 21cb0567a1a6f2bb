/*
 * Holds one payment against an invoice, with its provider, status, an amount stored as a long
 * integer, and optional provider identifiers.
 */
using System;

namespace ZenteVan.Domain.Billing;

public sealed class BillingPayment
{
	public long Id { get; set; }

	public long CustomerId { get; set; }

	public long InvoiceId { get; set; }

	public BillingPaymentProvider Provider { get; set; }

	public BillingPaymentStatus Status { get; set; }

	public string Currency { get; set; } = "usd";

	public long AmountMinor { get; set; }

	public string? ProviderPaymentId { get; set; }

	public string? ProviderEventId { get; set; }

	/// <summary>
	/// PaidUtc is nullable, so a payment can exist without a paid time.
	/// </summary>
	public DateTime? PaidUtc { get; set; }

	public DateTime CreatedUtc { get; set; }
}
