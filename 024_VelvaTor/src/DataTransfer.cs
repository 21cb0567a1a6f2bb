/*
 * Copies each base table listed in SQL Server's INFORMATION_SCHEMA.TABLES into a SQLite database,
 * one table at a time. For each table it reads the column list in ordinal order, then loads every
 * row into memory. It then creates a matching SQLite table, with column types taken from a fixed
 * type map, and inserts the rows through one reused parameterized command. Both connections stay
 * open for the whole run and every helper shares them. Identifiers are quoted for each dialect
 * before they are placed into SQL text.
 */
using Microsoft.Data.SqlClient;
using CaldeNor;

namespace VelvaTor
{
    public class DataTransfer
    {
        /// <summary>
        /// Holds one row of INFORMATION_SCHEMA.COLUMNS; the properties default to empty strings, so
        /// a new instance has no null members.
        /// </summary>
        private class ColumnInfo
        {
            public string ColumnName { get; set; } = "";
            public string DataType { get; set; } = "";
            public string IsNullable { get; set; } = "";
        }

        // Main method to transfer data
        public static Task TransferData_FromSQLServer_ToSqlite(string cnStrSqlServer, string cnStrSQLite, IProgressReporter? reporter = null)
        {
            // Both connections are disposed when the loop finishes or when any step throws.
            using (SqlConnection sqlServerConnection = new SqlConnection(cnStrSqlServer))
            using (Microsoft.Data.Sqlite.SqliteConnection sqliteConnection = new Microsoft.Data.Sqlite.SqliteConnection(cnStrSQLite))
            {
                sqlServerConnection.Open();
                sqliteConnection.Open();

                // The table list is read in full and its reader closed before the loop, because
                // the per-table queries reuse the same SqlConnection, and one connection runs one
                // open reader at a time without MARS.
                var tableNames = GetUserTables(sqlServerConnection);

                foreach (var tableName in tableNames)
                {
                    if (reporter != null)
                    {
                        reporter.ReportProgress(0, 1, $"Transferring data for table: {tableName}",
                            lineTypeId: LineType.Data);
                    }
                    // Console output is written for every table, whether or not a reporter is
                    // given.
                    Console.WriteLine($"Transferring data for table: {tableName}");

                    // Get column definitions from SQL Server
                    var columns = GetColumnInfo(sqlServerConnection, tableName);

                    // Get table data from SQL Server
                    var data = GetTableData(sqlServerConnection, tableName);

                    // A CREATE that fails because the table already exists does not stop the loop.
                    // Rows are still inserted into the existing table of that name.
                    try
                    {
                        // Create the SQLite table
                        CreateTable(sqliteConnection, tableName, columns);
                        // Reached only when CREATE TABLE succeeded.
                        if (reporter != null)
                        {
                            reporter.ReportProgress(0, 1, $"Table {tableName} created.",
                                lineTypeId: LineType.Data);
                        }
                    }
                    catch (Microsoft.Data.Sqlite.SqliteException ex) when (ex.Message.Contains("already exists"))
                    {
                        if (reporter != null)
                        {
                            reporter.ReportProgress(0, 1, $"Table {tableName} creation failed. It might be already exists.",
                            lineTypeId: LineType.Data);
                        }
                    }


                    // Insert data into SQLite table
                    InsertData(sqliteConnection, tableName, columns, data, reporter);
                }
            }
            // By this point the transfer has already finished, or an exception has already escaped
            // synchronously; the returned Task is only a completed wrapper.
            return Task.CompletedTask;
        }

