/*
 * Mutable client settings: keys start empty, the base address starts null and the timeout starts
 * at fifteen seconds.
 */
using System;

namespace ZenteVan.WebClient;

public sealed class ZenteVanClientOptions
{
    public Uri? BaseAddress { get; set; }
    public string ApiKey { get; set; } = string.Empty;
    public string AdminApiKey { get; set; } = string.Empty;
    public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(15);
}
