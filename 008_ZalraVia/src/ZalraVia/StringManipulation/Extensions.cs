/*
 * Small string helpers that remove one trailing character, change the case of the first character,
 * or repeat a string. Null or empty input returns a default or the input unchanged.
 */
using System;

namespace ZalraVia.StringManipulation
{
    public static class Extensions
    {
        /// <summary>
        /// Removes only one trailing '/', so "a//" gives "a/".
        /// </summary>
        public static string RemoveEndSlash(this string dataObj, string defaultValueIfNullOrError = "")
        {
            if (string.IsNullOrEmpty(dataObj))
                return defaultValueIfNullOrError;

            return dataObj.EndsWith("/") ? dataObj.Substring(0, dataObj.Length - 1) : dataObj;
        }

        public static string RemoveEndBackSlash(this string dataObj, string defaultValueIfNullOrError = "")
        {
            if (string.IsNullOrEmpty(dataObj))
                return defaultValueIfNullOrError;

            return (dataObj.EndsWith(@"\") ? dataObj.Substring(0, dataObj.Length - 1) : dataObj);
        }

        public static string RemoveEndBackLastChar(this string dataObj, string defaultValueIfNullOrError = "")
        {
            if (string.IsNullOrEmpty(dataObj))
                return defaultValueIfNullOrError;

            // Removes the last character whatever it is, so "abc" gives "ab" and a single
            // character gives "".
            return dataObj.Substring(0, dataObj.Length - 1);
        }

        public static string FirstCharacterToLower(this string str)
        {
            if (string.IsNullOrEmpty(str) || char.IsLower(str, 0))
                return str;

            // The invariant culture keeps the mapping independent of the current culture; a first
            // character with no lowercase form is left as it is.
            var first = char.ToLowerInvariant(str[0]);
            return first + str.Substring(1);
        }

        public static string FirstCharacterToUpper(this string str)
        {
            if (string.IsNullOrEmpty(str) || char.IsUpper(str, 0))
                return str;

            var first = char.ToUpperInvariant(str[0]);
            return first + str.Substring(1);
        }

        /// <summary>
        /// A count of zero or less returns ""; null data also gives "", since concatenating null
        /// adds nothing.
        /// </summary>
        public static string Repeat(this string data, int count)
        {
            string data2 = "";
            for (int i = 0; i < count; i++)
                data2 += data;

            return data2;
        }
    }
}