        // Get all user tables from SQL Server
        private static string[] GetUserTables(SqlConnection connection)
        {
            var tables = new List<string>();
            // Names come back without their schema, so same-named tables in different schemas each
            // appear, and each is later handled by its one-part name.
            using (var command = new SqlCommand("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'BASE TABLE'", connection))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    tables.Add(reader.GetString(0));
                }
            }
            return tables.ToArray();
        }

        // Get column information for a specific table in SQL Server
        private static ColumnInfo[] GetColumnInfo(SqlConnection connection, string tableName)
        {
            var columns = new List<ColumnInfo>();
            // The OBJECT_ID comparison keeps only the columns of the table that the bare name
            // resolves to, so same-named tables in other schemas do not merge into one list. ORDER
            // BY ORDINAL_POSITION matches the order of SELECT * in GetTableData, which lets
            // InsertData pair columns[i] with row[i].
            using (var command = new SqlCommand("SELECT COLUMN_NAME, DATA_TYPE, IS_NULLABLE FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @tableName AND OBJECT_ID(QUOTENAME(TABLE_SCHEMA) + '.' + QUOTENAME(TABLE_NAME)) = OBJECT_ID(QUOTENAME(@tableName)) ORDER BY ORDINAL_POSITION", connection))
            {
                // The name is bound as a parameter here, while the other queries quote it into the
                // SQL text.
                command.Parameters.AddWithValue("@tableName", tableName);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        columns.Add(new ColumnInfo
                        {
                            ColumnName = reader.GetString(0),
                            DataType = reader.GetString(1),
                            IsNullable = reader.GetString(2)
                        });
                    }
                }
            }
            return columns.ToArray();
        }

        // Get all data from a specific table in SQL Server
        private static List<object[]> GetTableData(SqlConnection connection, string tableName)
        {
            // Every row of the table is buffered in memory before anything is written to SQLite.
            var data = new List<object[]>();
            using (var command = new SqlCommand($"SELECT * FROM {QuoteSqlServer(tableName)}", connection))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var row = new object[reader.FieldCount];
                    // GetValues fills the array in select-list order, and SQL NULLs arrive as
                    // DBNull.Value.
                    reader.GetValues(row);
                    data.Add(row);
                }
            }
            return data;
        }

        // Create a table in SQLite based on SQL Server table columns
        private static void CreateTable(Microsoft.Data.Sqlite.SqliteConnection connection, string tableName, ColumnInfo[] columns)
        {
            // Example: a table Order with columns Id int and Note nvarchar gives CREATE TABLE
            // "Order" ("Id" INTEGER, "Note" TEXT). No nullability or key constraints are emitted.
            // A type missing from the map throws while this string is being built, before any
            // command runs.
            var createTableQuery = $"CREATE TABLE {QuoteSqlite(tableName)} ({string.Join(", ", columns.Select(c => $"{QuoteSqlite(c.ColumnName)} {GetSQLiteType(c)}"))})";
            using (var command = new Microsoft.Data.Sqlite.SqliteCommand(createTableQuery, connection))
            {
                command.ExecuteNonQuery();
            }
        }

        // Insert data into SQLite table
        private static void InsertData(Microsoft.Data.Sqlite.SqliteConnection connection, string tableName, ColumnInfo[] columns, List<object[]> data, IProgressReporter? reporter = null)
        {
            // With no rows nothing is inserted and no completion message is reported, though the
            // table has already been created.
            if(data.Count > 0)
            {
                int rowCounter = 0;
                var columnNames = string.Join(", ", columns.Select(c => QuoteSqlite(c.ColumnName)));
                // For three columns this yields @param0, @param1, @param2; the names are
                // positional, so they stay valid whatever characters the column names contain.
                var parameterNames = string.Join(", ", Enumerable.Range(0, columns.Length).Select(i => $"@param{i}"));
                var insertQuery = $"INSERT INTO {QuoteSqlite(tableName)} ({columnNames}) VALUES ({parameterNames})";

                // Every insert for this table runs under this one object, which is committed once
                // after the last row.
                var Tr = Sqlite.GetTransactionObj(connection);

                // The command is enlisted in Tr: Microsoft.Data.Sqlite refuses a command outside the
                // connection's open transaction.
                using (var command = new Microsoft.Data.Sqlite.SqliteCommand(insertQuery, connection, Tr))
                {
                    foreach (var row in data)
                    {
                        // Bind parameters for the current row
                        command.Parameters.Clear();
                        // Parameters are cleared and re-added for each row, then bound by index,
                        // so value i of the insert takes row[i].
                        for (int i = 0; i < columns.Length; i++)
                        {
                            // A null array entry is bound as DBNull so that it is stored as SQL
                            // NULL.
                            command.Parameters.AddWithValue($"@param{i}", row[i] ?? DBNull.Value);
                        }
                        rowCounter++;
                        command.ExecuteNonQuery();
                        // Example: with 250 rows, progress is reported after rows 100 and 200, and
                        // the final message below reports 250.
                        if(rowCounter % 100 == 0 && reporter != null)
                        {
                            reporter.ReportProgress(0, 1, $"{rowCounter} rows added to {tableName}",
                            LineType.Data);
                        }
                    }

                    if (reporter != null)
                    {
                        reporter.ReportProgress(0, 1, $"All {rowCounter} rows added to {tableName} Successfully. Data import to {tableName} finished.",
                        LineType.Data);
                    }
                }
                // Commit runs only after every row's insert has succeeded; if an insert throws,
                // control leaves before this line.
                Tr.Commit();
            }
        }

        // Quote an identifier for SQL Server
        private static string QuoteSqlServer(string name)
        {
            // Closing brackets are doubled, so a]b becomes [a]]b].
            return "[" + name.Replace("]", "]]") + "]";
        }

        // Quote an identifier for SQLite
        private static string QuoteSqlite(string name)
        {
            // Double quotes are doubled, so a"b becomes "a""b".
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        // Map SQL Server data types to SQLite types
        private static string GetSQLiteType(ColumnInfo column)
        {
            // Matching is an exact, case-sensitive comparison on the DATA_TYPE string. Example:
            // money maps to NUMERIC, and uniqueidentifier maps to TEXT.
            switch (column.DataType)
            {
                case "int":
                case "bigint":
                case "smallint":
                case "tinyint":
                case "bit":
                    return "INTEGER";

                case "float":
                case "real":
                    return "REAL";

                case "decimal":
                case "numeric":
                case "money":
                    return "NUMERIC";

                // Date, character and GUID types all become TEXT columns.
                case "datetime":
                case "datetime2":
                case "date":
                case "nvarchar":
                case "varchar":
                case "text":
                case "char":
                case "nchar":
                case "uniqueidentifier":
                    return "TEXT";

                case "binary":
                case "image":
                case "varbinary":
                    return "BLOB";

                default:
                    // Any type not listed, such as xml or sql_variant, lands here. This exception is
                    // thrown inside CreateTable; the caller's catch takes only "already exists", so
                    // it ends the transfer.
                    throw new NotSupportedException($"Data type {column.DataType} is not supported in SQLite.");
            }
        }
    }
}
