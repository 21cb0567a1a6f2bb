/*
 * Implements the administration repository by sending each request as a JSON HTTP POST to the
 * licensing web API and reading the JSON reply into the response type. Each public method only
 * picks an operation path segment and its request and response types, then hands off to the shared
 * PostAsync helper. The URL and key are normalised once at construction but checked on every call,
 * so a missing setting fails when a call is made, not when the object is created.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

using LicensingAPI_Logic.Administration_Logic.Commands;
using LicensingAPI_Logic.Administration_Logic.Dto;
using LicensingAPI_Logic.Administration_Logic.Queries;
using LicensingAPI_Logic.Interfaces;

namespace LicensingAPI_WebClient.Repositories
{
    public sealed class Administration_WebAPIRepositoryClient(string baseUrl, string apiKey) : IAdministration_Repository
    {
        /// <summary>
        /// Trailing slashes are trimmed so the URL built later has a single separator, e.g. "api//"
        /// becomes "api", giving "api/v2/licensing/get".
        /// </summary>
        private readonly string _baseUrl = (baseUrl ?? string.Empty).TrimEnd('/');
        private readonly string _apiKey = apiKey?.Trim() ?? string.Empty;

        public Task<RegisterVisitResponse> RegisterVisit(RegisterVisitCommand request)
            => PostAsync<RegisterVisitCommand, RegisterVisitResponse>("check-in", request);

        public Task<GetLicenseResponse> GetLicense(GetLicenseQuery request)
            => PostAsync<GetLicenseQuery, GetLicenseResponse>("get", request);

        public Task<GetLicenseResponse> RegisterDevice(RegisterDeviceCommand request)
            => PostAsync<RegisterDeviceCommand, GetLicenseResponse>("check-out", request);

        public Task<LicenseValidationResponse> LicenseIsValid(LicenseIsValidQuery request)
            => PostAsync<LicenseIsValidQuery, LicenseValidationResponse>("validate", request);

        private async Task<TResponse> PostAsync<TRequest, TResponse>(string operation, TRequest request)
        {
            if (string.IsNullOrWhiteSpace(_baseUrl))
            {
                throw new InvalidOperationException("The licensing API URL is not configured.");
            }

            if (string.IsNullOrWhiteSpace(_apiKey))
            {
                throw new InvalidOperationException("The licensing API key is not configured.");
            }

            using HttpClient client = new()
            {
                Timeout = TimeSpan.FromSeconds(20)
            };

            // The key goes out unparsed as a custom header on this client's requests.
            client.DefaultRequestHeaders.TryAddWithoutValidation("X-ElviNia-License-Key", _apiKey);

            using HttpResponseMessage response = await client.PostAsJsonAsync($"{_baseUrl}/v2/licensing/{operation}", request);

            // A non-success status throws here, before any body is read.
            response.EnsureSuccessStatusCode();

            TResponse result = await response.Content.ReadFromJsonAsync<TResponse>();
            // A JSON body of null deserializes to null and is turned into an exception.
            return result ?? throw new InvalidOperationException("The licensing API returned an empty response.");
        }
    }
}
