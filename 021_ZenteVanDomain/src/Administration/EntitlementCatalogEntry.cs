/*
 * Pairs a product with one entitlement definition in a single immutable record.
 */
using ZenteVan.Domain.Entitlements;

namespace ZenteVan.Domain.Administration;

public sealed record EntitlementCatalogEntry(RhoProduct Product, EntitlementDefinition Definition);
