/*
 * Exposes the email, mobile-number and URL checks as string extensions. Null or empty input
 * returns nullIsValid instead of being checked.
 */
using System;
using ZalraVia.FileHelper;

using static ZalraVia.CommonMethods;
using static ZalraVia.StringManipulation.Extensions;

namespace ZalraVia.ValidationChecks
{
    public static class Extensions
    {
        public static bool IsValidEmailAddress(this string dataObj, bool nullIsValid = false)
        {
            return EmailAddressValidator.IsValidEmail(dataObj, nullIsValid);
        }

        public static bool IsValidMobileNumber(this string dataObj, bool nullIsValid = false)
        {
            return MobileNumberValidator.IsValidMobileNumber(dataObj, nullIsValid);
        }

        public static bool IsValidUrl(this string dataObj, bool nullIsValid = false)
        {
            if (string.IsNullOrEmpty(dataObj))
                return nullIsValid;

            return Uri.TryCreate(dataObj, UriKind.Absolute, out var uriResult)
                   && (uriResult.Scheme == Uri.UriSchemeHttp || uriResult.Scheme == Uri.UriSchemeHttps);
        }
    }
}
