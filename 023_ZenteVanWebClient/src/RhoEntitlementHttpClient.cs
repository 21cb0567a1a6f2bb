using System.Net;
using System.Net.Http.Json;
using System.Net.Http.Headers;
using ZenteVan.Domain.Administration;
using ZenteVan.Domain.Billing;
using ZenteVan.Domain.Entitlements;
using ZenteVan.Domain.Identity;

namespace ZenteVan.WebClient;

/// <summary>
/// Every call sends one request and disposes both the request and the response before returning, so
/// no response content outlives the call.
/// </summary>
public sealed class RhoEntitlementHttpClient : IRhoEntitlementClient
{
    private readonly HttpClient client;
    private readonly ZenteVanClientOptions options;

    public RhoEntitlementHttpClient(HttpClient client, ZenteVanClientOptions options)
    {
        this.client = client;
        this.options = options;
        // The fields are assigned before this check, but the constructor throws, so no usable
        // instance ever holds a null base address.
        if (options.BaseAddress is null)
        {
            throw new InvalidOperationException("ZenteVan base address is required.");
        }
        // HttpClient rejects changes to BaseAddress and Timeout once it has sent a request, so
        // this instance must be built before the shared client is used elsewhere.
        client.BaseAddress = options.BaseAddress;
        client.Timeout = options.Timeout;
    }

    public async Task<ZenteVanReadiness> GetReadinessAsync(CancellationToken cancellationToken = default)
    {
        // Readiness is probed without any key header, so it works before keys are configured.
        using var request = CreateRequest(HttpMethod.Get, "readiness", admin: false, includeApiKey: false);
        using var response = await client.SendAsync(request, cancellationToken);
        // A 503 still carries a readiness body that reports what is not ready, so only other
        // failure codes throw and the 503 body is parsed like a 200.
        if (!response.IsSuccessStatusCode && response.StatusCode != HttpStatusCode.ServiceUnavailable)
        {
            await EnsureSuccessAsync(response, cancellationToken);
        }
        return await response.Content.ReadFromJsonAsync<ZenteVanReadiness>(cancellationToken)
            ?? throw new InvalidOperationException("ZenteVan returned an empty readiness response.");
    }

    public Task<EntitlementDecision> EvaluateAsync(EntitlementCheckRequest request, CancellationToken cancellationToken = default)
        => PostAsync<EntitlementCheckRequest, EntitlementDecision>("api/v1/entitlements/evaluate", request, admin: false, cancellationToken);

    public Task<EntitlementReservationResult> ReserveAsync(EntitlementCheckRequest request, CancellationToken cancellationToken = default)
        => PostAsync<EntitlementCheckRequest, EntitlementReservationResult>("api/v1/entitlements/reservations", request, admin: false, cancellationToken);

    public Task CommitAsync(EntitlementCommitRequest request, CancellationToken cancellationToken = default)
        => PostNoContentAsync("api/v1/entitlements/reservations/commit", request, admin: false, cancellationToken);

    public Task ReleaseAsync(EntitlementReleaseRequest request, CancellationToken cancellationToken = default)
        => PostNoContentAsync("api/v1/entitlements/reservations/release", request, admin: false, cancellationToken);

    public Task<SignedEntitlementLease> IssueLeaseAsync(EntitlementLeaseRequest request, CancellationToken cancellationToken = default)
        => PostAsync<EntitlementLeaseRequest, SignedEntitlementLease>("api/v1/entitlements/leases", request, admin: false, cancellationToken);

    public Task<EntitlementLeaseKey> GetLeaseKeyAsync(CancellationToken cancellationToken = default)
        => GetAsync<EntitlementLeaseKey>("api/v1/entitlements/leases/key", admin: false, cancellationToken);

    public Task<long> ActivateSubscriptionAsync(SubscriptionActivationRequest request, CancellationToken cancellationToken = default)
        => PostAsync<SubscriptionActivationRequest, long>("api/v1/admin/subscriptions/activate", request, admin: true, cancellationToken);

