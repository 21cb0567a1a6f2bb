/*
 * Positional record pairing two readiness flags with a status string and a timestamp.
 */
using System;

namespace ZenteVan.WebClient;

public sealed record ZenteVanReadiness(bool IsReady, bool LeaseSigningConfigured, string Status, DateTime Utc);
