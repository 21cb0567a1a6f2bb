#if NETFRAMEWORK
using System.Net;
using System.Text.RegularExpressions;

namespace LicenseCheck;

/// <summary>
/// .NET Framework's HttpRequestException carries no status code; the one EnsureSuccessStatusCode
/// raises names it in its message ("… 401 (Unauthorized)"), so it is read from there. Null when
/// no HTTP answer arrived.
/// </summary>
internal static class HttpRequestExceptionStatus
{
    extension(HttpRequestException exception)
    {
        public HttpStatusCode? StatusCode
        {
            get
            {
                var match = Regex.Match(exception.Message ?? "", @"\b([1-5]\d\d) \(");
                return match.Success ? (HttpStatusCode)int.Parse(match.Groups[1].Value) : null;
            }
        }
    }
}
#endif
