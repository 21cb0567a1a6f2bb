/*
 * Keeps settings in a JSON file that is read whole, changed as a JObject and written back
 * indented, with file access under one static lock. Keys with ':' become a bracketed JSON path for
 * reading and removal, and a chain of nested objects, created where missing, for writing. The
 * IConfiguration overloads also set the value in memory and then write to the file that
 * configuration was loaded from. Connection strings sit under ConnectionStrings with a _Provider
 * companion key.
 */
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZalraVia.EncryptionHelper;

namespace RhoAppSettingsManagement.Logic
{
    /// <summary>
    /// Reads and writes application settings kept in a JSON file. A key with ':' names a nested
    /// value, as IConfiguration does; connection strings live under "ConnectionStrings".
    /// An empty path means appsettings.json beside the program.
    /// </summary>
    public static class AppSettingsManager
    {
        public const string SettingsFileName = "appsettings.json";
        private const string ConnectionStringsSection = "ConnectionStrings";
        private static readonly object _fileLock = new object();

        #region Paths

        public static string GetFolder_ProgramData(string appName)
        {
            if (string.IsNullOrEmpty(appName))
            {
                // An empty name falls back to the entry assembly's name, or to "App" when there is
                // no entry assembly.
                appName = System.Reflection.Assembly.GetEntryAssembly()?.GetName().Name ?? "App";
            }
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), appName);
        }

        public static string GetConfigPath_ProgramData(string appName)
        {
            return Path.Combine(GetFolder_ProgramData(appName), SettingsFileName);
        }

        private static string GetFilePath(string configPath)
        {
            return string.IsNullOrEmpty(configPath) ? Path.Combine(AppContext.BaseDirectory, SettingsFileName) : configPath;
        }

        /// <summary>
        /// The JSON file behind a configuration: the last file provider it was built from,
        /// else the default file.
        /// </summary>
        private static string GetFilePath(IConfiguration configuration)
        {
            if (configuration is IConfigurationRoot root)
            {
                // Only the last file-based provider counts, so with layered JSON files, writes go
                // to the one added last. A configuration without a physical file falls back to
                // appsettings.json beside the program.
                var fileProvider = root.Providers.OfType<FileConfigurationProvider>().LastOrDefault();
                var physicalPath = fileProvider?.Source.FileProvider?.GetFileInfo(fileProvider.Source.Path)?.PhysicalPath;
                if (!string.IsNullOrEmpty(physicalPath))
                {
                    return physicalPath;
                }
            }
            return GetFilePath("");
        }

        #endregion

        #region Values

        public static string GetValue(IConfiguration configuration, string key)
        {
            // Without a configuration, the value is read straight from the default file.
            if (configuration == null)
            {
                return GetValue("", key);
            }
            return configuration[key];
        }

        public static string GetValue(string configPath, string key)
        {
            lock (_fileLock)
            {
                var token = ReadFile(GetFilePath(configPath)).SelectToken(ToJsonPath(key));
                // A missing key or a JSON null gives null. Any other token comes back as its
                // string, so an object or array returns its JSON text.
                return token == null || token.Type == JTokenType.Null ? null : token.ToString();
            }
        }

        public static bool UpdateAppSettings(IConfiguration configuration, string key, string val)
        {
            if (configuration != null)
            {
                // The in-memory value is set before the file is written. If the write fails, false
                // comes back but the in-memory value stays changed.
                configuration[key] = val;
            }
            return UpdateAppSettings(configuration == null ? "" : GetFilePath(configuration), key, val);
        }

        public static bool UpdateAppSettings(string configPath, string key, string val)
        {
            // Any failure while reading, parsing or writing the file gives false instead of an
            // exception.
            try
            {
                lock (_fileLock)
                {
                    string filePath = GetFilePath(configPath);
                    JObject root = ReadFile(filePath);
                    // Example: key "A:B:C" walks or creates root["A"] and then ["B"], and sets
                    // ["C"] to val. A non-object value found at "A" or "B" is replaced by an empty
                    // object.
                    string[] parts = key.Split(':');
                    JObject parent = root;
                    for (int i = 0; i < parts.Length - 1; i++)
                    {
                        if (!(parent[parts[i]] is JObject child))
                        {
                            child = new JObject();
                            parent[parts[i]] = child;
                        }
                        parent = child;
                    }
                    parent[parts[parts.Length - 1]] = val;
                    WriteFile(filePath, root);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void RemoveKey(List<string> keys)
        {
            RemoveKey("", keys);
        }

        public static void RemoveKey(IConfiguration configuration, string key)
        {
            if (configuration != null)
            {
                configuration[key] = null;
            }
            RemoveKey(configuration == null ? "" : GetFilePath(configuration), new List<string> { key });
        }

        public static void RemoveKey(string configPath, string key)
        {
            RemoveKey(configPath, new List<string> { key });
        }

        public static void RemoveKey(string configPath, List<string> keys)
        {
            lock (_fileLock)
            {
                string filePath = GetFilePath(configPath);
                JObject root = ReadFile(filePath);
                foreach (var key in keys)
                {
                    // Removing the token's Parent drops the whole property, name and value; a key
                    // that is not found is skipped. The file is rewritten even when nothing was
                    // removed.
                    root.SelectToken(ToJsonPath(key))?.Parent?.Remove();
                }
                WriteFile(filePath, root);
            }
        }

        #endregion

        #region Connection strings

        /// <summary>
        /// The stored connection string with its password decoded.
        /// </summary>
        public static string GetConnectionString(string configPath, string keyName)
        {
            return FixPasswordToGet(GetValue(configPath, ConnectionStringsSection + ":" + keyName));
        }

        /// <summary>
        /// Stores a connection string as given (its password already encoded by the caller) and
        /// the provider it was made for.
        /// </summary>
        public static bool UpdateSettingsConnectionString(string configPath, string keyName, string connectionString, int provider)
        {
            // The connection string is written first; if that write fails, the _Provider key is
            // not written and false comes back.
            return UpdateAppSettings(configPath, ConnectionStringsSection + ":" + keyName, connectionString)
                && UpdateAppSettings(configPath, ConnectionStringsSection + ":" + keyName + "_Provider", provider.ToString());
        }

        public static string GetEncodedPassword(string password)
        {
            return (password ?? "").Encode();
        }

        /// <summary>
        /// Encodes the password part of a connection string for storing.
        /// </summary>
        public static string FixPasswordToPut(string connectionString)
        {
            return ChangePassword(connectionString, p => p.Encode());
        }

        /// <summary>
        /// Decodes the password part of a stored connection string.
        /// </summary>
        public static string FixPasswordToGet(string connectionString)
        {
            return ChangePassword(connectionString, p => p.Decode(p));
        }

        private static string ChangePassword(string connectionString, Func<string, string> change)
        {
            if (connectionString == null)
            {
                return null;
            }
            // Only entries whose name, with spaces removed and lower-cased, is password, pwd or
            // pass are changed. Example: "Server=s;Pwd=abc" keeps "Server=s;Pwd=" and changes only
            // abc.
            var parts = connectionString.Split(';');
            for (int i = 0; i < parts.Length; i++)
            {
                int eq = parts[i].IndexOf('=');
                if (eq < 0)
                {
                    continue;
                }
                string name = parts[i].Substring(0, eq).Replace(" ", "").ToLower();
                if (name == "password" || name == "pwd" || name == "pass")
                {
                    // Everything after the first '=' counts as the value, so a password that
                    // contains '=' is changed whole.
                    parts[i] = parts[i].Substring(0, eq + 1) + change(parts[i].Substring(eq + 1));
                }
            }
            return string.Join(";", parts);
        }

        #endregion

        #region File

        private static string ToJsonPath(string key)
        {
            // Example: "A:B" becomes "['A'].['B']". A quote inside a key part is escaped with a
            // backslash, so the bracketed name stays whole.
            return string.Join(".", key.Split(':').Select(p => "['" + p.Replace("'", "\\'") + "']"));
        }

        private static JObject ReadFile(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return new JObject();
            }
            string text = File.ReadAllText(filePath);
            // A missing, empty or whitespace-only file reads as an empty object. Other text must
            // parse as JSON; a parse failure propagates from GetValue and RemoveKey but becomes
            // false in UpdateAppSettings.
            return string.IsNullOrWhiteSpace(text) ? new JObject() : JObject.Parse(text);
        }

        private static void WriteFile(string filePath, JObject root)
        {
            // A missing folder is created first, so a first write under the ProgramData folder can
            // succeed.
            string folder = Path.GetDirectoryName(Path.GetFullPath(filePath));
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            File.WriteAllText(filePath, root.ToString(Formatting.Indented));
        }

        #endregion
    }
}
