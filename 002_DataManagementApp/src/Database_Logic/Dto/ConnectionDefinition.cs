/*
 * Links a column in one table to a column in another and turns the pair into a comparison
 * condition written for the chosen database provider.
 */
using GarmeVo;

namespace DataManagementApp.Database_Logic.Dto
{
    public class ConnectionDefinition
    {
        public ColumnDefinition From { get; set; } = new ColumnDefinition();

        public ColumnDefinition To { get; set; } = new ColumnDefinition();

        public TableRelation FromRelation { get; set; }
        public TableRelation ToRelation { get; set; }

        public ConnectionDefinition(ColumnDefinition from, ColumnDefinition to)
        {
            From = from;
            To = to;
        }

        public ConnectionDefinition() { }

        internal string GetWhereCondition(DataProviderEnum provider)
        {
            // Matching .NET types are compared directly, for example [a].[Id] = [b].[AId].
            if (From.VSDataType == To.VSDataType)
            {
                return $"{From.Id} = {To.Id}";
            }
            else
            {
                // Differing types are cast to each provider's text type on both sides, so the
                // values are compared as text; any provider not listed yields an empty string.
                switch (provider)
                {
                    case DataProviderEnum.SQLServer:

                        return $"cast({From.Id} as nvarchar) = cast({To.Id} as nvarchar)";
                    case DataProviderEnum.MySQL:

                        return $"cast({From.Id} as char) = cast({To.Id} as char)";

                    case DataProviderEnum.SQLite:

                        return $"cast({From.Id} as text) = cast({To.Id} as text)";
                    default:

                        return "";
                }

            }



        }
    }
}