    public Task<long> UpsertCustomerCatalogAsync(CustomerCatalogUpsertRequest request, CancellationToken cancellationToken = default)
        => PostAsync<CustomerCatalogUpsertRequest, long>("api/v1/admin/customers/catalog", request, admin: true, cancellationToken);

    public Task<long> UpsertPlanCatalogAsync(PlanCatalogUpsertRequest request, CancellationToken cancellationToken = default)
        => PostAsync<PlanCatalogUpsertRequest, long>("api/v1/admin/plans/catalog", request, admin: true, cancellationToken);

    public Task SetSubscriptionStateAsync(SubscriptionStateRequest request, CancellationToken cancellationToken = default)
        => PostNoContentAsync("api/v1/admin/subscriptions/state", request, admin: true, cancellationToken);

    public Task<long> GrantAdministrativeAsync(AdministrativeGrantRequest request, CancellationToken cancellationToken = default)
        => PostAsync<AdministrativeGrantRequest, long>("api/v1/admin/grants", request, admin: true, cancellationToken);

    public Task<long> AssignAsync(AssignmentRequest request, CancellationToken cancellationToken = default)
        => PostAsync<AssignmentRequest, long>("api/v1/admin/assignments", request, admin: true, cancellationToken);

    public async Task RevokeGrantAsync(long grantId, string reason, string actor, CancellationToken cancellationToken = default)
    {
        // Reason and actor go in the query string because this DELETE carries no body. Escaping
        // keeps characters such as '&' or spaces from splitting the parameters.
        using var request = CreateRequest(HttpMethod.Delete, $"api/v1/admin/grants/{grantId}?reason={Uri.EscapeDataString(reason)}&actor={Uri.EscapeDataString(actor)}", admin: true);
        using var response = await client.SendAsync(request, cancellationToken);
        await EnsureSuccessAsync(response, cancellationToken);
    }

    public async Task<LicenseAdministrationDetail?> GetLicenseAdministrationAsync(long grantId, CancellationToken cancellationToken = default)
    {
        using var request = CreateRequest(HttpMethod.Get, $"api/v1/admin/grants/{grantId}", admin: true);
        using var response = await client.SendAsync(request, cancellationToken);
        // 404 means the grant does not exist and maps to null. Any other failure still throws.
        if (response.StatusCode == HttpStatusCode.NotFound)
        {
            return null;
        }
        await EnsureSuccessAsync(response, cancellationToken);
        return await response.Content.ReadFromJsonAsync<LicenseAdministrationDetail>(cancellationToken);
    }

    public async Task SaveLicenseAsync(SaveLicenseRequest body, CancellationToken cancellationToken = default)
    {
        // The grant id in the route comes from the body, so the route and the payload always name
        // the same grant.
        using var request = CreateRequest(HttpMethod.Put, $"api/v1/admin/grants/{body.GrantId}", admin: true);
        request.Content = JsonContent.Create(body);
        using var response = await client.SendAsync(request, cancellationToken);
        await EnsureSuccessAsync(response, cancellationToken);
    }

    public Task<IReadOnlyList<RhoProduct>> ListProductsAsync(CancellationToken cancellationToken = default)
        => GetAsync<IReadOnlyList<RhoProduct>>("api/v1/admin/products", admin: true, cancellationToken);

    public Task<IReadOnlyList<EntitlementDefinition>> ListDefinitionsAsync(long productId, CancellationToken cancellationToken = default)
        => GetAsync<IReadOnlyList<EntitlementDefinition>>($"api/v1/admin/products/{productId}/entitlements", admin: true, cancellationToken);

    public async Task<ProductAdministrationDetail?> GetProductAdministrationAsync(long productId, CancellationToken cancellationToken = default)
    {
        using var request = CreateRequest(HttpMethod.Get, $"api/v1/admin/products/{productId}/administration", admin: true);
        using var response = await client.SendAsync(request, cancellationToken);
        if (response.StatusCode == HttpStatusCode.NotFound)
        {
            return null;
        }
        await EnsureSuccessAsync(response, cancellationToken);
        return await response.Content.ReadFromJsonAsync<ProductAdministrationDetail>(cancellationToken);
    }

