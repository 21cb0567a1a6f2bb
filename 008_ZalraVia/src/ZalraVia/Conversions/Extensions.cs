using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using ZalraVia.EnumAndResourceHelper;
using System.Resources;
using System.Reflection;
using System.IO;
using System.Globalization;

namespace ZalraVia.Conversions
{
    /// <summary>
    /// Null and DBNull map to the caller's default in every converter here, and conversion errors
    /// are caught instead of thrown.
    /// </summary>
    public static class Extensions
    {
        #region Events

        /// <summary>
        /// To string from resource manager
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="resource">resource to get string</param>
        /// <param name="textAsKeyIfNull">true with return value as key if not found resource value else will return empty</param>
        /// <returns>result</returns>
        public static String ToString(this string key, ResourceManager resource, bool textAsKeyIfNull = true)
        {
            // With no resource manager, the key itself stands in as display text unless
            // textAsKeyIfNull is false.
            if (resource == null) { if (!textAsKeyIfNull) return ""; return key; }

            string str = resource.GetString(key);
            // When textAsKeyIfNull is false, a missing key returns null and an empty value returns
            // "", not always "".
            if (str == null || str == "") { if (!textAsKeyIfNull) return str; return key; }

            return str;
        }
        #endregion

        #region DataObject Conversions
        public static System.TimeSpan ToTimeSpan(this object dataObject, System.TimeSpan defaultValueIfNullOrError)
        {
            System.TimeSpan result = defaultValueIfNullOrError;
            if (dataObject == System.DBNull.Value) return result;
            if (dataObject == null) return result;

            try
            {
                 // Parsing uses the current culture; text such as "1.02:03:04" gives 1 day, 2
                 // hours, 3 minutes and 4 seconds.
                 result = System.TimeSpan.Parse(dataObject.ToString());               
            }
            catch (Exception ex)
            {
                result = defaultValueIfNullOrError;
            }

            return result;
        }
        /// <summary>
        /// To Long
        /// </summary>
        /// <param name="dataObject">data</param>
        /// <param name="defaultValueIfNullOrError">default value</param>
        /// <returns>returtn</returns>
        public static long ToLong(this object dataObject, long defaultValueIfNullOrError = 0)
        {
            long result = defaultValueIfNullOrError;
            if (dataObject == System.DBNull.Value) result = defaultValueIfNullOrError;
            else if (dataObject == null) result = defaultValueIfNullOrError;
            else
            {
                try
                {
                    // Convert accepts numeric strings and boxed numbers; a value outside the Int64
                    // range throws and falls back to the default.
                    result = Convert.ToInt64(dataObject);
                }
                catch (Exception ex)
                {
                    result = defaultValueIfNullOrError;
                }
            }
            return result;
        }
        /// <summary>
        /// To string.
        /// <para>If a valid DateTime or DateOnly object supplied returns string parsed with cultural info formatted in defaultValueIfNullOrError.</para>
        /// <para>Check docs for DateTime and DateOnly formatting!</para>
        /// </summary>
        /// <param name="dataObject">data</param>
        /// <param name="defaultValueIfNullOrError">default on error. Date formating only works when this fileds has value!</param>
        /// <param name="defaultValueIfEmptyString">default on empty</param>
        /// <returns>returtn</returns>
        public static string ToString(this object dataObject, string defaultValueIfNullOrError, string defaultValueIfEmptyString = "")
        {
            string result = defaultValueIfNullOrError;
            // Date formatting only applies when the default is non-empty, because that same
            // argument doubles as the format string.
            if (dataObject is DateTime
#if NET6_0_OR_GREATER
                || dataObject is DateOnly
#endif
                )
                if (!string.IsNullOrEmpty(defaultValueIfNullOrError))
                {
                    // An invalid format throws, is swallowed, and falls through to the plain
                    // ToString path below.
                    try { if (dataObject is DateTime) { DateTime dt = (DateTime)dataObject; return dt.ToString(defaultValueIfNullOrError); } } catch { }
#if NET6_0_OR_GREATER
                    try { if (dataObject is DateOnly) { DateOnly dt = (DateOnly)dataObject; return dt.ToString(defaultValueIfNullOrError); } } catch { }
#endif
                }

            if (dataObject == DBNull.Value) result = defaultValueIfNullOrError;
            else if (dataObject == null) result = defaultValueIfNullOrError;
            else
            {
                try
                {
                    result = dataObject.ToString();
                    // An object whose text is empty maps to defaultValueIfEmptyString, which is
                    // kept separate from the null default.
                    if (result.Equals(System.String.Empty)) result = defaultValueIfEmptyString;
                }
                catch (Exception ex) { result = defaultValueIfNullOrError; }
            }
            return result;
        }
        /// <summary>
        /// To string, "" for null or DBNull
        /// </summary>
        /// <param name="dataObject">data</param>
        /// <returns>returtn</returns>
        public static string ToString(this object dataObject)
        {
            return ToString(dataObject, "");
        }
        /// <summary>
        /// To Int
        /// </summary>
        /// <param name="dataObject">data</param>
        /// <param name="defaultValueIfNullOrError">default value</param>
        /// <returns>returtn</returns>
        public static int ToInt(this object dataObject, int defaultValueIfNullOrError = 0)
        {
            int result = defaultValueIfNullOrError;

            // An empty-text check runs before conversion, so "" gives the default without raising
            // an exception.
            if (dataObject == System.DBNull.Value) result = defaultValueIfNullOrError;
            else if (dataObject == null) result = defaultValueIfNullOrError;
            else if (dataObject.ToString() == "") result = defaultValueIfNullOrError;
            else
            {
                // Packs the colour as ARGB; alpha 255 sets the sign bit, so opaque white
                // 0xFFFFFFFF returns -1.
                if (dataObject is SkiaSharp.SKColor) { SkiaSharp.SKColor color = (SkiaSharp.SKColor)dataObject; return color.Alpha << 24 | color.Red << 16 | color.Green << 8 | color.Blue; }

                try
                {
                    result = Convert.ToInt32(dataObject);
                }
                catch { result = defaultValueIfNullOrError; }
            }
            return result;
        }
        /// <summary>
        /// To Int64
        /// </summary>
        /// <param name="dataObject">data</param>
        /// <param name="defaultValueIfNullOrError">default value</param>
        /// <returns>returtn</returns>
        public static Int64 ToInt64(this object dataObject, Int64 defaultValueIfNullOrError = 0)
        {
            Int64 result = defaultValueIfNullOrError;

            if (dataObject == System.DBNull.Value) result = defaultValueIfNullOrError;
            else if (dataObject == null) result = defaultValueIfNullOrError;
            else
            {
                // The same shift is computed in int and then widened, so an opaque colour becomes
                // negative here too.
                if (dataObject is SkiaSharp.SKColor) { SkiaSharp.SKColor color = (SkiaSharp.SKColor)dataObject; return color.Alpha << 24 | color.Red << 16 | color.Green << 8 | color.Blue; }

                try
                {
                    result = Convert.ToInt64(dataObject);
                }
                catch { result = defaultValueIfNullOrError; }
            }
            return result;
        }
        /// <summary>
        /// To decimal
        /// </summary>
        /// <param name="dataObject">data</param>
        /// <param name="defaultValueIfNullOrError">default value</param>
        /// <returns>returtn</returns>
        public static decimal ToDecimal(this object dataObject, decimal defaultValueIfNullOrError = 0)
        {
            decimal result = defaultValueIfNullOrError;

            if (dataObject == System.DBNull.Value) result = defaultValueIfNullOrError;
            else if (dataObject == null) result = defaultValueIfNullOrError;
            else
                try
                {
                    // A string is parsed with the current culture, so "1,5" and "1.5" can give
                    // different results from one machine to another.
                    result = Convert.ToDecimal(dataObject);
                }
                catch (Exception ex) { result = defaultValueIfNullOrError; }
            return result;
        }
        /// <summary>
        /// To float
        /// </summary>
        /// <param name="dataObject">data</param>
        /// <param name="defaultValueIfNullOrError">default value</param>
        /// <returns>returtn</returns>
        public static float ToFloat(this object dataObject, float defaultValueIfNullOrError = 0)
        {
            float result = defaultValueIfNullOrError;

            if (dataObject == System.DBNull.Value) result = defaultValueIfNullOrError;
            else if (dataObject == null) result = defaultValueIfNullOrError;
            else
                try
                {
                    // Parsing the text form means a boxed double beyond float range becomes
                    // infinity instead of falling to the default.
                    result = float.Parse(dataObject.ToString());
                }
                catch (Exception ex) { result = defaultValueIfNullOrError; }
            return result;
        }
        /// <summary>
        /// To DateTime
        /// </summary>
        /// <param name="dataObject">data</param>
        /// <param name="defaultValueIfNullOrError">default value</param>
        /// <returns>returtn</returns>
        public static DateTime ToDateTime(this object dataObject, DateTime defaultValueIfNullOrError)
        {
            DateTime result = defaultValueIfNullOrError;
            if (dataObject == DBNull.Value) result = defaultValueIfNullOrError;
            else if (dataObject == null) result = defaultValueIfNullOrError;
            else
            {
                // A DateOnly is converted directly because Convert.ToDateTime cannot handle it;
                // the time becomes midnight.
#if NET6_0_OR_GREATER
                if (dataObject is DateOnly) { DateOnly dt = (DateOnly)dataObject; return new DateTime(dt.Year, dt.Month, dt.Day); }
#endif

                try { result = Convert.ToDateTime(dataObject); }
                catch (Exception ex) 
                {
                    result = defaultValueIfNullOrError; 
                }
            }
            return result;
        }

#if NET6_0_OR_GREATER
        public static DateOnly ToDateOnly(this object dataObject, DateOnly defaultValueIfNullOrError)
        {
            if (dataObject is DateOnly) return (DateOnly)dataObject;

            // The DateOnly default is widened to midnight so the DateTime converter can use it,
            // and only the date is kept afterwards.
            return DateOnly.FromDateTime(ToDateTime(dataObject, new DateTime(defaultValueIfNullOrError.Year, defaultValueIfNullOrError.Month, defaultValueIfNullOrError.Day)));
        }
        public static DateOnly ToDateOnly(this object dataObject)
        {
            // DateTime.Now is local time, so the fallback date depends on the machine's time zone.
            return ToDateOnly(dataObject, DateTime.Now);
        }
        public static DateOnly ToDateOnly(this object dataObject, DateTime defaultValueIfNullOrError)
        {
            if (dataObject is DateOnly) return (DateOnly)dataObject;

            return DateOnly.FromDateTime(ToDateTime(dataObject, defaultValueIfNullOrError));
        }
#endif
        public static DateTime? ExtractDateFromCustomFormat(this string input, string dateFormat)
        {
            // Ensure the input length matches the date format length
            if (input.Length != dateFormat.Length)
            {
                return null;
            }

            // Initialize variables to store the extracted parts
            string dayString = "";
            string monthString = "";
            string yearString = "";

            // Extract the parts based on the date format
            for (int i = 0; i < input.Length; i++)
            {
                // The format uses lowercase 'm' for month, and non-digit characters under a format
                // letter are dropped without any error.
                if (dateFormat[i] == 'd' && char.IsDigit(input[i])) dayString += input[i];
                if (dateFormat[i] == 'm' && char.IsDigit(input[i])) monthString += input[i];
                if (dateFormat[i] == 'y' && char.IsDigit(input[i])) yearString += input[i];
            }

            // Attempt to parse the extracted parts into a DateTime
            if (int.TryParse(dayString, out int day) &&
                int.TryParse(monthString, out int month) &&
                (int.TryParse(string.IsNullOrEmpty(yearString) ? DateTime.UtcNow.Year.ToString() : yearString, out int year)))
            {
                try
                {
                    // Impossible dates such as day 31 in month 2 throw here and produce null.
                    if (yearString.Length == 2) year = CultureInfo.CurrentCulture.Calendar.ToFourDigitYear(year);
                    return new DateTime(year, month, day);
                }
                catch (ArgumentOutOfRangeException)
                {
                    return null;
                }
            }

            // Return null if parsing fails
            return null;
        }
        /// <summary>
        /// To boolean
        /// </summary>
        /// <param name="dataObject">data</param>
        /// <param name="defaultValue">default value</param>
        /// <returns>returtn</returns>
        public static bool ToBooleanFromDatabase(this object dataObject, bool defaultValue = false)
        {
            try
            {
                if (dataObject == System.DBNull.Value || dataObject == null || string.IsNullOrEmpty((dataObject.ToString()))) return defaultValue;
                // Only a value equal to 1 is true; 2, -1 and also "true" (which throws) give false
                // or the default.
                return Convert.ToInt32(dataObject) == 1;
            }
            catch (Exception ex)
            {
                return defaultValue;
            }
        }
        /// <summary>
        /// To boolean
        /// </summary>
        /// <param name="dataObject">data</param>
        /// <returns>returtn</returns>
        public static bool ToBoolean(this object dataObject)
        {
            try
            {
                if (dataObject == System.DBNull.Value || dataObject == null || string.IsNullOrEmpty((dataObject.ToString()))) return false;
                // Convert.ToBoolean accepts "True"/"False" in any case and non-zero numbers, while
                // other text throws and gives false.
                return Convert.ToBoolean(dataObject);
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// To Yes / No from bool
        /// </summary>
        /// <param name="dataObject">data</param>        
        /// <returns>returtn</returns>
        public static string ToYesNo(this bool dataObject)
        {
            if (dataObject == false) return "No";
            else return "Yes";
        }
        /// <summary>
        /// To Yes / No from bool null
        /// </summary>
        /// <param name="dataObject">data</param>        
        /// <returns>returtn</returns>
        public static string ToYesNo(this bool? dataObject)
        {
            if (dataObject != null) return ToYesNo((bool)dataObject);
            else return "";
        }
        /// <summary>
        /// To null boolean
        /// </summary>
        /// <param name="dataObject">data</param>        
        /// <returns>returtn</returns>
        public static bool? ToNullBoolean(this object dataObject)
        {
            bool? result;
            // DBNull is not handled before this step; Convert throws on it and the result becomes
            // null.
            if (dataObject == null) { result = null; return result; }
            try
            {
                result = Convert.ToBoolean(dataObject);
            }
            catch (Exception ex)
            {
                result = null;
            }
            return result;
        }
        /// <summary>
        /// To Int for db storage from boolean
        /// </summary>
        /// <param name="dataObject">data</param>     
        /// <returns>returtn</returns>
        public static int ToIntFromBoolForDb(this object dataObject)
        {
            try
            {
                // Anything that is not a boxed bool fails the cast and maps to 0.
                if ((bool)dataObject) return 1;
                else return 0;
            }
            catch (Exception ex)
            {
                return 0;
            }
        }
        /// <summary>
        /// Because database can not storage DateTime.MinValue (value is null) or DateTime.MaxValue (value is physically max date and time from chip)
        /// We must null this field on DB and we will return DBNull.Value to insert DataBasenull object.
        /// </summary>
        /// <param name="obj">object to check</param>     
        /// <returns>db null value or DateTime object</returns>
        public static object ToDateTimeForDb(this DateTime obj)
        {
            // Both extremes are stored as a database NULL, so neither can be read back as the same
            // value.
            if (obj == DateTime.MinValue || obj == DateTime.MaxValue) return System.DBNull.Value;
            return obj;
        }
        /// <summary>
        /// Return DBNull if string is null
        /// </summary>
        /// <param name="obj">object to check</param>     
        /// <returns>db null value or DateTime object</returns>
        public static object ValueOrDBNull(this string obj)
        {
            if (obj == null) return DBNull.Value;
            return obj;
        }
        /// <summary>
        /// To Query string
        /// </summary>
        /// <param name="dataObject">Data object</param>
        /// <param name="variableName">variable name</param>
        public static String ToQueryString(this object dataObject, string variableName)
        {
            // Text values are percent-encoded so spaces and reserved characters are escaped.
            if (dataObject is string) return variableName + "=" + Uri.EscapeDataString(dataObject.ToString());
            else if (dataObject is int || dataObject is decimal || dataObject is double || dataObject is float) return variableName + "=" + dataObject.ToString();
            else if (dataObject is DateTime) return variableName + "=" + (dataObject).ToString("yyyy-MM-dd", "");
            else return variableName + "=" + Uri.EscapeDataString(dataObject.ToString("", ""));
        }
        #endregion

        #region Data Reader extension methods
        /// <summary>
        /// To check if column exists
        /// </summary>
        /// <param name="dr">data</param>        
        /// <param name="columnName">variable name</param>        
        public static bool HasColumn(this IDataReader dr, string columnName)
        {
            for (int i = 0; i < dr.FieldCount; i++)
            {
                // The match ignores case under invariant rules, so "ID" finds a column named "Id".
                if (dr.GetName(i).Equals(columnName, StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Get column names
        /// </summary>
        /// <param name="this">data</param>        
        public static IEnumerable<String> GetColumnNames(this IDataRecord @this) => Enumerable.Range(0, @this.FieldCount).Select(@this.GetName).ToList();
        #endregion
        #region UI Conversions
        /// <summary>
        /// Convert data object to required class, if it canot do it will return null
        /// </summary>
        /// <typeparam name="T">Type of object, eg. Control, string</typeparam>
        /// <param name="dataObject">Object</param>
        public static T ConvertToType<T>(this object dataObject) where T : class
        {
            if (dataObject == null) { return null; }
            // The 'as' operator never throws; a failed cast returns null.
            try { return dataObject as T; }
            catch { return null; }
        }
        /// <summary>
        /// Simply returns the same object cast to object... for convinience when using ?? operator
        /// </summary>
        /// <typeparam name="T">Type of object, eg. Control, string</typeparam>
        /// <param name="dataObject">Object</param>
        public static object ToObject<T>(this T dataObject)
        {
            if (dataObject != null)
            {
                return dataObject;
            }

            // Only reached for null, so this boxes a null value.
            return (object)default(T);
        }
        #endregion

        #region Linq Extensions
        public static bool HaveAny<T>(this IEnumerable<T> data)
        {
            return data != null && data.Any();
        }
        public static bool HaveAny<T>(this List<T> data)
        {
            return data != null && data.Any();
        }
        public static T MyGetFirst<T>(this IEnumerable<object>? dataObject) where T : class
        {
            if (dataObject == null) { return null; }
            try { return dataObject.FirstOrDefault() as T; }
            catch { return null; }
        }
        public static BindingList<T> ToBindingList<T>(this IEnumerable<T>? data)
        {
            // A null source returns null instead of an empty list.
            BindingList<T> result = null;
            if (data != null)
            {
                result = new BindingList<T>();
                foreach (T item in data) { result.Add(item); }
            }
            return result;
        }
        #endregion

        #region Colors

        public static SkiaSharp.SKColor ToColor(this int colorInt, SkiaSharp.SKColor defaultValueIfNullOrError)
        {
            var result = defaultValueIfNullOrError;
            try
            {
                // Masking each shifted byte extracts ARGB; -1 gives A=R=G=B=255.
                byte A = (byte)((colorInt >> 24) & 0xFF); // Alpha
                byte R = (byte)((colorInt >> 16) & 0xFF); // Red
                byte G = (byte)((colorInt >> 8) & 0xFF);  // Green
                byte B = (byte)(colorInt & 0xFF);         // Blue

                return new SkiaSharp.SKColor(R, G, B, A);
            }
            catch
            {
            }

            return result;
        }
        public static SkiaSharp.SKColor ToColor(this uint colorInt, SkiaSharp.SKColor defaultValueIfNullOrError)
        {
            var result = defaultValueIfNullOrError;
            try
            {
                byte A = (byte)((colorInt >> 24) & 0xFF); // Alpha
                byte R = (byte)((colorInt >> 16) & 0xFF); // Red
                byte G = (byte)((colorInt >> 8) & 0xFF);  // Green
                byte B = (byte)(colorInt & 0xFF);         // Blue

                return new SkiaSharp.SKColor(R, G, B, A);
            }
            catch
            {
            }

            return result;
        }
        public static string ToHexColorStr(this int colorInt, string defaultColor = "#00FFFFFF")
        {
            try
            {
                // Zero, which is transparent black, is shown as the default string instead of
                // "#00000000".
                if (colorInt == 0) return defaultColor;
                SkiaSharp.SKColor myColor = colorInt.ToColor(SkiaSharp.SKColor.Empty);
                // Only the blue pair is lowercased, so 0xFF1A2B3C gives "#FF1A2B3c".
                return "#" + myColor.Alpha.ToString("X2") + myColor.Red.ToString("X2") + myColor.Green.ToString("X2") + myColor.Blue.ToString("X2").ToLower();
            }
            catch
            {
                return defaultColor;
            }
        }
        public static string ToHexColorStr(this uint colorInt, string defaultColor = "#00FFFFFF")
        {
            try
            {
                if (colorInt == 0) return defaultColor;
                SkiaSharp.SKColor myColor = colorInt.ToColor(SkiaSharp.SKColor.Empty);
                return "#" + myColor.Alpha.ToString("X2") + myColor.Red.ToString("X2") + myColor.Green.ToString("X2") + myColor.Blue.ToString("X2").ToLower();
            }
            catch
            {
                return defaultColor;
            }
        }
        public static string ToHexColorStr(this SkiaSharp.SKColor color, string defaultColor = "#00FFFFFF")
        {
            try
            {
                return "#" + color.Alpha.ToString("X2") + color.Red.ToString("X2") + color.Green.ToString("X2") + color.Blue.ToString("X2").ToLower();
            }
            catch
            {
                return defaultColor;
            }
        }

        #endregion

        #region Assemblies

        public static string GetAssemblyDirectoryName(this Assembly ass)
        {
            // A null assembly falls back to the entry assembly, which can itself be null in some
            // hosts.
            if (ass == null) ass = Assembly.GetEntryAssembly();
            return new FileInfo(ass.Location).Directory.FullName;
        }
        public static string GetAssemblyFilePath(this Assembly ass, AssemblyExtensionEnum outputExtension = AssemblyExtensionEnum.Exe)
        {
            if (ass == null) ass = Assembly.GetEntryAssembly();
            // Only the file extension is swapped, and the path keeps its original casing.
            string path = new FileInfo(ass.Location).FullName;
            string fromExt = outputExtension == AssemblyExtensionEnum.Exe ? ".dll" : ".exe";
            return string.Equals(Path.GetExtension(path), fromExt, StringComparison.OrdinalIgnoreCase) ? Path.ChangeExtension(path, outputExtension == AssemblyExtensionEnum.Exe ? ".exe" : ".dll") : path;
        }
        public static string GetAssemblyProductName(this Assembly ass)
        {
            object[] asCustomAttributes = ass.GetCustomAttributes(
                typeof(AssemblyProductAttribute), false);
            string result = "";
            if (asCustomAttributes != null && asCustomAttributes.Length > 0)
            {
                result = ((AssemblyProductAttribute)asCustomAttributes[0]).Product;
            }

            // A null product name is normalised to an empty string.
            if (string.IsNullOrEmpty(result)) result = string.Empty;

            return result;
        }
        #endregion
    }
}
