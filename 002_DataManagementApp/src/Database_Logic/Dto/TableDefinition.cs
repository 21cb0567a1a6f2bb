/*
 * Holds a table's name, optional alias and column list, plus a position that is set as a pair, and
 * produces the table names to use in FROM and WHERE clauses.
 */
using System.Drawing;

namespace DataManagementApp.Database_Logic.Dto
{
    public class TableDefinition
    {
        public string Name { get; set; } = "";
        public string TableAlias { get; set; } = "";

        public List<ColumnDefinition> Columns { get; private set; }

        public float PositionX { get; private set; }

        public float PositionY { get; private set; }

        public ColumnDefinition this[string columnName]
        {
            get
            {
                if (String.IsNullOrEmpty(columnName)) { throw new ArgumentException(nameof(columnName)); }

                // Matching is case-sensitive and ordinal; no match returns null, and two columns
                // with the same name make SingleOrDefault throw.
                return Columns.SingleOrDefault(x => String.Equals(x.Name, columnName));
            }
        }

        public void SetPosition(PointF p)
        {
            PositionX = p.X;
            PositionY = p.Y;
        }


        public TableDefinition()
                  : this(Enumerable.Empty<ColumnDefinition>())
        { }

        public TableDefinition(IEnumerable<ColumnDefinition> columns)
        {
            // The sequence is copied into a new list, so later changes to it do not affect
            // Columns, though the column objects are shared.
            Columns = new List<ColumnDefinition>((columns.ToList()));
        }

        /// <summary>
        /// Name Orders with alias o gives o; an empty alias, or one equal to the name, gives
        /// Orders.
        /// </summary>
        public string GetTableNameForWhereClause() => string.IsNullOrEmpty(TableAlias) || Name == TableAlias
            ? Name
            : TableAlias;

        public string GetTableNameForFromClause()
        {
            // Following that rule, Orders with alias o yields [Orders] AS [o], and no alias yields
            // [Orders].
            return GetTableNameForWhereClause() != Name
                ? $"[{Name}] AS [{TableAlias}]"
                : $"[{Name}]";
        }
    }
}
