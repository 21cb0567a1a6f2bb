using System.Linq.Expressions;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace ZalraVia.SystemJson
{
    /// <summary>
    /// The options below are one shared instance; changing a setting changes both writing and
    /// reading for every caller.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// This provider used to use same options when you serialize and deserialize any json. Because otherwise Case sensitiveness may cause problem.
        /// </summary>
        public static class JsonSerializerOptionsProvider
        {
            /// <summary>
            /// This provider used to use same options when you serialize and deserialize any json. Because otherwise Case sensitiveness may cause problem.
            /// </summary>
            public static readonly JsonSerializerOptions Options = new()
            {
                PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
                PropertyNameCaseInsensitive = true,
                UnknownTypeHandling = JsonUnknownTypeHandling.JsonElement
            };
        }
    }
}
