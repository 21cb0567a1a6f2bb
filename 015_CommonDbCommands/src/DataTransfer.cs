/*
 * Copies every base table from a SQL Server database into a SQLite database, one table at a time.
 * For each table name read from INFORMATION_SCHEMA, it reads the column list and all rows from SQL
 * Server. It then creates a matching SQLite table, with types mapped by GetSQLiteType, and inserts
 * the rows through one parameterized command. Both connections are opened once and passed to every
 * helper, so the helpers only work while the outer using block is still open. Progress goes to the
 * optional reporter, and table names also go to the console.
 */
using System.Data.SqlClient;
using System.Data.SQLite;
using Common_ProgressReport;
using extensions;


namespace Common_DbCommands;

public class DataTransfer
{
    /// <summary>
    /// Runs synchronously and returns an already completed task, so any exception reaches the
    /// caller directly instead of being stored in the returned task.
    /// </summary>
    public static Task TransferData_FromSQLServer_ToSqlite( string cnStrSqlServer, string cnStrSQLite, IProgressReporter? reporter = default )
    {
        using ( var sqlServerConnection = new SqlConnection( cnStrSqlServer ) )
        using ( var sqliteConnection = new SQLiteConnection( cnStrSQLite ) )
        {
            sqlServerConnection.Open();
            sqliteConnection.Open();

            string[] tables = GetUserTables( sqlServerConnection );

            foreach ( string table in tables )
            {
                reporter?.ReportProgress( 0, 1, $"Transferring data for table: {table}", LineState.Clear );

                Console.WriteLine( $"Transferring data for table: {table}" );

                ColumnInfo[] columns = GetColumnInfo( sqlServerConnection, table );
                // All rows of the table are held in memory before anything is written to SQLite.
                List<object[]> data = GetTableData( sqlServerConnection, table );

                // Only a SQLiteException whose message says the table already exists is caught.
                // Any other failure, including a NotSupportedException from an unmapped column
                // type, ends the whole transfer, and tables copied earlier stay in place.
                try
                {
                    CreateTable( sqliteConnection, table, columns );
                    reporter?.ReportProgress( 0, 1, $"Table {table} created.", LineState.Clear );
                }
                catch ( SQLiteException ex ) when ( ex.Message.Contains( "already exists" ) )
                {
                    reporter?.ReportProgress( 0, 1, $"Table {table} creation failed. It might be already exists.", LineState.Clear );
                }

                // This runs even when the table already exists, so rows go into the existing table
                // of that name.
                InsertData( sqliteConnection, table, columns, data, reporter );
            }
        }

        return Task.CompletedTask;
    }

    private static string[] GetUserTables( SqlConnection connection )
    {
        var tables = new List<string>();

        // Only bare names are returned, without their schema, so every later lookup uses the
        // one-part name.
        using ( var command = new SqlCommand( "SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'BASE TABLE'", connection ) )
        using ( var reader = command.ExecuteReader() )
        {
            while ( reader.Read() )
            {
                tables.Add( reader.GetString( 0 ) );
            }
        }

        return tables.ToArray();
    }

    private static ColumnInfo[] GetColumnInfo( SqlConnection connection, string tableName )
    {
        var columns = new List<ColumnInfo>();

        // The OBJECT_ID comparison keeps only the columns of the table that the one-part name
        // resolves to, so a table with the same name in another schema does not add its columns.
        // ORDER BY ORDINAL_POSITION matches the order SELECT * returns, which InsertData relies on
        // when it pairs column i with row[i].
        using ( var command = new SqlCommand( "SELECT COLUMN_NAME, DATA_TYPE, IS_NULLABLE FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @tableName AND OBJECT_ID( QUOTENAME( TABLE_SCHEMA ) + '.' + QUOTENAME( TABLE_NAME ) ) = OBJECT_ID( QUOTENAME( @tableName ) ) ORDER BY ORDINAL_POSITION", connection ) )
        {
            command.Parameters.AddWithValue( "@tableName", tableName );

            using ( var reader = command.ExecuteReader() )
            {
                while ( reader.Read() )
                {
                    columns.Add( new ColumnInfo
                    {
                        ColumnName = reader.GetString( 0 ),
                        DataType = reader.GetString( 1 ),
                        IsNullable = reader.GetString( 2 )
                    } );
                }
            }
        }

        return columns.ToArray();
    }

    private class ColumnInfo
    {
        public string? ColumnName { get; set; }
        public string? DataType { get; set; }
        public string? IsNullable { get; set; }
    }

