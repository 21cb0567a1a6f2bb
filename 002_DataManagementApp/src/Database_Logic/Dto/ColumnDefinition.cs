/*
 * Describes one column of a table and builds bracketed SQL identifiers, filter keys and captions
 * from TableAlias and Name.
 */
namespace DataManagementApp.Database_Logic.Dto
{
    public class ColumnDefinition
    {
        public bool IsPrimaryKey { get; set; }

        public string TableName { get; set; } = "";
        public string TableAlias { get; set; } = "";

        public string Name { get; set; } = "";
        /// <summary>
        /// For alias c and name Id this gives [c].[Id]; the alias is used here, never TableName.
        /// </summary>
        public string Id => $"{String.Join(".", [$"[{TableAlias}]", $"[{Name}]"])}";
        public string FilterFieldName => $"{String.Join("___", [$"@@@{TableAlias}$$$", $"@@@{Name}$$$"])}";
        public string FilterCaptionName => $"{String.Join(":", [$"{TableAlias}", $"{Name}"])}";


        public bool Selected { get; set; } = true;

        public Type VSDataType { get; set; } = typeof(string);

        public string GetExportColumnStrForSelectStatement(bool includeTableNameInColAlias = false)
        {
            if (includeTableNameInColAlias)
            {
                // With alias c and name Id this returns [c].[Id] AS [c_Id]; an empty alias gives
                // [].[Id] AS [_Id].
                return $"{Id} AS [{$"{String.Join("_", [$"{TableAlias}" ?? "", $"{Name}" ?? ""])}"}]" ?? "";
            }
            else
            {
                return $"{Id}";
            }

        }


        public ColumnDefinition() { }
    }
}