    public Task<long> SaveProductAsync(SaveProductRequest request, CancellationToken cancellationToken = default)
        => PostAsync<SaveProductRequest, long>("api/v1/admin/products", request, admin: true, cancellationToken);

    /// <summary>
    /// The product id in the route is taken from the request itself, as with plans below.
    /// </summary>
    public Task<long> SaveEntitlementDefinitionAsync(SaveEntitlementDefinitionRequest request, CancellationToken cancellationToken = default)
        => PostAsync<SaveEntitlementDefinitionRequest, long>($"api/v1/admin/products/{request.ProductId}/entitlements", request, admin: true, cancellationToken);

    public Task<long> SavePlanAsync(SavePlanRequest request, CancellationToken cancellationToken = default)
        => PostAsync<SavePlanRequest, long>($"api/v1/admin/products/{request.ProductId}/plans", request, admin: true, cancellationToken);

    public async Task<CustomerEntitlementSummary?> GetCustomerSummaryAsync(string customerKey, CancellationToken cancellationToken = default)
    {
        // The customer key is escaped so a key containing '/' or '?' stays one path segment.
        using var request = CreateRequest(HttpMethod.Get, "api/v1/admin/customers/" + Uri.EscapeDataString(customerKey), admin: true);
        using var response = await client.SendAsync(request, cancellationToken);
        if (response.StatusCode == HttpStatusCode.NotFound)
        {
            return null;
        }
        await EnsureSuccessAsync(response, cancellationToken);
        return await response.Content.ReadFromJsonAsync<CustomerEntitlementSummary>(cancellationToken);
    }

    public async Task<AuthenticatedIdentity?> SignInAdministratorAsync(AdministrationSignInRequest request, CancellationToken cancellationToken = default)
    {
        using var message = CreateRequest(HttpMethod.Post, "api/v1/identity/administrator/sign-in", admin: false, includeApiKey: false);
        message.Content = JsonContent.Create(request);
        using var response = await client.SendAsync(message, cancellationToken);
        // A 401 here means rejected credentials and is returned as null so sign-in forms can show
        // a message. Other errors, including 403, still throw.
        if (response.StatusCode == HttpStatusCode.Unauthorized)
        {
            return null;
        }
        await EnsureSuccessAsync(response, cancellationToken);
        return await response.Content.ReadFromJsonAsync<AuthenticatedIdentity>(cancellationToken);
    }

    public async Task<CustomerSignInResult?> SignInCustomerAsync(AdministrationSignInRequest request, CancellationToken cancellationToken = default)
    {
        using var message = CreateRequest(HttpMethod.Post, "api/v1/identity/customer/sign-in", admin: false, includeApiKey: false);
        message.Content = JsonContent.Create(request);
        using var response = await client.SendAsync(message, cancellationToken);
        // Same contract as administrator sign-in: 401 becomes null, everything else non-success
        // throws.
        if (response.StatusCode == HttpStatusCode.Unauthorized)
        {
            return null;
        }
        await EnsureSuccessAsync(response, cancellationToken);
        return await response.Content.ReadFromJsonAsync<CustomerSignInResult>(cancellationToken);
    }

    public Task<CustomerRegistrationResult> RegisterCustomerAsync(CustomerRegistrationRequest request, CancellationToken cancellationToken = default)
        => PostAsync<CustomerRegistrationRequest, CustomerRegistrationResult>("api/v1/identity/customer/register", request, admin: false, cancellationToken);

    public async Task<bool> VerifyCustomerEmailAsync(string token, CancellationToken cancellationToken = default)
    {
        using var message = CreateRequest(HttpMethod.Post, "api/v1/identity/customer/verify-email", admin: false, includeApiKey: false);
        message.Content = JsonContent.Create(new CustomerEmailVerificationRequest(token));
        using var response = await client.SendAsync(message, cancellationToken);
        // A 400 means the token was not accepted and is reported as false. Other failures throw,
        // so false never hides a server error.
        if (response.StatusCode == HttpStatusCode.BadRequest)
        {
            return false;
        }
        await EnsureSuccessAsync(response, cancellationToken);
        return true;
    }

