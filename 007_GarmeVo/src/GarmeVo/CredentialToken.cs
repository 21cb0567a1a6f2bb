/*
 * Builds and holds the credential part of a data connection for several providers, and moves it
 * between three forms: connection-string text, configuration keys, and properties.
 * GetCredentialTokenByProvider picks the nested token class for a provider. Each token keeps the
 * IConfiguration and a key prefix, then uses DataConnectionImplementation to write its values with
 * UpdateConfig_ByVars or read them with SetVars_ByConfig. User names and passwords are stored
 * through Encode and read back through Decode. Each token can produce its connection-string
 * fragment with plain values or with Encode applied, and it defines equality and hashing over its
 * credential values plus the prefix.
 */
#nullable enable
using Microsoft.Extensions.Configuration;
using GarmeVo.DataProviderConnection;
using ZalraVia.Conversions;
using ZalraVia.EncryptionHelper;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace GarmeVo
{
    public class CredentialToken
    {
        /// <summary>
        /// The prefix is passed to every token and is used when the token reads or writes
        /// configuration keys. authMode matters only for the SQL Server family of providers.
        /// </summary>
        public static ICredentialToken? GetCredentialTokenByProvider(IConfiguration _configuration, DataProviderEnum _provider, string _prefix = "", int authMode = 0)
        {
            switch (_provider)
            {
                case DataProviderEnum.None:
                    return null;
                case DataProviderEnum.WebAPI:
                    return new WebAPI(_configuration, _prefix);
                case DataProviderEnum.SQLite:
                    return new Sqlite(_configuration, _prefix);
                case DataProviderEnum.MySQL:
                    return new MySql(_configuration, _prefix);
                case DataProviderEnum.SQL_ByIPAddress:
                    // For SQL_ByIPAddress, SQLExpress, SQLServer and SQLExpress_InDataDirectory,
                    // an authMode of 1 selects Windows credentials. Any other value, including the
                    // default 0, selects SQL credentials.
                    if (authMode == 1)
                    {
                        return new Sql_UseWindows(_configuration, _prefix);
                    }
                    else
                    {
                        return new Sql_UseSql(_configuration, _prefix);
                    }
                case DataProviderEnum.SQLExpress:
                    if (authMode == 1)
                    {
                        return new Sql_UseWindows(_configuration, _prefix);
                    }
                    else
                    {
                        return new Sql_UseSql(_configuration, _prefix);
                    }
                case DataProviderEnum.SQLServer:
                    if (authMode == 1)
                    {
                        return new Sql_UseWindows(_configuration, _prefix);
                    }
                    else
                    {
                        return new Sql_UseSql(_configuration, _prefix);
                    }
                case DataProviderEnum.Postgres:
                    return new Postgres(_configuration, _prefix);
                case DataProviderEnum.SQLExpress_InDataDirectory:
                    if (authMode == 1)
                    {
                        return new Sql_UseWindows(_configuration, _prefix);
                    }
                    else
                    {
                        return new Sql_UseSql(_configuration, _prefix);
                    }
            }
            // Reached by any provider value not listed in the switch, which gives the same null
            // result as None.
            return null;
        }
        /// <summary>
        /// Token for SQL Server with Windows authentication. An empty UserId means integrated
        /// security. A non-empty UserId switches the fragment to explicit credentials.
        /// </summary>
        public class Sql_UseWindows : ICredentialToken, IEquatable<ICredentialToken>, System.Collections.IEqualityComparer, IEqualityComparer<ICredentialToken>
        {
            private IConfiguration configuration;
            private string prefix = "";

            public string UserId { get => userId; set => userId = value; }
            public string Password { get => pass; set => pass = value; }

            private string userId = "";
            private string pass = "";
            public Sql_UseWindows(IConfiguration _configuration, string _prefix)
            {
                prefix = _prefix;
                configuration = _configuration;
            }

            /// <summary>
            /// Example: UserId "u" and Password "p" give "Integrated Security=False; User
            /// ID=u;Password=p;". If UserId is empty, the result is "Integrated Security=True;" and
            /// the Password is ignored.
            /// </summary>
            public string GetForConnectionString_Decoded()
            {
                if (string.IsNullOrEmpty(UserId))
                {
                    return @"Integrated Security=True;";
                }
                else
                {
                    return @"Integrated Security=False; " +
                        @$"User ID={UserId};" +
                        @$"{(string.IsNullOrEmpty(Password) ? "" : "Password=" + Password + ";")}";
                }
            }
            /// <summary>
            /// Same layout as the decoded form, but UserId and Password pass through Encode first.
            /// The Integrated Security text is never encoded.
            /// </summary>
            public string GetForConnectionString_Encoded()
            {
                if (string.IsNullOrEmpty(UserId))
                {
                    return @"Integrated Security=True;";
                }
                else
                {
                    return @"Integrated Security=False; " +
                        @$"User ID={UserId.Encode()};" +
                        @$"{(string.IsNullOrEmpty(Password) ? "" : "Password=" + Password.Encode() + ";")}";
                }
            }

            /// <summary>
            /// Keys are matched case-sensitively after any spaces that follow the ";", so
            /// "; User ID=x" is read but "user id=x" is not. Keys that are not in the string leave
            /// the current value unchanged.
            /// </summary>
            public void SetVarsByConnectionString(string connectionString)
            {
                foreach (var prm in connectionString.Split(";").Select(p => p.TrimStart()))
                {
                    if (prm.StartsWith("User ID="))
                    {
                        UserId = prm.Replace("User ID=", "");
                    }
                    else if (prm.StartsWith("Password="))
                    {
                        Password = prm.Replace("Password=", "");
                    }
                }
            }

            /// <summary>
            /// The &amp;&amp; operator stops at the first failed write, so if writing "UserId"
            /// returns false, "Password" is not written and the method returns false.
            /// </summary>
            public bool UpdateConfig_ByVars()
            {
                return DataConnectionImplementation.UpdateAppSettings(configuration, "UserId", UserId.ToString("", "").Encode(), prefix)
                         && DataConnectionImplementation.UpdateAppSettings(configuration, "Password", Password.ToString("", "").Encode(), prefix);
            }

            /// <summary>
            /// Overwrites both properties from the prefixed "Password" and "UserId" keys, decoding
            /// each one. This mirrors the Encode calls in UpdateConfig_ByVars.
            /// </summary>
            public void SetVars_ByConfig()
            {
                Password = DataConnectionImplementation.GetConfigValue(configuration, "Password", prefix).ToString("", "").Decode();
                UserId = DataConnectionImplementation.GetConfigValue(configuration, "UserId", prefix).ToString("", "").Decode();
            }

            /// <summary>
            /// Tokens are equal only when they are the same class and UserId, Password and prefix
            /// all match. A token of another class with the same values is not equal.
            /// </summary>
            public bool IsEqual(object? obj)
            {
                if (obj is not Sql_UseWindows) return false;
                var t = (Sql_UseWindows)obj;
                return UserId == t.UserId &&
                     Password == t.Password &&
                     prefix == t.prefix;
            }
            public override string ToString()
            {
                return DataConnectionToken.GetPropertiesAsString(this);
            }

            public bool Equals(ICredentialToken? other)
            {
                if (other == null) return false;
                return IsEqual(other);
            }

            public override bool Equals(object? obj)
            {
                return IsEqual(obj);
            }
            /// <summary>
            /// Adds up the hashes of the same fields that IsEqual compares, so equal tokens always
            /// get equal hashes.
            /// </summary>
            public override int GetHashCode()
            {
                return UserId.GetHashCode() + Password.GetHashCode() + prefix.GetHashCode();
            }

            public new bool Equals(object? x, object? y)
            {
                return x.Equals(y);
            }

            /// <summary>
            /// Hashes a token with its own GetHashCode, returns 0 for null, and uses the object's
            /// own hash for anything else.
            /// </summary>
            public int GetHashCode(object obj)
            {
                if (obj is ICredentialToken t) return t.GetHashCode();
                if (obj == null) return 0;
                return obj.GetHashCode();
            }

            public bool Equals(ICredentialToken? x, ICredentialToken? y)
            {
                return x.Equals(y);
            }

            public int GetHashCode([DisallowNull] ICredentialToken obj)
            {
                return obj.GetHashCode();
            }
        }
        /// <summary>
        /// Token for SQL Server with SQL authentication. It never adds an Integrated Security
        /// setting and leaves out any credential that is empty.
        /// </summary>
        public class Sql_UseSql : ICredentialToken, IEquatable<ICredentialToken>, System.Collections.IEqualityComparer, IEqualityComparer<ICredentialToken>
        {
            private IConfiguration configuration;
            private string prefix = "";

            private string userId = "";
            private string pass = "";

            public Sql_UseSql(IConfiguration _configuration, string _prefix)
            {
                prefix = _prefix;
                configuration = _configuration;
            }

            public string UserId { get => userId; set => userId = value; }
            public string Password { get => pass; set => pass = value; }

            /// <summary>
            /// Example: UserId "u" with an empty Password gives "User ID=u;". If both are empty,
            /// the result is an empty string.
            /// </summary>
            public string GetForConnectionString_Decoded()
            {
                return $"{(string.IsNullOrEmpty(UserId) ? "" : "User ID=" + UserId + ";")}" +
                       $"{(string.IsNullOrEmpty(Password) ? "" : "Password=" + Password + ";")}";
            }
            public string GetForConnectionString_Encoded()
            {
                return $"{(string.IsNullOrEmpty(UserId) ? "" : "User ID=" + UserId.Encode() + ";")}" +
                       $"{(string.IsNullOrEmpty(Password) ? "" : "Password=" + Password.Encode() + ";")}";
            }
            /// <summary>
            /// Parts are not trimmed, so a key must follow the ";" directly: "User ID=x;Password=y"
            /// sets both, but "; Password=y" leaves Password unchanged. Keys that are not found
            /// keep the current values.
            /// </summary>
            public void SetVarsByConnectionString(string connectionString)
            {
                foreach (var prm in connectionString.Split(";"))
                {
                    if (prm.StartsWith("User ID="))
                    {
                        UserId = prm.Replace("User ID=", "");
                    }
                    else if (prm.StartsWith("Password="))
                    {
                        Password = prm.Replace("Password=", "");
                    }
                }
            }
            /// <summary>
            /// Same short-circuit rule as the Windows token: Password is written only after the
            /// UserId write succeeds.
            /// </summary>
            public bool UpdateConfig_ByVars()
            {
                return DataConnectionImplementation.UpdateAppSettings(configuration, "UserId", UserId.ToString("", "").Encode(), prefix)
                         && DataConnectionImplementation.UpdateAppSettings(configuration, "Password", Password.ToString("", "").Encode(), prefix);
            }

            public void SetVars_ByConfig()
            {
                Password = DataConnectionImplementation.GetConfigValue(configuration, "Password", prefix).ToString("", "").Decode();
                UserId = DataConnectionImplementation.GetConfigValue(configuration, "UserId", prefix).ToString("", "").Decode();
            }

            public bool IsEqual(object? obj)
            {
                if (obj is not Sql_UseSql) return false;
                var t = (Sql_UseSql)obj;
                return UserId == t.UserId &&
                     Password == t.Password &&
                     prefix == t.prefix;
            }
            public override string ToString()
            {
                return DataConnectionToken.GetPropertiesAsString(this);
            }

            public bool Equals(ICredentialToken? other)
            {
                if (other == null) return false;
                return IsEqual(other);
            }

            public override bool Equals(object? obj)
            {
                return IsEqual(obj);
            }
            public override int GetHashCode()
            {
                return UserId.GetHashCode() + Password.GetHashCode() + prefix.GetHashCode();
            }

            public new bool Equals(object? x, object? y)
            {
                return x.Equals(y);
            }

            public int GetHashCode(object obj)
            {
                if (obj is ICredentialToken t) return t.GetHashCode();
                if (obj == null) return 0;
                return obj.GetHashCode();
            }

            public bool Equals(ICredentialToken? x, ICredentialToken? y)
            {
                return x.Equals(y);
            }

            public int GetHashCode([DisallowNull] ICredentialToken obj)
            {
                return obj.GetHashCode();
            }
        }
        /// <summary>
        /// Token for Postgres credentials, which uses the "Username" key in the connection string
        /// and the "UserId" key in configuration.
        /// </summary>
        public class Postgres : ICredentialToken, IEquatable<ICredentialToken>, System.Collections.IEqualityComparer, IEqualityComparer<ICredentialToken>
        {
            private IConfiguration configuration;
            private string prefix = "";

            private string userId = "";
            private string pass = "";

            public Postgres(IConfiguration _configuration, string _prefix)
            {
                prefix = _prefix;
                configuration = _configuration;
            }

            public string UserId { get => userId; set => userId = value; }
            public string Password { get => pass; set => pass = value; }

            /// <summary>
            /// Username is always written, even when empty, so an empty UserId with Password "p"
            /// gives "Username=;Password=p;". Password is left out when empty.
            /// </summary>
            public string GetForConnectionString_Decoded()
            {
                return @$"Username={UserId};" +
                    @$"{(string.IsNullOrEmpty(Password) ? "" : "Password=" + Password + ";")}";

            }
            public string GetForConnectionString_Encoded()
            {
                return @$"Username={UserId.Encode()};" +
                    @$"{(string.IsNullOrEmpty(Password) ? "" : "Password=" + Password.Encode() + ";")}";

            }

            /// <summary>
            /// Looks for "Username=" rather than "User ID=", matching the fragment built above.
            /// Parts are not trimmed, and keys that are not found keep the current values.
            /// </summary>
            public void SetVarsByConnectionString(string connectionString)
            {
                foreach (var prm in connectionString.Split(";"))
                {
                    if (prm.StartsWith("Username="))
                    {
                        UserId = prm.Replace("Username=", "");
                    }
                    else if (prm.StartsWith("Password="))
                    {
                        Password = prm.Replace("Password=", "");
                    }
                }
            }
            public bool UpdateConfig_ByVars()
            {
                return DataConnectionImplementation.UpdateAppSettings(configuration, "UserId", UserId.ToString("", "").Encode(), prefix)
                         && DataConnectionImplementation.UpdateAppSettings(configuration, "Password", Password.ToString("", "").Encode(), prefix);
            }

            public void SetVars_ByConfig()
            {
                Password = DataConnectionImplementation.GetConfigValue(configuration, "Password", prefix).ToString("", "").Decode();
                UserId = DataConnectionImplementation.GetConfigValue(configuration, "UserId", prefix).ToString("", "").Decode();
            }

            public bool IsEqual(object? obj)
            {
                if (obj is not Postgres) return false;
                var t = (Postgres)obj;
                return UserId == t.UserId &&
                     Password == t.Password &&
                     prefix == t.prefix;
            }
            public override string ToString()
            {
                return DataConnectionToken.GetPropertiesAsString(this);
            }

            public bool Equals(ICredentialToken? other)
            {
                if (other == null) return false;
                return IsEqual(other);
            }

            public override bool Equals(object? obj)
            {
                return IsEqual(obj);
            }
            public override int GetHashCode()
            {
                return UserId.GetHashCode() + Password.GetHashCode() + prefix.GetHashCode();
            }

            public new bool Equals(object? x, object? y)
            {
                return x.Equals(y);
            }

            public int GetHashCode(object obj)
            {
                if (obj is ICredentialToken t) return t.GetHashCode();
                if (obj == null) return 0;
                return obj.GetHashCode();
            }

            public bool Equals(ICredentialToken? x, ICredentialToken? y)
            {
                return x.Equals(y);
            }

            public int GetHashCode([DisallowNull] ICredentialToken obj)
            {
                return obj.GetHashCode();
            }
        }
        /// <summary>
        /// Token for SQLite, which holds only a password. Equality and hashing use Password and
        /// prefix.
        /// </summary>
        public class Sqlite : ICredentialToken, IEquatable<ICredentialToken>, System.Collections.IEqualityComparer, IEqualityComparer<ICredentialToken>
        {
            private IConfiguration configuration;
            private string prefix = "";
            private string pass = "";

            public Sqlite(IConfiguration _configuration, string _prefix)
            {
                prefix = _prefix;
                configuration = _configuration;
            }

            public string Password { get => pass; set => pass = value; }

            public string GetForConnectionString_Decoded()
            {
                return @$"{(string.IsNullOrEmpty(Password) ? "" : "Password=" + Password + ";")}";
            }

            public string GetForConnectionString_Encoded()
            {
                return @$"{(string.IsNullOrEmpty(Password) ? "" : "Password=" + Password.Encode() + ";")}";
            }

            public void SetVarsByConnectionString(string connectionString)
            {
                foreach (var prm in connectionString.Split(";"))
                {
                    if (prm.StartsWith("Password="))
                    {
                        Password = prm.Replace("Password=", "");
                    }
                }
            }

            /// <summary>
            /// An empty Password skips the write and returns true, so the stored value stays as it
            /// was. Example: with Password "" nothing is written and the result is true.
            /// </summary>
            public bool UpdateConfig_ByVars()
            {
                var res = true;
                if (!string.IsNullOrEmpty(Password))
                {
                    res &= DataConnectionImplementation.UpdateAppSettings(configuration, "Password", Password.Encode(), prefix);
                }
                return res;
            }

            /// <summary>
            /// Reads only the "Password" key. An empty or missing value therefore clears any
            /// password set earlier.
            /// </summary>
            public void SetVars_ByConfig()
            {
                Password = DataConnectionImplementation.GetConfigValue(configuration, "Password", prefix).ToString("", "").Decode();
            }

            public bool IsEqual(object? obj)
            {
                if (obj is not Sqlite) return false;
                var t = (Sqlite)obj;
                return Password == t.Password &&
                     prefix == t.prefix;
            }
            public override string ToString()
            {
                return DataConnectionToken.GetPropertiesAsString(this);
            }

            public bool Equals(ICredentialToken? other)
            {
                if (other == null) return false;
                return IsEqual(other);
            }

            public override bool Equals(object? obj)
            {
                return IsEqual(obj);
            }
            public override int GetHashCode()
            {
                return Password.GetHashCode() + prefix.GetHashCode();
            }

            public new bool Equals(object? x, object? y)
            {
                return x.Equals(y);
            }

            public int GetHashCode(object obj)
            {
                if (obj is ICredentialToken t) return t.GetHashCode();
                if (obj == null) return 0;
                return obj.GetHashCode();
            }

            public bool Equals(ICredentialToken? x, ICredentialToken? y)
            {
                return x.Equals(y);
            }

            public int GetHashCode([DisallowNull] ICredentialToken obj)
            {
                return obj.GetHashCode();
            }
        }
        /// <summary>
        /// Token for MySQL credentials, using the uid and pwd keys in the connection string.
        /// </summary>
        public class MySql : ICredentialToken, IEquatable<ICredentialToken>, System.Collections.IEqualityComparer, IEqualityComparer<ICredentialToken>
        {
            private IConfiguration configuration;
            private string prefix = "";
            public string UserId { get; set; } = "";
            private string pass = "";

            public MySql(IConfiguration _configuration, string _prefix)
            {
                prefix = _prefix;
                configuration = _configuration;
            }

            public string Password { get => pass; set => pass = value; }

            /// <summary>
            /// Both keys are always written, even when empty. Example: empty values give
            /// "uid=;pwd=;", and UserId "u" with Password "p" gives "uid=u;pwd=p;".
            /// </summary>
            public string GetForConnectionString_Decoded()
            {
                return $@"uid={UserId};" +
                       $@"pwd={Password};";
            }
            public string GetForConnectionString_Encoded()
            {
                return $@"uid={UserId.Encode()};" +
                       $@"pwd={Password.Encode()};";
            }
            /// <summary>
            /// Matches the lowercase "uid=" and "pwd=" keys exactly and with no trimming, so
            /// "UID=u" or " uid=u" leaves UserId unchanged.
            /// </summary>
            public void SetVarsByConnectionString(string connectionString)
            {
                foreach (var prm in connectionString.Split(";"))
                {
                    if (prm.StartsWith("uid="))
                    {
                        UserId = prm.Replace("uid=", "");
                    }
                    else if (prm.StartsWith("pwd="))
                    {
                        Password = prm.Replace("pwd=", "");
                    }
                }
            }
            public bool UpdateConfig_ByVars()
            {
                return DataConnectionImplementation.UpdateAppSettings(configuration, "UserId", UserId.ToString("", "").Encode(), prefix)
                         && DataConnectionImplementation.UpdateAppSettings(configuration, "Password", Password.ToString("", "").Encode(), prefix);
            }

            public void SetVars_ByConfig()
            {
                Password = DataConnectionImplementation.GetConfigValue(configuration, "Password", prefix).ToString("", "").Decode();
                UserId = DataConnectionImplementation.GetConfigValue(configuration, "UserId", prefix).ToString("", "").Decode();
            }

            public bool IsEqual(object? obj)
            {
                if (obj is not MySql) return false;
                var t = (MySql)obj;
                return UserId == t.UserId &&
                     Password == t.Password &&
                     prefix == t.prefix;
            }
            public override string ToString()
            {
                return DataConnectionToken.GetPropertiesAsString(this);
            }

            public bool Equals(ICredentialToken? other)
            {
                if (other == null) return false;
                return IsEqual(other);
            }

            public override bool Equals(object? obj)
            {
                return IsEqual(obj);
            }
            public override int GetHashCode()
            {
                return UserId.GetHashCode() + Password.GetHashCode() + prefix.GetHashCode();
            }

            public new bool Equals(object? x, object? y)
            {
                return x.Equals(y);
            }

            public int GetHashCode(object obj)
            {
                if (obj is ICredentialToken t) return t.GetHashCode();
                if (obj == null) return 0;
                return obj.GetHashCode();
            }

            public bool Equals(ICredentialToken? x, ICredentialToken? y)
            {
                return x.Equals(y);
            }

            public int GetHashCode([DisallowNull] ICredentialToken obj)
            {
                return obj.GetHashCode();
            }
        }
        /// <summary>
        /// Token for a web API. Its "connection string" is a slash-separated path made of version,
        /// GUID, user name, password, login user id and source.
        /// </summary>
        public class WebAPI : ICredentialToken, IEquatable<ICredentialToken>, System.Collections.IEqualityComparer, IEqualityComparer<ICredentialToken>
        {
            private IConfiguration configuration;
            private string prefix = "";
            private string pelrezaPass = "";
            private string pelrezaUsername = "";
            private string guid = "";
            private string version = "";
            private string pelrezaSource = "";
            /// <summary>
            /// Not written by UpdateConfig_ByVars or read by SetVars_ByConfig, so it keeps whatever
            /// the caller sets. It takes part in equality and hashing.
            /// </summary>
            private int loginUserId;

            public WebAPI(IConfiguration _configuration, string _prefix)
            {
                prefix = _prefix;
                configuration = _configuration;
            }

            public string ApiPelrezaPassword { get => pelrezaPass; set => pelrezaPass = value; }
            public string ApiPelrezaUsername { get => pelrezaUsername; set => pelrezaUsername = value; }
            public string ApiGUID { get => guid; set => guid = value; }
            public string ApiVersion { get => version; set => version = value; }
            public int ApiLoginUserId { get => loginUserId; set => loginUserId = value; }
            public string ApiPelrezaSource { get=> pelrezaSource; set=> pelrezaSource = value; }
            /// <summary>
            /// Set only by SetVars_ByConfig. When true, ApiPelrezaSource is generated there rather
            /// than read from configuration.
            /// </summary>
            public bool ApiCalculateSourceUID { get; set; }

            /// <summary>
            /// Example: ApiVersion "2", ApiGUID "g", user "u", password "p", ApiLoginUserId 5 and
            /// source "s" give "v2/g/u/p/5/s". The version is passed through ToInt(0) and never
            /// appears as raw text.
            /// </summary>
            public string GetForConnectionString_Decoded()
            {
                return  $"" +
                    $"v{ApiVersion.ToInt(0)}/"+
                    $"{ApiGUID}/" +
                    $"{ApiPelrezaUsername}/" +
                    $"{ApiPelrezaPassword}/" +
                    $"{ApiLoginUserId}/" +
                    $"{ApiPelrezaSource}";
            }

            /// <summary>
            /// Only the user name and password are encoded. The version, GUID, login user id and
            /// source appear exactly as in the decoded form.
            /// </summary>
            public string GetForConnectionString_Encoded()
            {
                return  $"" +
                        $"v{ApiVersion.ToInt(0)}/" +
                        $"{ApiGUID}/" +
                        $"{ApiPelrezaUsername.Encode()}/" +
                        $"{ApiPelrezaPassword.Encode()}/" +
                        $"{ApiLoginUserId}/" +
                        $"{ApiPelrezaSource}";
            }

            /// <summary>
            /// Does nothing, so a WebAPI token takes its values only from configuration or from the
            /// property setters.
            /// </summary>
            public void SetVarsByConnectionString(string connectionString)
            {
            }

            /// <summary>
            /// Writes four keys in order and stops at the first failed write. The user name and
            /// password are encoded, while the GUID and version are stored as they are. The login
            /// user id, source and ApiCalculateSourceUID flag are not written.
            /// </summary>
            public bool UpdateConfig_ByVars()
            {
                return DataConnectionImplementation.UpdateAppSettings(configuration, "ApiPelrezaUsername", ApiPelrezaUsername.ToString("", "").Encode(), prefix) &&
                DataConnectionImplementation.UpdateAppSettings(configuration, "ApiPelrezaPassword", ApiPelrezaPassword.ToString("", "").Encode(), prefix) &&
                DataConnectionImplementation.UpdateAppSettings(configuration, "ApiGUID", ApiGUID.ToString("", ""), prefix) &&
                DataConnectionImplementation.UpdateAppSettings(configuration, "ApiVersion", ApiVersion.ToString("", ""), prefix);
            }

            public void SetVars_ByConfig()
            {
                ApiPelrezaPassword = DataConnectionImplementation.GetConfigValue(configuration, "ApiPelrezaPassword", prefix).ToString("", "").Decode();
                ApiPelrezaUsername = DataConnectionImplementation.GetConfigValue(configuration, "ApiPelrezaUsername", prefix).ToString("", "").Decode();
                ApiGUID = DataConnectionImplementation.GetConfigValue(configuration, "ApiGUID", prefix).ToString("", "");
                ApiVersion = DataConnectionImplementation.GetConfigValue(configuration, "ApiVersion", prefix).ToString("", "");
                // The flag is true only when the configured value converts to 1 through ToInt(0).
                ApiCalculateSourceUID = (DataConnectionImplementation.GetConfigValue(configuration, "ApiCalculateSourceUID", prefix).ToInt(0) == 1);
                if (ApiCalculateSourceUID)
                {
                    // Builds the source from the product name in the file version info of the
                    // executing assembly, using an empty path or name when either is null. When
                    // the flag is false, ApiPelrezaSource keeps its earlier value.
                    ApiPelrezaSource = LicenseCheckHelper.LicenseHandler.GenerateUID(FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly()?.Location ?? "")?.ProductName ?? "");
                }
            }

            /// <summary>
            /// Compares every stored value, including the source, the flag and the login user id,
            /// and also requires the other object to be a WebAPI token.
            /// </summary>
            public bool IsEqual(object? obj)
            {
                if (obj is not WebAPI)
                    return false;
                var t = (WebAPI)obj;
                return ApiPelrezaPassword == t.ApiPelrezaPassword &&
                        ApiPelrezaUsername == t.ApiPelrezaUsername &&
                        ApiGUID == t.ApiGUID &&
                        ApiVersion == t.ApiVersion &&
                        prefix == t.prefix &&
                        ApiPelrezaSource == t.pelrezaSource &&
                        ApiCalculateSourceUID == t.ApiCalculateSourceUID &&
                        ApiLoginUserId == t.ApiLoginUserId;
            }
            public override string ToString()
            {
                return DataConnectionToken.GetPropertiesAsString(this);
            }
            public bool Equals(ICredentialToken? other)
            {
                if (other == null) return false;
                return IsEqual(other);
            }

            public override bool Equals(object? obj)
            {
                return IsEqual(obj);
            }
            /// <summary>
            /// Uses only some of the fields that IsEqual compares, so equal tokens still get equal
            /// hashes. Tokens that differ only in version, source or flag will collide.
            /// </summary>
            public override int GetHashCode()
            {
                return ApiPelrezaUsername.GetHashCode() + ApiPelrezaPassword.GetHashCode() + ApiGUID.GetHashCode() + prefix.GetHashCode() + ApiLoginUserId;
            }
            public new bool Equals(object? x, object? y)
            {
                return x.Equals(y);
            }

            public int GetHashCode(object obj)
            {
                if (obj is ICredentialToken t) return t.GetHashCode();
                if (obj == null) return 0;
                return obj.GetHashCode();
            }

            public bool Equals(ICredentialToken? x, ICredentialToken? y)
            {
                return x.Equals(y);
            }

            public int GetHashCode([DisallowNull] ICredentialToken obj)
            {
                return obj.GetHashCode();
            }
        }
    }
}
