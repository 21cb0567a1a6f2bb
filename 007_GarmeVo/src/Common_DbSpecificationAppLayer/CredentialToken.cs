/*
 * Holds the credential part of a database or web API connection for each provider family and moves
 * it between three forms: plain properties, a connection-string fragment, and prefixed
 * app-settings keys. GetCredentialTokenByProvider picks the class from the provider and an auth
 * mode flag. The new token stays empty until SetVars_ByConfig or SetVarsByConnectionString fills
 * it. Values pass through Encode before being written to settings or to the encoded fragment, and
 * through Decode when read from settings. Each class is also its own equality comparer, with
 * equality tied to concrete type, values and prefix.
 */
using Common_DbSpecificationAppLayer.DataProviderConnection;
using Common_Extensions.Conversions;
using Common_Extensions.EncryptionHelper;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace Common_DbSpecificationAppLayer {
    /// <summary>
    /// Container for the factory and the provider-specific credential classes; it holds no state of
    /// its own.
    /// </summary>
    public class CredentialToken
    {
        /// <summary>
        /// The four SQL Server providers share one rule: authMode 1 gives Sql_UseWindows, and any
        /// other value, including the default 0, gives Sql_UseSql. None and any enum value without
        /// a case return null, so callers must check the result. The prefix is stored so that
        /// settings keys become prefix plus key name.
        /// </summary>
        public static ICredentialToken? GetCredentialTokenByProvider(IConfiguration _configuration, DataProviderEnum _provider, String _prefix = "", Int32 authMode = 0) {
            ICredentialToken? res = null;
            switch (_provider) {
                case DataProviderEnum.None:
                    res = null;
                    break;
                case DataProviderEnum.WebAPI:
                    res = new WebAPI(_configuration, _prefix);
                    break;
                case DataProviderEnum.SQLite:
                    res = new Sqlite(_configuration, _prefix);
                    break;
                case DataProviderEnum.MySQL:
                    res = new MySql(_configuration, _prefix);
                    break;
                case DataProviderEnum.SQL_ByIPAddress:
                    if (authMode == 1) res = new Sql_UseWindows(_configuration, _prefix); else res = new Sql_UseSql(_configuration, _prefix);
                    break;
                case DataProviderEnum.SQLExpress:
                    if (authMode == 1) res = new Sql_UseWindows(_configuration, _prefix); else res = new Sql_UseSql(_configuration, _prefix);
                    break;
                case DataProviderEnum.SQLServer:
                    if (authMode == 1) res = new Sql_UseWindows(_configuration, _prefix); else res = new Sql_UseSql(_configuration, _prefix);
                    break;
                case DataProviderEnum.SQLExpress_InDataDirectory:
                    if (authMode == 1) res = new Sql_UseWindows(_configuration, _prefix); else res = new Sql_UseSql(_configuration, _prefix);
                    break;
            }
            return res;
        }

        /// <summary>
        /// Credentials for SQL Server with integrated security as the default; setting UserId turns
        /// the fragment into SQL login form.
        /// </summary>
        public class Sql_UseWindows : ICredentialToken, IEquatable<ICredentialToken>, IEqualityComparer, IEqualityComparer<ICredentialToken>
        {
            private IConfiguration configuration;
            private string prefix = "";

            public Sql_UseWindows(IConfiguration _configuration, string _prefix) {
                this.prefix = _prefix;
                this.configuration = _configuration;
            }

            public string UserId { get { return userId; } set { userId = value; } }
            public string Password { get { return pass; } set { pass = value; } }
            /// <summary>
            /// Backing fields start empty rather than null, so the fragment builders and
            /// GetHashCode work on a new token as long as no setter is given null.
            /// </summary>
            private string userId = "", pass = "";

            /// <summary>
            /// An empty UserId means integrated security. With UserId "sa" and Password "x", the
            /// result is "Integrated Security=False; User ID=sa;Password=x;". An empty password
            /// drops the Password entry.
            /// </summary>
            public string GetForConnectionString_Decoded() {
                if (String.IsNullOrEmpty(UserId)) return "Integrated Security=True;";
                else return "Integrated Security=False; User ID=" + UserId + ";" + (String.IsNullOrEmpty(Password) ? "" : "Password=" + Password + ";");
            }

            /// <summary>
            /// Same layout as the decoded form, but the user ID and password pass through Encode;
            /// the keys and the integrated-security text stay readable.
            /// </summary>
            public string GetForConnectionString_Encoded() {
                if (String.IsNullOrEmpty(UserId)) return "Integrated Security=True;";
                else return "Integrated Security=False; User ID=" + UserId.Encode() + ";" + (String.IsNullOrEmpty(Password) ? "" : "Password=" + Password.Encode() + ";");
            }

            /// <summary>
            /// Matching is case-sensitive and needs the exact "User ID=" and "Password=" spellings.
            /// Leading spaces before a key are ignored, so the "; " separator that
            /// GetForConnectionString_Decoded writes is read back.
            /// </summary>
            public void SetVarsByConnectionString(string connectionString) {
                // Parts without either key are ignored, and a later matching part overwrites an
                // earlier one. Values not found keep what they had before the call.
                string[] parts = connectionString.Split(";");
                foreach (string part in parts) {
                    if (part.TrimStart().StartsWith("User ID=")) UserId = part.TrimStart().Replace("User ID=", "");
                    else if (part.TrimStart().StartsWith("Password=")) Password = part.TrimStart().Replace("Password=", "");
                }
            }

            /// <summary>
            /// &amp;&amp; short-circuits, so when the UserId write fails, the Password write is
            /// skipped and false is returned. Both values are stored encoded, matching the Decode
            /// in SetVars_ByConfig.
            /// </summary>
            public bool UpdateConfig_ByVars() {
                bool isOk = true;
                isOk = isOk && DataConnectionImplementation.UpdateAppSettings(configuration, "UserId", UserId.ToString("").Encode(), prefix);
                isOk = isOk && DataConnectionImplementation.UpdateAppSettings(configuration, "Password", Password.ToString("").Encode(), prefix);
                return isOk;
            }

            /// <summary>
            /// Reads the prefixed Password and UserId keys and decodes them, reversing
            /// UpdateConfig_ByVars.
            /// </summary>
            public void SetVars_ByConfig() {
                Password = DataConnectionImplementation.GetConfigValue(configuration, "Password", prefix).ToString("").Decode();
                UserId = DataConnectionImplementation.GetConfigValue(configuration, "UserId", prefix).ToString("").Decode();
            }

            /// <summary>
            /// Equality needs the same concrete class, so a Sql_UseSql with identical values is not
            /// equal. The prefix counts too, so the same login under two prefixes is a different
            /// token.
            /// </summary>
            public bool IsEqual(object obj) {
                if (!(obj is Sql_UseWindows)) return false;
                else {
                    Sql_UseWindows otherComp = (Sql_UseWindows)obj;
                    return (this.UserId == otherComp.UserId) &&
                        (this.Password == otherComp.Password) &&
                        (this.prefix == otherComp.prefix);

                }
            }
            /// <summary>
            /// The text form comes from DataConnectionToken.GetPropertiesAsString applied to this
            /// token.
            /// </summary>
            public override string ToString() {
                return DataConnectionToken.GetPropertiesAsString(this);
            }
            public bool Equals(ICredentialToken? other) {
                // Null is never equal; any other token goes through IsEqual and its type check.
                if (other == null) return false;
                return this.IsEqual(other);
            }

            public override bool Equals(object? obj) {
                return this.IsEqual(obj);
            }
            /// <summary>
            /// Sums the hash codes of the three fields IsEqual compares, so equal tokens hash
            /// alike. unchecked lets the sum wrap on overflow instead of throwing.
            /// </summary>
            public override int GetHashCode() {
                unchecked {
                    return UserId.GetHashCode() + Password.GetHashCode() + prefix.GetHashCode();
                }
            }

            /// <summary>
            /// Comparer entry point for untyped pairs. It calls x's own Equals, so x must not be
            /// null.
            /// </summary>
            public new bool Equals(object? x, object? y) {
                return x.Equals(y);
            }

            /// <summary>
            /// Token arguments use their own GetHashCode, other objects use theirs, and null gives
            /// 0.
            /// </summary>
            public int GetHashCode(object obj) {
                if (obj is ICredentialToken) return ((ICredentialToken)obj).GetHashCode();
                else return obj != null ? obj.GetHashCode() : 0;
            }

            /// <summary>
            /// Typed comparer form, again delegating to x, which must not be null.
            /// </summary>
            public bool Equals(ICredentialToken? x, ICredentialToken? y) {
                return x.Equals(y);
            }

            public int GetHashCode([DisallowNull] ICredentialToken obj) {
                return obj.GetHashCode();
            }
        }
        /// <summary>
        /// Credentials for SQL Server with a SQL login; unlike Sql_UseWindows, no
        /// integrated-security text is ever written.
        /// </summary>
        public class Sql_UseSql : ICredentialToken, IEquatable<ICredentialToken>, IEqualityComparer, IEqualityComparer<ICredentialToken>
        {
            private IConfiguration configuration;
            private string prefix = "";

            public Sql_UseSql(IConfiguration _configuration, string _prefix) {
                this.prefix = _prefix;
                this.configuration = _configuration;
            }

            public string UserId { get { return userId; } set { userId = value; } }
            public string Password { get { return pass; } set { pass = value; } }

            private string userId = "", pass = "";


            public string GetForConnectionString_Decoded() {
                // User ID is always written, so an empty UserId gives "User ID=;". UserId "app"
                // with Password "pw" gives "User ID=app;Password=pw;".
                return "User ID=" + UserId + ";" + (String.IsNullOrEmpty(Password) ? "" : "Password=" + Password + ";");
            }

            public string GetForConnectionString_Encoded() {
                return "User ID=" + UserId.Encode() + ";" + (String.IsNullOrEmpty(Password) ? "" : "Password=" + Password.Encode() + ";");
            }

            /// <summary>
            /// Keys are matched at the start of each part with no trimming. This fits the fragment
            /// built above, which has no space after the semicolon; "; Password=pw" with a leading
            /// space would not match.
            /// </summary>
            public void SetVarsByConnectionString(string connectionString) {
                string[] parts = connectionString.Split(";");
                foreach (string part in parts) {
                    if (part.StartsWith("User ID=")) UserId = part.Replace("User ID=", "");
                    else if (part.StartsWith("Password=")) Password = part.Replace("Password=", "");
                }
            }

            /// <summary>
            /// Stores both values encoded and stops at the first failed write.
            /// </summary>
            public bool UpdateConfig_ByVars() {
                bool isOk = true;
                isOk = isOk && DataConnectionImplementation.UpdateAppSettings(configuration, "UserId", UserId.ToString("").Encode(), prefix);
                isOk = isOk && DataConnectionImplementation.UpdateAppSettings(configuration, "Password", Password.ToString("").Encode(), prefix);
                return isOk;
            }

            public void SetVars_ByConfig() {
                Password = DataConnectionImplementation.GetConfigValue(configuration, "Password", prefix).ToString("").Decode();
                UserId = DataConnectionImplementation.GetConfigValue(configuration, "UserId", prefix).ToString("").Decode();
            }

            /// <summary>
            /// Same rules as the Windows variant: the same concrete class, UserId, Password and
            /// prefix must all match.
            /// </summary>
            public bool IsEqual(object obj) {
                if (!(obj is Sql_UseSql)) return false;
                else {
                    Sql_UseSql otherComp = (Sql_UseSql)obj;
                    return (this.UserId == otherComp.UserId) &&
                        (this.Password == otherComp.Password) &&
                        (this.prefix == otherComp.prefix);

                }
            }
            public override string ToString() {
                return DataConnectionToken.GetPropertiesAsString(this);
            }
            public bool Equals(ICredentialToken? other) {
                if (other == null) return false;
                return this.IsEqual(other);
            }

            public override bool Equals(object? obj) {
                return this.IsEqual(obj);
            }
            /// <summary>
            /// Hashes the same three fields IsEqual compares, wrapping on overflow.
            /// </summary>
            public override int GetHashCode() {
                unchecked {
                    return UserId.GetHashCode() + Password.GetHashCode() + prefix.GetHashCode();
                }
            }

            public new bool Equals(object? x, object? y) {
                return x.Equals(y);
            }

            public int GetHashCode(object obj) {
                if (obj is ICredentialToken) return ((ICredentialToken)obj).GetHashCode();
                else return obj != null ? obj.GetHashCode() : 0;
            }

            public bool Equals(ICredentialToken? x, ICredentialToken? y) {
                return x.Equals(y);
            }

            public int GetHashCode([DisallowNull] ICredentialToken obj) {
                return obj.GetHashCode();
            }
        }

        /// <summary>
        /// Credentials for SQLite, which here consist of a password only.
        /// </summary>
        public class Sqlite : ICredentialToken, IEquatable<ICredentialToken>, IEqualityComparer, IEqualityComparer<ICredentialToken>
        {
            private IConfiguration configuration;
            private string prefix = "";

            public Sqlite(IConfiguration _configuration, string _prefix) {
                this.prefix = _prefix;
                this.configuration = _configuration;
            }

            public string Password { get { return pass; } set { pass = value; } }
            private string pass = "";

            public string GetForConnectionString_Decoded() {
                // No password gives an empty fragment, so a file without a password adds nothing
                // to the connection string.
                return String.IsNullOrEmpty(Password) ? "" : "Password=" + Password + ";";
            }

            public string GetForConnectionString_Encoded() {
                return String.IsNullOrEmpty(Password) ? "" : "Password=" + Password.Encode() + ";";
            }

            /// <summary>
            /// Only a part starting exactly with "Password=" is read; other parts, such as the data
            /// source, are ignored.
            /// </summary>
            public void SetVarsByConnectionString(string connectionString) {
                string[] parts = connectionString.Split(";");
                foreach (string part in parts) {
                    if (part.StartsWith("Password=")) Password = part.Replace("Password=", "");
                }
            }

            /// <summary>
            /// An empty password is not written, so the value already in settings stays as it was.
            /// Otherwise the encoded password is stored, and the result is that write's outcome.
            /// </summary>
            public bool UpdateConfig_ByVars() {
                bool isOk = true;
                if (!String.IsNullOrEmpty(Password)) isOk = isOk && DataConnectionImplementation.UpdateAppSettings(configuration, "Password", Password.Encode(), prefix);
                return isOk;
            }

            public void SetVars_ByConfig() {
                Password = DataConnectionImplementation.GetConfigValue(configuration, "Password", prefix).ToString("").Decode();
            }

            /// <summary>
            /// Compares password and prefix only, since these are the token's only state.
            /// </summary>
            public bool IsEqual(object obj) {
                if (!(obj is Sqlite)) return false;
                else {
                    Sqlite otherComp = (Sqlite)obj;
                    return (this.Password == otherComp.Password) &&
                        (this.prefix == otherComp.prefix);

                }
            }
            public override string ToString() {
                return DataConnectionToken.GetPropertiesAsString(this);
            }
            public bool Equals(ICredentialToken? other) {
                if (other == null) return false;
                return this.IsEqual(other);
            }

            public override bool Equals(object? obj) {
                return this.IsEqual(obj);
            }
            public override int GetHashCode() {
                unchecked {
                    // Uses the same two fields as IsEqual, so equal tokens share a hash.
                    return Password.GetHashCode() + prefix.GetHashCode();
                }
            }

            public new bool Equals(object? x, object? y) {
                return x.Equals(y);
            }

            public int GetHashCode(object obj) {
                if (obj is ICredentialToken) return ((ICredentialToken)obj).GetHashCode();
                else return obj != null ? obj.GetHashCode() : 0;
            }

            public bool Equals(ICredentialToken? x, ICredentialToken? y) {
                return x.Equals(y);
            }

            public int GetHashCode([DisallowNull] ICredentialToken obj) {
                return obj.GetHashCode();
            }
        }

        /// <summary>
        /// Credentials for MySQL, written with the short uid and pwd keys.
        /// </summary>
        public class MySql : ICredentialToken, IEquatable<ICredentialToken>, IEqualityComparer, IEqualityComparer<ICredentialToken>
        {
            private IConfiguration configuration;
            private string prefix = "";

            public MySql(IConfiguration _configuration, string _prefix) {
                this.prefix = _prefix;
                this.configuration = _configuration;
            }

            public string UserId { get; set; } = "";
            public string Password { get { return pass; } set { pass = value; } }
            private string pass = "";

            public string GetForConnectionString_Decoded() {
                // Both keys are always present: UserId "root" with an empty password gives
                // "uid=root;pwd=;".
                return $"uid={UserId};pwd={Password};";
            }

            public string GetForConnectionString_Encoded() {
                return $"uid={UserId.Encode()};pwd={Password.Encode()};";
            }

            /// <summary>
            /// Matches the lowercase "uid=" and "pwd=" keys case-sensitively at the start of each
            /// part, the same spelling the fragment builders write.
            /// </summary>
            public void SetVarsByConnectionString(string connectionString) {
                string[] parts = connectionString.Split(";");
                foreach (string part in parts) {
                    if (part.StartsWith("uid=")) UserId = part.Replace("uid=", "");
                    else if (part.StartsWith("pwd=")) Password = part.Replace("pwd=", "");
                }
            }

            public bool UpdateConfig_ByVars() {
                bool isOk = true;
                // Writes UserId and then Password, both encoded, skipping the second write when
                // the first fails.
                isOk = isOk && DataConnectionImplementation.UpdateAppSettings(configuration, "UserId", UserId.ToString("").Encode(), prefix);
                isOk = isOk && DataConnectionImplementation.UpdateAppSettings(configuration, "Password", Password.ToString("").Encode(), prefix);
                return isOk;
            }

            public void SetVars_ByConfig() {
                Password = DataConnectionImplementation.GetConfigValue(configuration, "Password", prefix).ToString("").Decode();
                UserId = DataConnectionImplementation.GetConfigValue(configuration, "UserId", prefix).ToString("").Decode();
            }

            /// <summary>
            /// The same concrete class, UserId, Password and prefix must all match.
            /// </summary>
            public bool IsEqual(object obj) {
                if (!(obj is MySql)) return false;
                else {
                    MySql otherComp = (MySql)obj;
                    return (this.UserId == otherComp.UserId) &&
                        (this.Password == otherComp.Password) &&
                        (this.prefix == otherComp.prefix);

                }
            }
            public override string ToString() {
                return DataConnectionToken.GetPropertiesAsString(this);
            }
            public bool Equals(ICredentialToken? other) {
                if (other == null) return false;
                return this.IsEqual(other);
            }

            public override bool Equals(object? obj) {
                return this.IsEqual(obj);
            }
            public override int GetHashCode() {
                unchecked {
                    return UserId.GetHashCode() + Password.GetHashCode() + prefix.GetHashCode();
                }
            }

            public new bool Equals(object? x, object? y) {
                return x.Equals(y);
            }

            public int GetHashCode(object obj) {
                if (obj is ICredentialToken) return ((ICredentialToken)obj).GetHashCode();
                else return obj != null ? obj.GetHashCode() : 0;
            }

            public bool Equals(ICredentialToken? x, ICredentialToken? y) {
                return x.Equals(y);
            }

            public int GetHashCode([DisallowNull] ICredentialToken obj) {
                return obj.GetHashCode();
            }
        }

        /// <summary>
        /// Credentials for the web API, joined into a slash-separated path instead of a key/value
        /// connection string.
        /// </summary>
        public class WebAPI : ICredentialToken, IEquatable<ICredentialToken>, IEqualityComparer, IEqualityComparer<ICredentialToken>
        {
            private IConfiguration configuration;
            private int loginUserId = 0;
            private string prefix = "";
            /// <summary>
            /// All string state starts empty and loginUserId at 0, so the fragment builders work on
            /// a new token before any values are set.
            /// </summary>
            private string rhoPass = "", rhoUsername = "", guid = "", version = "", rhoSource = "";

            public WebAPI(IConfiguration _configuration, String _prefix) {
                this.prefix = _prefix;
                this.configuration = _configuration;
            }

            public string ApiRhoPassword { get { return rhoPass; } set { rhoPass = value; } }
            public string ApiRhoUsername { get { return rhoUsername; } set { rhoUsername = value; } }
            public string ApiGUID { get { return guid; } set { guid = value; } }
            public string ApiVersion { get { return version; } set { version = value; } }
            public int ApiLoginUserId { get { return loginUserId; } set { loginUserId = value; } }
            public string ApiRhoSource { get { return rhoSource; } set { rhoSource = value; } }
            public bool ApiCalculateSourceUID { get; set; }

            public string GetForConnectionString_Decoded() {
                string content = "";
                // The version is turned into a number with ToInt(0) and prefixed with "v". With
                // version "2", GUID "g", user "u", password "p", login id 5 and an empty source,
                // the result is "v2/g/u/p/5/".
                content += "v" + (ApiVersion.ToInt(0).ToString() ?? "1") + "/";
                content += ApiGUID + "/";
                content += ApiRhoUsername + "/";
                content += ApiRhoPassword + "/";
                content += ApiLoginUserId.ToString() + "/";
                content += ApiRhoSource;
                return content;
            }

            /// <summary>
            /// Only the user name and password are encoded. Version, GUID, login id and source are
            /// placed as in the decoded form, so the segment positions stay the same.
            /// </summary>
            public string GetForConnectionString_Encoded() {
                string content = "";
                content += "v" + (ApiVersion.ToInt(0).ToString() ?? "1") + "/";
                content += ApiGUID + "/";
                content += ApiRhoUsername.Encode() + "/";
                content += ApiRhoPassword.Encode() + "/";
                content += ApiLoginUserId.ToString() + "/";
                content += ApiRhoSource;
                return content;
            }

            public void SetVarsByConnectionString(string connectionString) {
                //No Implementation
            }

            /// <summary>
            /// Stores the user name and password encoded, and the GUID and version as plain text.
            /// Login id, source and the calculate flag are not written here, and the first failing
            /// write stops the rest.
            /// </summary>
            public bool UpdateConfig_ByVars() {
                bool isOk = true;
                isOk = isOk && DataConnectionImplementation.UpdateAppSettings(configuration, "ApiRhoUsername", ApiRhoUsername.ToString("").Encode(), prefix);
                isOk = isOk && DataConnectionImplementation.UpdateAppSettings(configuration, "ApiRhoPassword", ApiRhoPassword.ToString("").Encode(), prefix);
                isOk = isOk && DataConnectionImplementation.UpdateAppSettings(configuration, "ApiGUID", ApiGUID.ToString(""), prefix);
                isOk = isOk && DataConnectionImplementation.UpdateAppSettings(configuration, "ApiVersion", ApiVersion.ToString(""), prefix);
                return isOk;
            }

            /// <summary>
            /// Mirrors UpdateConfig_ByVars: encoded values are decoded, and plain ones are taken as
            /// read.
            /// </summary>
            public void SetVars_ByConfig() {
                ApiRhoPassword = DataConnectionImplementation.GetConfigValue(configuration, "ApiRhoPassword", prefix).ToString("").Decode();
                ApiRhoUsername = DataConnectionImplementation.GetConfigValue(configuration, "ApiRhoUsername", prefix).ToString("").Decode();
                ApiGUID = DataConnectionImplementation.GetConfigValue(configuration, "ApiGUID", prefix).ToString("");
                ApiVersion = DataConnectionImplementation.GetConfigValue(configuration, "ApiVersion", prefix).ToString("");
                // The flag is true only when the ApiCalculateSourceUID setting converts to 1. In
                // that case the source is generated by LicenseHandler.GenerateUID from the product
                // name in the executing assembly's file version info; otherwise ApiRhoSource keeps
                // its current value.
                ApiCalculateSourceUID = DataConnectionImplementation.GetConfigValue(configuration, "ApiCalculateSourceUID", prefix).ToInt(0) == 1;
                if (ApiCalculateSourceUID)
                    ApiRhoSource = LicenseCheckHelper.LicenseHandler.GenerateUID(System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly()?.Location ?? "")?.ProductName ?? "");
            }

            /// <summary>
            /// Compares all eight values including the prefix; rhoSource on the other token is the
            /// backing field of its ApiRhoSource.
            /// </summary>
            public bool IsEqual(object obj) {
                if (!(obj is WebAPI)) return false;
                else {
                    WebAPI otherComp = (WebAPI)obj;
                    return (this.ApiRhoPassword == otherComp.ApiRhoPassword) &&
                        (this.ApiRhoUsername == otherComp.ApiRhoUsername) &&
                        (this.ApiGUID == otherComp.ApiGUID) &&
                        (this.ApiVersion == otherComp.ApiVersion) &&
                        (this.prefix == otherComp.prefix) &&
                        (this.ApiRhoSource == otherComp.rhoSource) &&
                        (this.ApiCalculateSourceUID == otherComp.ApiCalculateSourceUID) &&
                        (this.ApiLoginUserId == otherComp.ApiLoginUserId);

                }
            }
            public override string ToString() {
                return DataConnectionToken.GetPropertiesAsString(this);
            }
            public bool Equals(ICredentialToken? other) {
                if (other == null) return false;
                return this.IsEqual(other);
            }

            public override bool Equals(object? obj) {
                return this.IsEqual(obj);
            }
            /// <summary>
            /// Hashes a subset of the fields IsEqual compares, which keeps equal tokens hashing
            /// alike. The login id is added as a plain integer, and unchecked lets the sum wrap.
            /// </summary>
            public override int GetHashCode() {
                unchecked {
                    return ApiRhoUsername.GetHashCode() + ApiRhoPassword.GetHashCode() + ApiGUID.GetHashCode() + prefix.GetHashCode() + ApiLoginUserId;
                }
            }

            public new bool Equals(object? x, object? y) {
                return x.Equals(y);
            }

            public int GetHashCode(object obj) {
                if (obj is ICredentialToken) return ((ICredentialToken)obj).GetHashCode();
                else return obj != null ? obj.GetHashCode() : 0;
            }

            public bool Equals(ICredentialToken? x, ICredentialToken? y) {
                return x.Equals(y);
            }

            public int GetHashCode([DisallowNull] ICredentialToken obj) {
                return obj.GetHashCode();
            }
        }

    }

}