    /// <summary>
    /// Returns null on 404, so a customer id the token may not see comes back as null rather than
    /// an exception only when the server answers 404.
    /// </summary>
    public async Task<CustomerAdministrationDetail?> GetMyCustomerAsync(
        string accessToken,
        long customerId,
        CancellationToken cancellationToken = default)
    {
        using var request = CustomerRequest(HttpMethod.Get, $"api/v1/customer/customers/{customerId}", accessToken);
        using var response = await client.SendAsync(request, cancellationToken);
        if (response.StatusCode == HttpStatusCode.NotFound)
        {
            return null;
        }

        await EnsureSuccessAsync(response, cancellationToken);
        return await response.Content.ReadFromJsonAsync<CustomerAdministrationDetail>(cancellationToken);
    }

    public async Task<IReadOnlyList<ProductPlanSummary>> GetMyPublicPlansAsync(
        string accessToken,
        CancellationToken cancellationToken = default)
    {
        using var request = CustomerRequest(HttpMethod.Get, "api/v1/customer/plans", accessToken);
        using var response = await client.SendAsync(request, cancellationToken);
        await EnsureSuccessAsync(response, cancellationToken);
        // A JSON null body is treated as no plans rather than an error, unlike the generic
        // helpers.
        return await response.Content.ReadFromJsonAsync<IReadOnlyList<ProductPlanSummary>>(cancellationToken)
            ?? Array.Empty<ProductPlanSummary>();
    }

    public async Task ReleaseMyDeviceAsync(
        string accessToken,
        ReleaseDeviceRequest body,
        CancellationToken cancellationToken = default)
    {
        using var request = CustomerRequest(HttpMethod.Post, "api/v1/customer/devices/release", accessToken);
        request.Content = JsonContent.Create(body);
        using var response = await client.SendAsync(request, cancellationToken);
        await EnsureSuccessAsync(response, cancellationToken);
    }

    public async Task CancelMySubscriptionAsync(
        string accessToken,
        CustomerCancellationRequest body,
        CancellationToken cancellationToken = default)
    {
        using var request = CustomerRequest(HttpMethod.Post, "api/v1/customer/subscriptions/cancel", accessToken);
        request.Content = JsonContent.Create(body);
        using var response = await client.SendAsync(request, cancellationToken);
        await EnsureSuccessAsync(response, cancellationToken);
    }

    public async Task<PlanCheckoutResult> BeginMyPlanCheckoutAsync(
        string accessToken,
        PlanCheckoutRequest body,
        CancellationToken cancellationToken = default)
    {
        using var request = CustomerRequest(HttpMethod.Post, "api/v1/customer/plans/checkout", accessToken);
        request.Content = JsonContent.Create(body);
        using var response = await client.SendAsync(request, cancellationToken);
        await EnsureSuccessAsync(response, cancellationToken);
        // Checkout must return a result to continue, so an empty body throws like the generic
        // helpers do.
        return await response.Content.ReadFromJsonAsync<PlanCheckoutResult>(cancellationToken)
            ?? throw new InvalidOperationException("ZenteVan returned an empty checkout response.");
    }

    /// <summary>
    /// Desktop activation sends no API key; the request body alone identifies the caller.
    /// </summary>
    public Task<DesktopAccessResult> ActivateDesktopAsync(DesktopAccessRequest request, CancellationToken cancellationToken = default)
        => PostAsync<DesktopAccessRequest, DesktopAccessResult>("api/v1/identity/desktop/activate", request, admin: false, cancellationToken, includeApiKey: false);

    public Task<AdministrationDashboardSnapshot> GetAdministrationDashboardAsync(CancellationToken cancellationToken = default)
        => GetAsync<AdministrationDashboardSnapshot>("api/v1/admin/dashboard", admin: true, cancellationToken);

