/*
 * Holds the column and date format models. DateFormatParameters turns a chosen date order,
 * separator, year width, time detail and AM/PM flag into a %-style pattern string, or into a
 * numeric code found through a lookup table of pattern texts. TableColumnInfo is filled from a
 * data reader or data row with fixed column names, and it maps the DataType text onto
 * DataTypeEnum. StatisticResults pairs a column with titled values and flattens a list of them
 * into a DataTable. FrequencyDistributionItem draws its percentage as a row of asterisks.
 */
using DataManagementApp.Properties;
using ZalraVia.Conversions;
using ZalraVia.EnumAndResourceHelper;
using ZalraVia.StringManipulation;
using System.Data;

namespace DataManagementApp.Entities
{
    /// <summary>
    /// Settings for one date and time layout. The two Get methods read these settings to build
    /// their strings and never change them.
    /// </summary>
    public class DateFormatParameters
    {
        #region Public Properties

        public DateFormatEnum DateFormat { get; set; }
        public DateFormat_SeperatorEnum DateformatSeperator { get; set; }
        public DateFormat_YearEnum YearFormat { get; set; }
        public TimeFormatEnum TimeFormat { get; set; }
        public DateFormat_HourEnum HourFormat { get; set; }

        public bool With_AM_PM { get; set; }

        #endregion Public Properties

        #region Public Constructors

        /// <summary>
        /// The defaults turn the date part off but keep hour and minute on, so a default instance
        /// still yields a time pattern. GetDateFormatString_MySql returns " %h:%i", and
        /// GetDateFormatString_SqlServer falls back to "101".
        /// </summary>
        public DateFormatParameters()
        {
            DateFormat = DateFormatEnum.None;
            DateformatSeperator = DateFormat_SeperatorEnum.None;
            YearFormat = DateFormat_YearEnum.FourDigits;
            HourFormat = DateFormat_HourEnum.TwelveBase;
            TimeFormat = TimeFormatEnum.hour_minute;
            With_AM_PM = false;
        }

