using System;using System.Collections.Generic;using System.Text;
namespace ZenteVan.Domain.Entitlements;
/// <summary>Entitlement check request.</summary>
public sealed record EntitlementCheckRequest(string CustomerKey,string ProductCode,string EntitlementCode,decimal Quantity=1m,EntitlementScopeType ScopeType=EntitlementScopeType.Organization,string? SubjectKey=null,string? DeviceKey=null,string? InstallationKey=null,string? ApiClientKey=null,string? ResourceKey=null,string? IdempotencyKey=null,DateTime? AtUtc=null);