    public Task<PageResult<CustomerListItem>> SearchCustomersAsync(CustomerSearchRequest request, CancellationToken cancellationToken = default)
    {
        // A null search is sent as an empty value. bool.ToString gives "True", so it is lowered to
        // "true" for the query string.
        var url = $"api/v1/admin/customers?search={Uri.EscapeDataString(request.Search ?? string.Empty)}&page={request.Page}&pageSize={request.PageSize}&includeInactive={request.IncludeInactive.ToString().ToLowerInvariant()}";
        return GetAsync<PageResult<CustomerListItem>>(url, admin: true, cancellationToken);
    }

    public async Task<CustomerAdministrationDetail?> GetCustomerDetailAsync(long customerId, CancellationToken cancellationToken = default)
    {
        using var request = CreateRequest(HttpMethod.Get, $"api/v1/admin/customers/by-id/{customerId}", admin: true);
        using var response = await client.SendAsync(request, cancellationToken);
        if (response.StatusCode == HttpStatusCode.NotFound)
        {
            return null;
        }
        await EnsureSuccessAsync(response, cancellationToken);
        return await response.Content.ReadFromJsonAsync<CustomerAdministrationDetail>(cancellationToken);
    }

    public Task<long> SaveCustomerAsync(SaveCustomerRequest request, CancellationToken cancellationToken = default)
        => PostAsync<SaveCustomerRequest, long>("api/v1/admin/customers", request, admin: true, cancellationToken);

    public Task<long> SaveCustomerMemberAsync(SaveCustomerMemberRequest request, CancellationToken cancellationToken = default)
        => PostAsync<SaveCustomerMemberRequest, long>($"api/v1/admin/customers/{request.CustomerId}/members", request, admin: true, cancellationToken);

    public Task SetCustomerStatusAsync(SetCustomerStatusRequest request, CancellationToken cancellationToken = default)
        => PostNoContentAsync("api/v1/admin/customers/status", request, admin: true, cancellationToken);

    public Task ReleaseDeviceAsync(ReleaseDeviceRequest request, CancellationToken cancellationToken = default)
        => PostNoContentAsync("api/v1/admin/devices/release", request, admin: true, cancellationToken);

    /// <summary>
    /// The flag is lowered the same way, giving "publicOnly=false" by default.
    /// </summary>
    public Task<IReadOnlyList<ProductPlanSummary>> ListProductPlansAsync(bool publicOnly = false, CancellationToken cancellationToken = default)
        => GetAsync<IReadOnlyList<ProductPlanSummary>>("api/v1/admin/plans?publicOnly=" + publicOnly.ToString().ToLowerInvariant(), admin: true, cancellationToken);

    /// <summary>
    /// includeApiKey defaults to true. Only the desktop activation call turns it off.
    /// </summary>
    private async Task<TResponse> PostAsync<TRequest, TResponse>(string url, TRequest body, bool admin, CancellationToken cancellationToken, bool includeApiKey = true)
    {
        using var request = CreateRequest(HttpMethod.Post, url, admin, includeApiKey);
        request.Content = JsonContent.Create(body);
        using var response = await client.SendAsync(request, cancellationToken);
        await EnsureSuccessAsync(response, cancellationToken);
        // A body of JSON null is turned into an exception, so callers of PostAsync and GetAsync
        // never receive null.
        return await response.Content.ReadFromJsonAsync<TResponse>(cancellationToken)
            ?? throw new InvalidOperationException("ZenteVan returned an empty response.");
    }

    /// <summary>
    /// Unlike PostAsync, this always attaches the key when one is configured; there is no keyless
    /// variant.
    /// </summary>
    private async Task PostNoContentAsync<TRequest>(string url, TRequest body, bool admin, CancellationToken cancellationToken)
    {
        using var request = CreateRequest(HttpMethod.Post, url, admin);
        request.Content = JsonContent.Create(body);
        using var response = await client.SendAsync(request, cancellationToken);
        await EnsureSuccessAsync(response, cancellationToken);
    }

