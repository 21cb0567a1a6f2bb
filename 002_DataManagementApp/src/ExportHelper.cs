using System;
using System.Data;
using System.Linq;
using ZalraVia.Conversions;

namespace DataManagementApp {
    internal static class ExportHelper {
        internal static string GetDelimiterStr(ZalraVia.ImportExport.ImportSettingsDelimiterEnum delimiter) {
            return delimiter switch {
                ZalraVia.ImportExport.ImportSettingsDelimiterEnum.Semicolon => ";",
                ZalraVia.ImportExport.ImportSettingsDelimiterEnum.Tab => "\t",
                ZalraVia.ImportExport.ImportSettingsDelimiterEnum.Comma => ",",
                ZalraVia.ImportExport.ImportSettingsDelimiterEnum.Space => " ",
                _ => "",
            };
        }

        internal static string GetColumnListByDataReader(IDataReader dr, string delimiterStr) {
            return string.Join(delimiterStr, dr.GetColumnNames().Select(n => GetField(n, delimiterStr)));
        }

        internal static string GetLineByDataReader(IDataReader dr, string delimiterStr, string nullValue = "") {
            object[] objArr = new object[dr.FieldCount];
            dr.GetValues(objArr);
            // Only DBNull is swapped for nullValue.
            objArr = [.. objArr.Select(v => (v != DBNull.Value) ? GetField(v.ToString(), delimiterStr) : nullValue)];
            return string.Join(delimiterStr, objArr);
        }

        /// <summary>
        /// A value holding the delimiter, a quote or a line break is put in quotes, its quotes
        /// doubled, so that it stays one field on one line; any other value is written as it is.
        /// </summary>
        internal static string GetField(string value, string delimiterStr) {
            return (delimiterStr.Length > 0 && value.Contains(delimiterStr)) || value.IndexOfAny(['"', '\r', '\n']) >= 0
                ? "\"" + value.Replace("\"", "\"\"") + "\""
                : value;
        }

        internal static string GetCountQueryByQuery(string sql) {
            // Lowercases and flattens line breaks and tabs so a FROM keyword at a line start still
            // matches " from "; the returned tail keeps its original case.
            var flatSql = sql.Replace("\t", " ").Replace("\r\n", " ").Replace("\n", " ").Replace("\r", " ");
            var rawSql = flatSql.ToLower();
            // Takes the first " from ", so a subquery in the select list makes the count wrong; no
            // match gives null.
            var posFrom = rawSql.IndexOf(" from ");
            if (posFrom < 0) {
                return null;
            }
            return "SELECT COUNT(*) " + flatSql[posFrom..];
        }
    }
}
