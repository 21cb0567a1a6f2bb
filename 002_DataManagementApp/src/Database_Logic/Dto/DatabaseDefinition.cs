/*
 * Builds the text of a SELECT statement from a set of table definitions, the connections between
 * them and a data provider. GetQueryString puts every table's FROM name into a comma list and
 * every selected column into the column list, then joins each connection's non-empty condition
 * with AND. An optional extra condition is combined with those conditions, and a row limit is
 * placed after SELECT or at the end depending on the provider. The indexer looks up a table by
 * name.
 */
using GarmeVo;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace DataManagementApp.Database_Logic.Dto
{
    public class DatabaseDefinition
    {
        public List<TableDefinition> Tables { get; private set; }
        public List<ConnectionDefinition> Connections { get; private set; }
        public string Name { get; set; } = "";
        public DataProviderEnum Provider { get; set; }

        /// <summary>
        /// Names must match exactly and case-sensitively. Gives null when no table matches, and
        /// SingleOrDefault throws when two tables share the name.
        /// </summary>
        public TableDefinition? this[string tableName]      // indexer declaration  
        {
            get
            {
                if (string.IsNullOrEmpty(tableName))
                {
                    throw new ArgumentException("tableName");
                }
                return Tables.SingleOrDefault(x => string.Equals(x.Name, tableName));
            }
        }

        public DatabaseDefinition() : this(Enumerable.Empty<TableDefinition>(), Enumerable.Empty<ConnectionDefinition>())
        { }
        public DatabaseDefinition(IEnumerable<TableDefinition> tables, IEnumerable<ConnectionDefinition> connections)
        {
            // Both inputs are copied into lists that belong to this instance.
            Tables = new List<TableDefinition>(tables.ToList());
            Connections = new List<ConnectionDefinition>(connections.ToList());
        }

        public string GetQueryString(string? additionalCondition = null, int topRows = 0, bool includeTableNameToColAlias = false)
        {
            //tables
            string tblStr = "";
            string columnStr = "";
            string takeStr = "";

            // A topRows of zero or less adds no limit.
            if (topRows > 0)
            {
                if (Provider == DataProviderEnum.SQLite || Provider == DataProviderEnum.MySQL)
                {
                    takeStr = $"Limit {topRows}";
                }
                else
                {
                    // For example, topRows 10 gives " Top 10 " directly after SELECT for other
                    // providers, while SQLite and MySQL get "Limit 10" at the end.
                    takeStr = $" Top {topRows} ";
                }
            }



            Tables.ForEach(t =>
            {

                // The first table starts the list and each later one is appended after a comma.
                tblStr = tblStr == "" ? t.GetTableNameForFromClause() ?? "" : string.Join(",", tblStr, t.GetTableNameForFromClause() ?? "");

                t.Columns.Where(c => c.Selected).ToList().ForEach(col =>
                {
                    // Only columns marked Selected are included, separated by a comma, a newline
                    // and a tab.
                    columnStr = columnStr == "" ? "\t" + col.GetExportColumnStrForSelectStatement(includeTableNameToColAlias) : string.Join("," + Environment.NewLine + "\t", columnStr,
                        col.GetExportColumnStrForSelectStatement(includeTableNameToColAlias) ?? "");
                });
            });

            // Without any table or selected column, an empty string is returned instead of a
            // partial statement.
            if (string.IsNullOrEmpty(tblStr) || string.IsNullOrEmpty(columnStr))
            {
                return string.Empty;
            }

            // create where clause
            string whereClause = "";
            Connections.ForEach(con =>
            {
                var condition = con.GetWhereCondition(Provider);
                if (string.IsNullOrEmpty(condition)) return;
                whereClause = !string.IsNullOrEmpty(whereClause) ? string.Join(" AND ", whereClause, condition) : condition;
            });

            if (!string.IsNullOrEmpty(additionalCondition) && !string.IsNullOrEmpty(whereClause))
            {
                // Both parts are wrapped in parentheses so an OR inside either one keeps its
                // meaning under the outer AND.
                whereClause = $"({additionalCondition}) AND ({whereClause})";
            }
            else if (!string.IsNullOrEmpty(additionalCondition) && string.IsNullOrEmpty(whereClause))
            {
                whereClause = additionalCondition ?? "";
            }
            else if (string.IsNullOrEmpty(additionalCondition) && !string.IsNullOrEmpty(whereClause))
            {
                whereClause = whereClause ?? "";
            }

            if (!string.IsNullOrEmpty(whereClause))
            {
                whereClause = "WHERE " + whereClause;
            }


            // The takeStr placement mirrors the provider check at its creation.
            return $"SELECT {(Provider != DataProviderEnum.SQLite && Provider != DataProviderEnum.MySQL ? takeStr : "")} {Environment.NewLine}" +
                    $"{columnStr} {Environment.NewLine}" +
                    $"FROM {tblStr} {Environment.NewLine}" +
                    $"{whereClause} {(Provider == DataProviderEnum.SQLite || Provider == DataProviderEnum.MySQL ? takeStr : "")}";

        }
    }




}