    private async Task<T> GetAsync<T>(string url, bool admin, CancellationToken cancellationToken)
    {
        using var request = CreateRequest(HttpMethod.Get, url, admin);
        using var response = await client.SendAsync(request, cancellationToken);
        await EnsureSuccessAsync(response, cancellationToken);
        return await response.Content.ReadFromJsonAsync<T>(cancellationToken)
            ?? throw new InvalidOperationException("ZenteVan returned an empty response.");
    }

    /// <summary>
    /// Service calls and admin calls use different keys and different header names. A caller picks
    /// the pair with the admin flag, so an admin route sent with admin false would carry the
    /// service key instead.
    /// </summary>
    private HttpRequestMessage CreateRequest(HttpMethod method, string url, bool admin, bool includeApiKey = true)
    {
        var request = new HttpRequestMessage(method, url);
        var key = admin ? options.AdminApiKey : options.ApiKey;
        // A missing or whitespace key sends no header at all rather than an empty one, and the
        // server then decides how to answer the unauthenticated call.
        if (includeApiKey && !string.IsNullOrWhiteSpace(key))
        {
            // TryAddWithoutValidation skips header value parsing, so the key is sent exactly as
            // configured.
            request.Headers.TryAddWithoutValidation(admin ? "X-ElviNia-Billing-Admin-Key" : "X-ElviNia-Entitlement-Key", key);
        }
        return request;
    }

    /// <summary>
    /// Customer routes authenticate with the signed-in user's bearer token and never attach either
    /// API key.
    /// </summary>
    private static HttpRequestMessage CustomerRequest(HttpMethod method, string url, string accessToken)
    {
        var request = new HttpRequestMessage(method, url);
        request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
        return request;
    }

    /// <summary>
    /// Reads the whole error body before throwing. Success responses are left unread so the caller
    /// can deserialize them.
    /// </summary>
    private static async Task EnsureSuccessAsync(HttpResponseMessage response, CancellationToken cancellationToken)
    {
        if (response.IsSuccessStatusCode)
        {
            return;
        }
        var detail = await response.Content.ReadAsStringAsync(cancellationToken);
        // A problem detail's "detail" is preferred, then its "title". Otherwise the raw body is
        // kept, prefixed with the numeric status, such as "ZenteVan returned 502: Bad Gateway".
        var problemDetail = TryReadProblemDetail(detail);
        var message = string.IsNullOrWhiteSpace(problemDetail)
            ? $"ZenteVan returned {(int)response.StatusCode}: {detail}"
            : problemDetail;
        // The status code is kept on the exception so callers can branch on it, for example 409
        // versus 400, without parsing the message.
#if NETFRAMEWORK
        // .NET Framework's HttpRequestException has no status code.
        throw new HttpRequestException(message);
#else
        throw new HttpRequestException(message, null, response.StatusCode);
#endif
    }

    /// <summary>
    /// Returns null for empty, non-JSON or non-object content; the JsonException is swallowed so a
    /// formatting failure never hides the real HTTP error.
    /// </summary>
    private static string? TryReadProblemDetail(string content)
    {
        if (string.IsNullOrWhiteSpace(content))
        {
            return null;
        }

        try
        {
            using var document = System.Text.Json.JsonDocument.Parse(content);
            // A JSON array, string or number body is not a problem object, so the raw text is
            // reported instead.
            if (document.RootElement.ValueKind != System.Text.Json.JsonValueKind.Object)
            {
                return null;
            }

            // Only string values count; a "detail" that is null or an object falls through to
            // "title".
            if (document.RootElement.TryGetProperty("detail", out var detail)
                && detail.ValueKind == System.Text.Json.JsonValueKind.String)
            {
                return detail.GetString();
            }

            if (document.RootElement.TryGetProperty("title", out var title)
                && title.ValueKind == System.Text.Json.JsonValueKind.String)
            {
                return title.GetString();
            }
        }
        catch (System.Text.Json.JsonException)
        {
            // Leave non-JSON gateway or proxy failures as raw response content.
        }

        return null;
    }
}
