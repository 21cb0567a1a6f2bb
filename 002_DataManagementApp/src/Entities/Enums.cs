/*
 * Declares enums for column data types and for the parts of a date and time format, each member
 * with an explicit number. TableColumnInfo matches a DataTypeEnum member by putting "_" before a
 * database type name, and it looks up display text by the member's number. Renaming or renumbering
 * members therefore changes those results.
 */
namespace DataManagementApp.Entities
{
    public enum DataTypeEnum
    {
        unKnown = 0,
        _bigint = 1,
        _datetime = 2,
        _decimal = 3,
        _float = 4,
        _image = 5,
        _int = 6,
        _nvarchar = 7,
        _varbinary = 8,
        _varchar = 9,
        _char = 10,
        _nchar = 11,
    }

    public enum DateFormatEnum
    {
        None = 0,
        day_month_year = 1,
        month_day_year = 2,
        year_month_day = 3,
    }

    public enum DateFormat_HourEnum
    {
        TwelveBase = 0,
        TwentyFourBase = 1,
    }

    public enum DateFormat_SeperatorEnum
    {
        None = 0,
        Slash = 1,
        Dash = 2,
        Comma = 3,
        UnderLine = 4,
        Space = 5,
        Dot = 6,
    }

    public enum DateFormat_YearEnum
    {
        TwoDigits = 0,
        FourDigits = 1,
    }

    public enum TimeFormatEnum
    {
        none = 0,
        hour_minute = 1,
        hour_minute_second = 2,
        hour_minute_second_milisecond = 3,
    }
}