        public DateFormatParameters(DateFormatEnum dateFormat, DateFormat_SeperatorEnum dateformatSeperator,
            DateFormat_YearEnum yearFormat, TimeFormatEnum timeFormat, DateFormat_HourEnum hourFormat, bool with_AM_PM)
        {
            DateFormat = dateFormat;
            DateformatSeperator = dateformatSeperator;
            YearFormat = yearFormat;
            HourFormat = hourFormat;
            TimeFormat = timeFormat;
            With_AM_PM = with_AM_PM;
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// Builds the pattern in three steps: the date part from DateFormat with the chosen
        /// separator, then the time part, then " %p" when AM/PM is on and a time part exists.
        /// Example: day_month_year, Dash, FourDigits, TwentyFourBase, hour_minute_second and no
        /// AM/PM give "%d-%m-%Y %H:%i:%s".
        /// </summary>
        public string GetDateFormatString_MySql()
        {
            string dtFormat = null;

            string seperator = GetDateSeperator(DateformatSeperator);

            // YEAR
            string year = YearFormat == DateFormat_YearEnum.TwoDigits ? "y" : "Y";

            //HOUR
            string hour = HourFormat == DateFormat_HourEnum.TwelveBase ? "h" : "H";

            // DateFormat None matches no case and leaves dtFormat null. The string concatenation
            // below treats that null as empty, so a time part can still be appended on its own.
            switch (DateFormat)
            {
                case DateFormatEnum.year_month_day:
                    dtFormat = $"%{year}{seperator}%m{seperator}%d";
                    break;

                case DateFormatEnum.month_day_year:
                    dtFormat = $"%m{seperator}%d{seperator}%{year}";
                    break;

                case DateFormatEnum.day_month_year:
                    dtFormat = $"%d{seperator}%m{seperator}%{year}";
                    break;
            }

            // Milliseconds use the same colon layout as the SQL Server pattern.
            switch (TimeFormat)
            {
                case TimeFormatEnum.hour_minute:
                    dtFormat = dtFormat + " %" + hour + ":%i";
                    break;

                case TimeFormatEnum.hour_minute_second:
                    dtFormat = dtFormat + " %" + hour + ":%i:%s";
                    break;

                case TimeFormatEnum.hour_minute_second_milisecond:
                    dtFormat = dtFormat + " %" + hour + ":%i:%s:%f";
                    break;
            }

            if (With_AM_PM && TimeFormat != TimeFormatEnum.none)
            {
                dtFormat += " %p";
            }

            // The fallback applies only when both the date and the time part are none, since any
            // time part makes dtFormat non-null.
            return dtFormat ?? "%m/%d/%Y";
        }

        /// <summary>
        /// Builds a pattern text the same way as the MySql method, using two-letter tokens and "
        /// AM/PM". It then returns, as a string, the number GetFormatList pairs with that exact
        /// text, or "101" when there is none. Example: day_month_year, Slash, FourDigits and
        /// TimeFormat none give "dd/mm/yyyy", which maps to "103". With the default hour_minute the
        /// text becomes "dd/mm/yyyy hh:mm", which is not listed, so "101" is returned.
        /// </summary>
        public string GetDateFormatString_SqlServer()
        {
            string dtFormat = null;

            string seperator = GetDateSeperator(DateformatSeperator);

            // YEAR
            string year = YearFormat == DateFormat_YearEnum.TwoDigits ? "yy" : "yyyy";

            //HOUR
            string hour = HourFormat == DateFormat_HourEnum.TwelveBase ? "hh" : "hh";

            switch (DateFormat)
            {
                case DateFormatEnum.year_month_day:
                    dtFormat = $"{year}{seperator}mm{seperator}dd";
                    break;

                case DateFormatEnum.month_day_year:
                    dtFormat = $"mm{seperator}dd{seperator}{year}";
                    break;

                case DateFormatEnum.day_month_year:
                    dtFormat = $"dd{seperator}mm{seperator}{year}";
                    break;
            }

            switch (TimeFormat)
            {
                case TimeFormatEnum.hour_minute:
                    dtFormat = dtFormat + " " + hour + ":mm";
                    break;

                case TimeFormatEnum.hour_minute_second:
                    dtFormat = dtFormat + " " + hour + ":mm:ss";
                    break;

                case TimeFormatEnum.hour_minute_second_milisecond:
                    dtFormat = dtFormat + " " + hour + ":mm:ss:nnn";
                    break;
            }

            if (With_AM_PM && TimeFormat != TimeFormatEnum.none)
            {
                dtFormat += " AM/PM";
            }

            // The comparison is exact and case-sensitive, so spacing and separators must match a
            // listed key. Dictionary keys are unique, so at most one entry matches, and Last
            // returns it.
            var match = GetFormatList().Where(t => t.Key == dtFormat);

            if (match != null && match.Any())
            {
                return match.Last().Value.ToString();
            }
            else
            {
                return GetDefaultDateFormatString_SqlServer();
            }
        }

        /// <summary>
        /// Builds a fresh dictionary on every call. Dictionary.Add throws on a repeated key, so any
        /// new pattern added here must differ from every existing one. Entries containing Mon or T
        /// are never produced by GetDateFormatString_SqlServer, so they are never matched.
        /// </summary>
        private Dictionary<string, int> GetFormatList()
        {
            Dictionary<string, int> dbformatDictionary = new Dictionary<string, int>();

            dbformatDictionary.Add("mm/dd/yy", 1);
            dbformatDictionary.Add("yy.mm.dd", 2);
            dbformatDictionary.Add("dd/mm/yy", 3);
            dbformatDictionary.Add("dd.mm.yy", 4);
            dbformatDictionary.Add("dd-mm-yy", 5);
            dbformatDictionary.Add("dd-Mon-yy", 6);
            dbformatDictionary.Add("Mondd,yy", 7);
            dbformatDictionary.Add("mm-dd-yy", 10);
            dbformatDictionary.Add("yy/mm/dd", 11);
            dbformatDictionary.Add("yymmdd", 12);
            dbformatDictionary.Add("yyyy-mm-dd", 126);
            dbformatDictionary.Add("yyyy-dd-mm", 31);
            dbformatDictionary.Add("mm-yyyy-dd", 33);
            dbformatDictionary.Add("dd-yyyy-mm", 35);
            dbformatDictionary.Add("mm/dd/yyyy", 101);
            dbformatDictionary.Add("yyyy.mm.dd", 102);
            dbformatDictionary.Add("dd/mm/yyyy", 103);
            dbformatDictionary.Add("dd.mm.yyyy", 104);
            dbformatDictionary.Add("dd-mm-yyyy", 105);
            dbformatDictionary.Add("dd Mon yyyy", 106);
            dbformatDictionary.Add("Mon dd, yyyy", 107);
            dbformatDictionary.Add("mm-dd-yyyy", 110);
            dbformatDictionary.Add("yyyy/mm/dd", 111);
            dbformatDictionary.Add("yyyymmdd", 112);
            dbformatDictionary.Add("hh:mm:ss", 108);
            dbformatDictionary.Add("hh:mm:ss:nnn", 114);
            dbformatDictionary.Add("dd Mon yyyy hh:mm:ss:nnn AM/PM", 13);
            dbformatDictionary.Add("mm/dd/yy hh:mm:ss AM/PM", 22);
            dbformatDictionary.Add("yyyy-dd-mm hh:mm:ss:nnn", 26);
            dbformatDictionary.Add("mm-dd-yyyy hh:mm:ss:nnn", 27);
            dbformatDictionary.Add("mm-yyyy-dd hh:mm:ss:nnn", 28);
            dbformatDictionary.Add("dd-mm-yyyy hh:mm:ss:nnn", 29);
            dbformatDictionary.Add("dd-yyyy-mm hh:mm:ss:nnn", 30);
            dbformatDictionary.Add("Mon dd yyyy hh:mm AM/PM", 100);
            dbformatDictionary.Add("Mon dd yyyy hh:mm:ss:nnn AM/PM", 109);
            dbformatDictionary.Add("dd Mon yyyy hh:mm:ss:nnn", 113);
            dbformatDictionary.Add("yyyy-mm-dd hh:mm:ss", 120);
            dbformatDictionary.Add("yyyy-mm-dd hh:mm:ss:nnn", 121);
            dbformatDictionary.Add("yyyy-mm-dd T hh:mm:ss:nnn", 127);

            return dbformatDictionary;
        }

        /// <summary>
        /// Import settings take the numeric code from GetDateFormatString_SqlServer, so the result
        /// is a number in text form such as "103", not a pattern.
        /// </summary>
        public string GetDateFormat_ImportSettings()
        {
            return GetDateFormatString_SqlServer();
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Maps the separator choice to its text. None gives an empty string, so year_month_day
        /// with four digits gives "yyyymmdd". Any value without its own case keeps the "/" default.
        /// </summary>
        private static string GetDateSeperator(DateFormat_SeperatorEnum dateformatSeperator)
        {
            string retVal = "/";

            switch (dateformatSeperator)
            {
                case DateFormat_SeperatorEnum.None:
                    retVal = "";
                    break;

                case DateFormat_SeperatorEnum.Slash:
                    retVal = "/";
                    break;

                case DateFormat_SeperatorEnum.Dash:
                    retVal = "-";
                    break;

                case DateFormat_SeperatorEnum.Comma:
                    retVal = ",";
                    break;

                case DateFormat_SeperatorEnum.UnderLine:
                    retVal = "_";
                    break;

                case DateFormat_SeperatorEnum.Space:
                    retVal = " ";
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Returned by GetDateFormatString_SqlServer whenever its built text is not in the table.
        /// </summary>
        internal static string GetDefaultDateFormatString_SqlServer()
        {
            return "101";
        }

        /// <summary>
        /// Same text as the fallback inside GetDateFormatString_MySql, which uses its own literal
        /// instead of calling this method.
        /// </summary>
        internal static string GetDefaultDateFormatString_MySql()
        {
            return "%m/%d/%Y";
        }

        #endregion Private Methods
    }

    public class FrequencyDistributionItem
    {
        public decimal Value { get; set; }
        public int Frequency { get; set; }
        public decimal FreqPercent { get; set; }

        /// <summary>
        /// Repeats "*" according to FreqPercent converted through ToInt with 0 as the fallback. The
        /// bar length therefore follows the percentage, not the raw Frequency.
        /// </summary>
        public string Histogram
        {
            get
            {
                return "*".Repeat(FreqPercent.ToInt(0));
            }
        }
    }

    public class StatisticResults
    {
        #region Properties

        public TableColumnInfo Column { get; set; }

        /// <summary>
        /// Flattens the results into one row each. The first column is a string ColumnName,
        /// followed by one column per distinct item Title, added the first time that title appears.
        /// Rows added before a column exists, and results that lack a title, hold DBNull in that
        /// cell. An empty list gives a table with only ColumnName and no rows.
        /// </summary>
        public static DataTable GetDataTable(IEnumerable<StatisticResults> statList)
        {
            var dataTable = new DataTable();
            DataColumn colName = new DataColumn("ColumnName", typeof(string));
            dataTable.Columns.Add(colName);

            foreach (StatisticResults res in statList)
            {
                DataRow row = dataTable.NewRow();
                row[colName] = res.Column.ColumnName;

                foreach (StatisticsResultItem item in res.StatisticsItemList)
                {
                    if (!dataTable.Columns.Contains(item.Title))
                    {
                        dataTable.Columns.Add(item.Title);
                    }
                    // If a title repeats within one result, the later value overwrites the earlier
                    // one in the same row, so the last value is kept.
                    row[item.Title] = item.Value;
                }

                dataTable.Rows.Add(row);
            }

            return dataTable;
        }

        public List<StatisticsResultItem> StatisticsItemList { get; set; } = new List<StatisticsResultItem>();

        #endregion Properties
    }

    public class StatisticsResultItem
    {
        #region Properties

        public string Title { get; set; } = "";
        public string Value { get; set; } = "";

        #endregion Properties
    }

    public class TableColumnInfo
    {
        #region Properties

        public string Catalog { get; set; } = "";
        public string TableSchema { get; set; } = "";
        public string TableName { get; set; } = "";
        public string ColumnName { get; set; } = "";

        public DataTypeEnum DataType { get; set; }

        /// <summary>
        /// Display text for DataType, looked up by its numeric value through ToStringForEnumKeyInt
        /// and the project resources.
        /// </summary>
        public string EnumTypeStr
        {
            get
            {
                return ((int)DataType).ToStringForEnumKeyInt(typeof(DataTypeEnum), Resources.ResourceManager);
            }
        }

        public bool IsPrimaryKey { get; set; }
        public bool IsNullable { get; set; }
        public bool IsIdentity { get; set; }
        public int MaxLength { get; set; }
        public int ColumnId { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Expects the reader to expose columns named Catalog, ColumnName, DataType, IsPrimaryKey,
        /// TableSchema, TableName, IsNullable, IsIdentity, MaxLength and ColumnId. GetObjByDataRow
        /// reads the same names, so any change to one must also be made in the other.
        /// </summary>
        public static TableColumnInfo GetObjByDataReader(IDataReader dr)
        {
            return new TableColumnInfo()
            {
                Catalog = dr["Catalog"].ToString(""),
                ColumnName = dr["ColumnName"].ToString(""),
                DataType = (DataTypeEnum)GetDataTypeEnumValueByEnumName(dr["DataType"].ToString("")),
                IsPrimaryKey = dr["IsPrimaryKey"].ToBooleanFromDatabase(),
                TableSchema = dr["TableSchema"].ToString(""),
                TableName = dr["TableName"].ToString(""),
                IsNullable = dr["IsNullable"].ToBooleanFromDatabase(),
                IsIdentity = dr["IsIdentity"].ToBooleanFromDatabase(),
                MaxLength = dr["MaxLength"].ToInt(0),
                ColumnId = dr["ColumnId"].ToInt(0),
            };
        }

        public static TableColumnInfo GetObjByDataRow(DataRow dr)
        {
            return new TableColumnInfo()
            {
                Catalog = dr["Catalog"].ToString(""),
                ColumnName = dr["ColumnName"].ToString(""),
                DataType = (DataTypeEnum)GetDataTypeEnumValueByEnumName(dr["DataType"].ToString("")),
                IsPrimaryKey = dr["IsPrimaryKey"].ToBooleanFromDatabase(),
                TableSchema = dr["TableSchema"].ToString(""),
                TableName = dr["TableName"].ToString(""),
                IsNullable = dr["IsNullable"].ToBooleanFromDatabase(),
                IsIdentity = dr["IsIdentity"].ToBooleanFromDatabase(),
                MaxLength = dr["MaxLength"].ToInt(0),
                ColumnId = dr["ColumnId"].ToInt(0),
            };
        }

        /// <summary>
        /// Finds a DataTypeEnum member by putting "_" before the name and comparing the result with
        /// each member's text. For example, "nvarchar" becomes "_nvarchar" and yields 7. The
        /// comparison is exact and case-sensitive, so "NVARCHAR" or an unlisted type returns 0,
        /// which is unKnown.
        /// </summary>
        private static int GetDataTypeEnumValueByEnumName(string name)
        {
            foreach (int item in Enum.GetValues(typeof(DataTypeEnum)))
            {
                if (((DataTypeEnum)item).ToString() == "_" + name)
                {
                    return item;
                }
            }
            return 0;
        }

        public bool IsNumeric()
        {
            return IsNumeric(this);
        }

        /// <summary>
        /// Only int, bigint, decimal and float count as numeric; unKnown and every text, date and
        /// binary type return false.
        /// </summary>
        public static bool IsNumeric(TableColumnInfo col)
        {
            return col.DataType == DataTypeEnum._int ||
                    col.DataType == DataTypeEnum._bigint ||
                    col.DataType == DataTypeEnum._decimal ||
                    col.DataType == DataTypeEnum._float;
        }

        #endregion Methods
    }
}
