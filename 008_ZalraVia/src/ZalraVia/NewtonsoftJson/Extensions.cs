/*
 * Wraps Newtonsoft.Json serialization and deserialization as extension methods that catch every
 * exception and return a fallback value instead. Serialization defaults to embedding type names
 * for all objects, with indented output. Deserialization defaults to no type-name handling, and
 * null or empty input returns a default result without parsing. Settings passed by a caller
 * replace these defaults entirely.
 */
using System;
using Newtonsoft.Json;

namespace ZalraVia.NewtonsoftJson
{
    public static class Extensions
    {
        public static string ToJsonString(this object obj, JsonSerializerSettings settings = null)
        {
            try
            {
                settings = settings ?? new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.All,
                    Formatting = Formatting.Indented
                };
                return JsonConvert.SerializeObject(obj, settings);
            }
            catch 
            {
                // Any serialization exception yields an empty string rather than propagating.
                return "";
            }
        }

        /// <summary>
        /// Same body as ToJsonString, but with no access modifier it is private to this class.
        /// </summary>
        static string ToJsonStringTextJson(this object obj, JsonSerializerSettings settings = null)
        {
            try
            {
                settings = settings ?? new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.All,
                    Formatting = Formatting.Indented
                };
                return JsonConvert.SerializeObject(obj, settings);
            }
            catch 
            {
                return "";
            }
        }

        public static T ToObjectByJasonString<T>(this string json, JsonSerializerSettings settings = null)
        {
            try
            {
                // Null or empty input returns default(T): null for reference types, zero for
                // numeric types.
                if (json == null || json == "")
                    return default;

                settings = settings ?? new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.None,
                    Formatting = Formatting.Indented
                };
                return (T)JsonConvert.DeserializeObject<T>(json, settings);
            }
            catch 
            {
                return default;
            }
        }

        public static object ToObjectByJasonString(this string json, Type t, JsonSerializerSettings settings = null)
        {
            object res = null;
            try
            {
                if (json == null || json == "")
                    return null;

                if (settings == null)
                {
                    settings = new JsonSerializerSettings
                    {
                        TypeNameHandling = TypeNameHandling.None,
                        Formatting = Formatting.Indented
                    };
                }

                // With a null or interface type, parsing runs untyped, so the result is whatever
                // Json.NET builds for object, such as a JObject, JArray or boxed primitive.
                res = t != null && !t.IsInterface
                    ? JsonConvert.DeserializeObject(json, t, settings)
                    : JsonConvert.DeserializeObject<object>(json, settings);

                if (t != null && !t.IsInterface)
                {
                    // When res is already of type t, it comes back unchanged. For example, json
                    // "5" with t = typeof(int) parses to a boxed 5, which is returned as is.
                    return Convert.ChangeType(res, t);
                }

                return res;
            }
            catch 
            {
                // If parsing threw, res is still null. If only ChangeType threw, the already
                // deserialized value is returned.
                return res;
            }
        }
    }
}
