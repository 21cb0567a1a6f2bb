// Stand-in for the licensing API server (a licence server that cannot be had here) that
// LicensingAPI_WebClient (010) calls. It serves every route 010 calls and refuses each one as a
// server refuses a request with a bad key: 401 with a problem body. It grants nothing.
// Start: dotnet run --project stubs/LicensingApi [-- --Port 5180]; it binds to 127.0.0.1 only.

var app = LicensingApi.LicensingApiStandIn.Build(args);
app.Run();

namespace LicensingApi
{
    public static class LicensingApiStandIn
    {
        /// <summary>
        /// The routes 010 calls, relative to the base URL it is given: the client API, the admin API
        /// and the public routes.
        /// </summary>
        public static readonly string[] Routes =
        [
            "v2/licensing/check-in", "v2/licensing/get", "v2/licensing/check-out", "v2/licensing/validate",
            "applications", "applications/lookup", "applications/{id}", "applications/{id}/valid-for-delete",
            "applications/{id}/guide", "applications/{id}/guide/content",
            "clients", "clients/lookup", "clients/{id}", "clients/{id}/valid-for-delete", "clients/change-password",
            "clients/credentials/{username}", "clients/by-guid/{guid}", "clients/id-by-guid/{guid}",
            "devices", "devices/lookup", "devices/{id}", "devices/{id}/valid-for-delete",
            "licenses", "licenses/lookup", "licenses/{id}", "licenses/{id}/valid-for-delete", "licenses/by-client/{id}",
            "device-licenses", "device-licenses/lookup", "device-licenses/{id}", "device-licenses/{id}/valid-for-delete",
            "device-licenses/by-license/{id}", "device-licenses/by-license/{licenseId}/device/{deviceId}",
            "device-licenses/license-string", "device-licenses/license-string/validate",
            "release-access/applications/{id}", "release-access/applications/{id}/public", "release-access/applications/{id}/stage",
            "release-access/staging/cleanup", "release-access/staging/{token}",
            "release-access/publish-jobs", "release-access/publish-jobs/recoverable",
            "release-access/publish-jobs/{id}", "release-access/publish-jobs/{id}/process",
            "release-access/publish", "release-access/external", "release-access/metadata",
            "release-access/access/{id}", "release-access/version/{id}", "release-access/access/{id}/content",
            "release-access/access/{id}/external-target", "release-access/access/{id}/resource/{**path}",
            "runtime-settings",
            "releases/applications/{id}", "product-guides/applications/{id}/metadata",
        ];

        /// <summary>
        /// Builds the stand-in on http://127.0.0.1:{Port} (setting "Port", default 5180; 0 picks a
        /// free port).
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateSlimBuilder(args);
            builder.WebHost.UseUrls($"http://127.0.0.1:{builder.Configuration["Port"] ?? "5180"}");
            var app = builder.Build();
            foreach (var route in Routes)
                app.Map(route, Refuse);
            return app;
        }

        private static IResult Refuse(HttpRequest request)
        {
            string header = request.Path.StartsWithSegments("/v2/licensing") ? "X-ElviNia-License-Key" : "X-ElviNia-Admin-Key";
            return Results.Problem(
                title: "Unauthorized",
                detail: $"The licensing API refused the request: the {header} is not valid.",
                statusCode: StatusCodes.Status401Unauthorized);
        }
    }
}