    private static List<object[]> GetTableData( SqlConnection connection, string tableName )
    {
        var data = new List<object[]>();
        using ( var command = new SqlCommand( $"SELECT * FROM {QuoteSqlServer( tableName )}", connection ) )
        using ( var reader = command.ExecuteReader() )
        {
            while ( reader.Read() )
            {
                var row = new object[ reader.FieldCount ];
                // GetValues fills the array in column order, and NULL columns come back as
                // DBNull.Value.
                reader.GetValues( row );
                data.Add( row );
            }
        }
        return data;
    }

    /// <summary>
    /// Reads at most the first row: the result is 1 by field count when rows exist, and 0 by field
    /// count otherwise.
    /// </summary>
    private static object[,] GetTableData_old( SqlConnection connection, string tableName )
    {
        using ( var command = new SqlCommand( $"SELECT * FROM {QuoteSqlServer( tableName )}", connection ) )
        using ( var reader = command.ExecuteReader() )
        {
            int fieldCount = reader.FieldCount;
            object[,] data = new object[ reader.HasRows ? 1 : 0, fieldCount ];

            if ( reader.HasRows )
            {
                reader.Read();
                for ( var i = 0; i < fieldCount; i++ )
                {
                    data[ 0, i ] = reader.GetValue( i );
                }
            }

            return data;
        }
    }

    private static void CreateTable( SQLiteConnection connection, string tableName, ColumnInfo[] columns )
    {
        // Example: columns Id int and Name nvarchar give CREATE TABLE "T" ("Id" INTEGER, "Name"
        // TEXT).
        string GetColDef( ColumnInfo c ) => QuoteSqlite( c.ColumnName ) + " " + GetSQLiteType( c );

        string createTableQuery = $"CREATE TABLE {QuoteSqlite( tableName )} ({string.Join( ", ", columns.Select( GetColDef ) )})";
        using var command = new SQLiteCommand( createTableQuery, connection );

        command.ExecuteNonQuery();
    }

    private static void InsertData( SQLiteConnection connection, string tableName, ColumnInfo[] columns, List<object[]> data, IProgressReporter? reporter = default )
    {
        // An empty table returns here, before any transaction object is obtained or any progress
        // is reported.
        if ( data.Count <= 0 )
            return;

        int count = 0;

        string columnNames = string.Join( ", ", columns.Select( c => QuoteSqlite( c.ColumnName ) ) );
        string parameters = string.Join( ", ", Enumerable.Range( 0, columns.Length ).Select( i => $"@param{i}" ) );
        string insertQuery = $"INSERT INTO {QuoteSqlite( tableName )} ({columnNames}) VALUES ({parameters})";

        // Commit on this object is reached only after every row has been inserted; an exception
        // from any insert skips it.
        var transaction = Sqlite.GetTransactionObj( connection );
        using var command = new SQLiteCommand( insertQuery, connection );
        foreach ( var row in data )
        {
            // Parameters are rebuilt for every row, while the command and its text stay the same
            // for the whole table.
            command.Parameters.Clear();

            for ( int i = 0; i < columns.Length; i++ )
            {
                command.Parameters.AddWithValue( $"@param{i}", row[ i ] ?? DBNull.Value );
            }

            count++;
            command.ExecuteNonQuery();

            // With 250 rows, progress is reported at 100 and 200, and then the final message
            // reports all 250.
            if ( ( count % 100 ) == 0 )
                reporter?.ReportProgress( 0, 1, $"{count} rows added to {tableName}", LineType.Note );
        }

        reporter?.ReportProgress( 0, 1, $"All {count} rows added to {tableName} Successfully. Data import to {tableName} finished.", LineType.Note );

        transaction.Commit();
    }

    private static string GetSQLiteType( ColumnInfo column )
    {
        // Matching is an exact, case-sensitive string comparison. A null DataType, or any type not
        // listed here, such as time or xml, reaches the default and throws.
        switch ( column.DataType )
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
            case "text":
            case "varchar":
            case "datetime":
            case "datetime2":
            case "date":
            case "nvarchar":
            case "char":
            case "nchar":
            case "uniqueidentifier":
                return "TEXT";
            case "varbinary":
            case "image":
            case "binary":
                return "BLOB";
            default:
                throw new NotSupportedException( $"Data type {column.DataType} is not supported in SQLite." );
        }
    }

    /// <summary>
    /// Wraps the name in brackets and doubles any closing bracket, so a]b becomes [a]]b]; null
    /// gives [].
    /// </summary>
    private static string QuoteSqlServer( string? name ) => "[" + ( name ?? string.Empty ).Replace( "]", "]]" ) + "]";

    /// <summary>
    /// Wraps the name in double quotes and doubles any inner quote, so a"b becomes "a""b"; null
    /// gives "".
    /// </summary>
    private static string QuoteSqlite( string? name ) => "\"" + ( name ?? string.Empty ).Replace( "\"", "\"\"" ) + "\"";
}
