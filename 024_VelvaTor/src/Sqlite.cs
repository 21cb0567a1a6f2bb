/*
 * Static helpers run SQL against SQLite databases through Microsoft.Data.Sqlite, and each call
 * opens its own connection from a connection string, except the overload that joins a caller-owned
 * transaction. Query helpers bind caller parameters, often rewriting their values first, then hand
 * each row to a caller delegate or a reflection-based mapper and collect the results. A second
 * group uses reflection over attributed properties to build SQL fragments such as search
 * conditions and column lists, and to read ordered display-property metadata. The transaction
 * helpers open a connection and start a transaction. The caller then runs ExecuteNoneQuery with
 * that transaction, commits it, and disposes both the transaction and its connection.
 */
using Dapper;
using Microsoft.Data.Sqlite;
using Microsoft.Data.SqlClient;
using MySql.Data.MySqlClient;
using Npgsql;
using NpgsqlTypes;
using EltaVik;
using EltaVik.Attributes;
using EltaVik.Entities;
using EltaVik.Enums;
using EltaVik.Interfaces;
using ZalraVia.Conversions;
using RhoLogic.Interfaces;
using CaldeNor;
using System.Data;
using System.Data.Common;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;

namespace VelvaTor
{
    /// <summary>
    /// Holds no state, so every member works only on its arguments and on the connections or
    /// transactions it creates.
    /// </summary>
    public static class Sqlite
    {
        /// <summary>
        /// Reads every row of the result into a list before returning, so the connection is closed
        /// by the time the caller enumerates the result. An empty result gives an empty list, never
        /// null.
        /// </summary>
        public static IEnumerable<T> SelectFromDB<T>(Func<IDataReader, T> GetObjByDataReader, string sql, string _connectionString, List<SqliteParameter> prmList = null)
        {
            List<T> resultList = new List<T>();
            using (var connection = new SqliteConnection(_connectionString))
            {
                connection.Open();
                using (var command = new SqliteCommand(sql, connection))
                {
                    if (prmList != null)
                    {
                        foreach (SqliteParameter prm in prmList)
                        {
                            // String parameters are converted in place on the caller's own
                            // SqliteParameter objects. Database nulls are skipped so they still
                            // bind as SQL NULL.
                            if (prm.DbType == DbType.String && prm.Value != DBNull.Value)
                            {
                                prm.Value = prm.Value.ToString("", "") ?? "";
                            }
                            command.Parameters.Add(prm);
                        }
                    }

                    var reader = command.ExecuteReader();

                    if (reader.HasRows)
                    {
                        // Each row is passed to the caller's delegate while the reader is
                        // positioned on it, so the delegate must copy the values it needs rather
                        // than keep the reader.
                        while (reader.Read())
                        {
                            T resultObj = GetObjByDataReader.Invoke(reader);
                            resultList.Add(resultObj);
                        }
                    }
                }
                connection.Close();
            }

            return resultList;
        }
        /// <summary>
        /// Same flow as the other SelectFromDB overload, but it forwards the caller's asEdited flag
        /// unchanged to the row delegate for every row.
        /// </summary>
        public static IEnumerable<T> SelectFromDB<T>(Func<IDataReader, bool, T> GetObjByDataReader, string sql, string _connectionString, bool asEdited, List<SqliteParameter> prmList = null)
        {
            List<T> resultList = new List<T>();
            using (var connection = new SqliteConnection(_connectionString))
            {
                connection.Open();
                using (var command = new SqliteCommand(sql, connection))
                {
                    if (prmList != null)
                    {
                        foreach (SqliteParameter prm in prmList)
                        {
                            if (prm.DbType == DbType.String && prm.Value != DBNull.Value)
                            {
                                prm.Value = prm.Value.ToString("", "");
                            }
                            command.Parameters.Add(prm);
                        }
                    }

                    var reader = command.ExecuteReader();

                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            T resultObj = GetObjByDataReader.Invoke(reader, asEdited);
                            resultList.Add(resultObj);

                        }
                    }


                }
                connection.Close();
            }

            return resultList;
        }

        /// <summary>
        /// Maps only the first row. Any further rows are ignored, and a query with no rows returns
        /// default(T), which is null for reference types and zero-like for value types.
        /// </summary>
        public static T SelectSingleObjectFromDB<T>(Func<IDataReader, T> GetObjByDataReader, string sql, string _connectionString, List<SqliteParameter> prmList)
        {
            using (var connection = new SqliteConnection(_connectionString))
            {
                connection.Open();
                using (var command = new SqliteCommand(sql, connection))
                {

                    if (prmList != null)
                    {
                        foreach (SqliteParameter prm in prmList)
                        {
                            if (prm.DbType == DbType.String && prm.Value != DBNull.Value)
                            {
                                // Bound parameters take the text as is while Filtering
                                prm.Value = prm.Value.ToString("", "");
                            }

                            command.Parameters.Add(prm);

                        }
                    }

                    var reader = command.ExecuteReader();

                    if (reader.HasRows)
                    {
                        // Read moves the reader onto the first row. Without this call the delegate
                        // would read a reader that sits before any row.
                        reader.Read();
                        var returnObj = GetObjByDataReader.Invoke(reader);
                        connection.Close();
                        return returnObj;
                    }
                    else
                    {
                        connection.Close();
                        return default(T);
                    }

                }

            }

        }


        /// <summary>
        /// Runs a statement without a transaction, in its own connection. Rows-affected is
        /// discarded, so the caller cannot tell whether anything changed.
        /// </summary>
        public static void ExecuteNoneQuery(string sql, string _connectionString, List<SqliteParameter> prmList = null)
        {
            List<object> resultList = new List<object>();
            try
            {
                using (var connection = new SqliteConnection(_connectionString))
                {
                    connection.Open();
                    using (var command = new SqliteCommand(sql, connection))
                    {
                        if (prmList != null)
                        {
                            foreach (SqliteParameter prm in prmList)
                            {
                                // Both a C# null and DBNull bind as SQL NULL after this
                                // normalisation.
                                if (prm.Value == null || prm.Value == DBNull.Value)
                                {
                                    prm.Value = DBNull.Value;
                                }
                                // Any parameter declared DateTime must hold a boxed DateTime at
                                // this point, or the cast below throws InvalidCastException.
                                if (prm.DbType == DbType.DateTime && prm.Value != DBNull.Value)
                                {
                                    var tempDate = (DateTime)prm.Value;
                                    // DateTime.MinValue and DateTime.MaxValue are stored as NULL,
                                    // so an entity's unset default date never reaches the table as
                                    // a real date.
                                    if (tempDate == DateTime.MinValue || tempDate == DateTime.MaxValue)
                                    {
                                        prm.Value = DBNull.Value;
                                    }

                                }
                                command.Parameters.Add(prm);
                            }
                        }
                        var ret = command.ExecuteNonQuery();
                    }
                    connection.Close();

                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Runs a statement inside a transaction the caller already owns. The connection is taken
        /// from the transaction and is left open afterwards, so the caller must commit or roll back
        /// and then dispose it.
        /// </summary>
        public static void ExecuteNoneQuery(string sql, SqliteTransaction transactionObj, List<SqliteParameter> prmList = null)
        {
            // A null transaction is rejected before its Connection property is read.
            if (transactionObj == null || transactionObj == null)
            {
                throw new Exception("Provided connection/transaction object is wrong format");
            }

            var tran = transactionObj;
            var con = tran.Connection;
            try
            {
                // The connection is opened here only when it is not already open. It normally is,
                // because GetTransactionObj opens it before beginning the transaction.
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                // The command is enlisted in the caller's transaction, so its changes become
                // visible only after that transaction is committed.
                using (var command = new SqliteCommand(sql, con) { Transaction = tran })
                {
                    if (prmList != null)
                    {
                        foreach (SqliteParameter prm in prmList)
                        {
                            if (prm.Value == null || prm.Value == DBNull.Value)
                            {
                                prm.Value = DBNull.Value;
                            }
                            if (prm.DbType == DbType.DateTime && prm.Value != DBNull.Value)
                            {
                                var tempDate = (DateTime)prm.Value;
                                if (tempDate == DateTime.MinValue || tempDate == DateTime.MaxValue)
                                {
                                    prm.Value = DBNull.Value;
                                }

                            }
                            command.Parameters.Add(prm);
                        }
                    }

                    var ret = command.ExecuteNonQuery();
                }



            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// Returns the first column of the first row, null when the query returns no rows, or
        /// DBNull.Value when that column is SQL NULL. Parameters are bound exactly as given,
        /// without the null or date rewriting the other helpers apply.
        /// </summary>
        public static object ExecuteScalar(string sql, string _connectionString, List<SqliteParameter> prmList = null)
        {
            object result = null;
            List<object> resultList = new List<object>();
            using (var connection = new SqliteConnection(_connectionString))
            {
                connection.Open();
                using (var command = new SqliteCommand(sql, connection))
                {
                    if (prmList != null)
                    {
                        foreach (SqliteParameter prm in prmList)
                        {

                            command.Parameters.Add(prm);
                        }
                    }
                    result = command.ExecuteScalar();
                }
                connection.Close();

            }

            return result;
        }

        /// <summary>
        /// Stamps the current UTC time and the given user id on any object that implements
        /// IUserModificationSpecific. Any other object is left untouched.
        /// </summary>
        public static void SetIUserModificationValues(object obj, int loggedinUserId)
        {
            if (obj is IUserModificationSpecific)
            {
                var entityType = obj.GetType();
                var entityObj = (IUserModificationSpecific)obj;

                entityObj.ModificationDate = DateTime.UtcNow;
                entityObj.ModifiedByUserId = loggedinUserId;
            }
        }
        /// <summary>
        /// Stamps creation time and user in the same way for IUserCreationSpecific objects. It does
        /// not set modification values, so a new entity needs both calls if it should carry both.
        /// </summary>
        public static void SetIUserCreationValues(object obj, int loggedinUserId)
        {
            if (obj is IUserCreationSpecific)
            {
                var entityType = obj.GetType();
                var entityObj = (IUserCreationSpecific)obj;

                entityObj.CreationDate = DateTime.UtcNow;
                entityObj.CreatedByUserId = loggedinUserId;
            }
        }

        /// <summary>
        /// Sets IsDefault to 0 on every row of the named table. The table name is inserted directly
        /// into the SQL text, so it must be a plain table identifier.
        /// </summary>
        public static void ClearIsDefault(string tableName, string _connectionString)
        {
            ExecuteNoneQuery(string.Format("update {0} set IsDefault=0", tableName), _connectionString);
        }

        /// <summary>
        /// Loads the whole result into a DataTable, whose columns and types are inferred from the
        /// reader. This is the only select helper here that rewrites nulls, sentinel dates and
        /// strings together.
        /// </summary>
        public static DataTable Select(string sql, string connectionString, List<SqliteParameter> prmList = null)
        {
            DataTable dt = new DataTable();

            using (var connection = new SqliteConnection(connectionString))
            {
                connection.Open();
                using (var command = new SqliteCommand(sql, connection))
                {
                    if (prmList != null)
                    {
                        foreach (SqliteParameter prm in prmList)
                        {
                            if (prm.Value == null || prm.Value == DBNull.Value)
                            {
                                prm.Value = DBNull.Value;
                            }
                            // The date check comes first and the string conversion sits in an else
                            // branch. A parameter is therefore rewritten by at most one of these
                            // two rules after null normalisation.
                            if (prm.DbType == DbType.DateTime && prm.Value != DBNull.Value)
                            {
                                var tempDate = (DateTime)prm.Value;
                                if (tempDate == DateTime.MinValue || tempDate == DateTime.MaxValue)
                                {
                                    prm.Value = DBNull.Value;
                                }

                            }
                            else if (prm.DbType == DbType.String && prm.Value != DBNull.Value)
                            {
                                // Bound parameters take the text as is while Filtering
                                prm.Value = prm.Value.ToString();
                            }
                            command.Parameters.Add(prm);
                        }
                    }

                    using (var reader = command.ExecuteReader())
                    {
                        dt.Load(reader);
                    }

                }
            }

            return dt;
        }

        /// <summary>
        /// Builds an OR-joined condition from the properties marked with SearchPropertyAttribute.
        /// It returns an empty string when none apply. For a type with [SearchProperty] string Name
        /// and int Age and the key "ab c", it gives "Name like '%ab%c%' or Cast(Age as nvarchar)
        /// like '%ab%c%'". With the key "42" it gives "Name like '%42%' or Age = 42".
        /// </summary>
        public static string GetSearchCondition(Type objType, string searchKey)
        {
            string searchCondition = "";
            bool numberInSearchKey = IsNumber(searchKey);

            foreach (var property in objType.GetProperties())
            {
                if (property.GetCustomAttribute(typeof(SearchPropertyAttribute)) != null)
                {
                    // The type's own Id property is skipped when the type also has a Number
                    // property. For a Customer type, CustomerId is left out if Customer.Number
                    // exists.
                    if (property.Name.Equals(objType.Name + "Id") && objType.GetProperty("Number") != null) //Number Instead Of Id
                    {
                        continue;
                    }

                    if (property.PropertyType == typeof(string))
                    {
                        if (searchCondition != "")
                        {
                            // Single quotes are doubled so they stay inside the SQL string
                            // literal. Spaces become wildcards, and doubled wildcards from two
                            // adjacent spaces are collapsed, so "a  b" becomes '%a%b%'.
                            searchCondition += string.Format(" or {0} like '%{1}%'", property.Name, searchKey.Replace("'", "''").Replace(" ", "%").Replace("%%", "%"));
                        }
                        else
                        {
                            searchCondition += string.Format("{0} like '%{1}%'", property.Name, searchKey.Replace("'", "''").Replace(" ", "%").Replace("%%", "%"));
                        }

                    }


                    // Numeric properties are compared with = only when the key parses as an Int32,
                    // so the key inserted here is always a whole number. A key like "12.5" falls
                    // to the text match below.
                    if ((property.PropertyType == typeof(int) || property.PropertyType == typeof(decimal) || property.PropertyType == typeof(float)) && numberInSearchKey)
                    {
                        if (searchCondition != "")
                        {
                            searchCondition += string.Format(" or {0} = {1}", property.Name, searchKey);
                        }
                        else
                        {
                            searchCondition += string.Format("{0} = {1}", property.Name, searchKey);
                        }
                    }
                    else if (property.PropertyType == typeof(int) || property.PropertyType == typeof(decimal) || property.PropertyType == typeof(float))
                    {
                        if (!numberInSearchKey)
                        {
                            if (searchCondition != "")
                            {
                                searchCondition += string.Format(" or Cast({0} as nvarchar) like '%{1}%'", property.Name, searchKey.Replace("'", "''").Replace(" ", "%").Replace("%%", "%"));
                            }
                            else
                            {
                                // A numeric property that starts the condition gets a leading
                                // space here. This does not change the meaning of the SQL.
                                searchCondition += string.Format(" Cast({0} as nvarchar) like '%{1}%'", property.Name, searchKey.Replace("'", "''").Replace(" ", "%").Replace("%%", "%"));
                            }
                        }

                    }

                }
            }

            return searchCondition;
        }
        /// <summary>
        /// Joins the names of properties that carry the given attribute with ", ". For properties
        /// Id and Name that both carry it, the result is "Id, Name", and it is empty if none carry
        /// it.
        /// </summary>
        public static string GetColumnListByAttribute(Type attributeType, Type objType)
        {
            string resultStr = "";

            foreach (var property in objType.GetProperties())
            {
                if (property.GetCustomAttribute(attributeType) != null)
                {
                    if (resultStr == "")
                    {
                        resultStr += property.Name;
                    }
                    else
                    {
                        resultStr += ", " + property.Name;
                    }
                }
            }

            return resultStr;
        }

        /// <summary>
        /// Fills a fresh entity from the repository's GetEmptyEntity using only the columns the
        /// reader actually has. This lets a query select a subset of columns and leave the other
        /// properties at their empty-entity values.
        /// </summary>
        public static T GetObjByLimittedDataReader<T>(IDataReader dr, ICommonRepository<T> rep)
        {
            var retObj = rep.GetEmptyEntity();
            var objType = retObj.GetType();
            for (var i = 0; i < dr.FieldCount; i++)
            {
                var colName = dr.GetName(i);
                // Type.GetProperty with only a name matches public properties case-sensitively. A
                // column named "name" does not fill a property named "Name".
                var propInfo = objType.GetProperty(colName);

                // Columns with no matching property are skipped. So are properties whose type is
                // not string, int, decimal, DateTime or bool, including their nullable forms.
                if (propInfo == default(PropertyInfo))
                    continue;
                if (propInfo.PropertyType == typeof(string))
                {
                    propInfo.SetValue(retObj, dr[propInfo.Name].ToString("", ""));
                }
                else if (propInfo.PropertyType == typeof(int))
                {
                    propInfo.SetValue(retObj, dr[propInfo.Name].ToInt(0));
                }
                else if (propInfo.PropertyType == typeof(decimal))
                {
                    propInfo.SetValue(retObj, dr[propInfo.Name].ToDecimal(0m));
                }
                else if (propInfo.PropertyType == typeof(DateTime))
                {
                    // Passes the current UTC time as the argument of ToDateTime, so each row may
                    // receive a different value from this argument.
                    propInfo.SetValue(retObj, dr[propInfo.Name].ToDateTime(DateTime.UtcNow));
                }
                else if (propInfo.PropertyType == typeof(bool))
                {
                    propInfo.SetValue(retObj, dr[propInfo.Name].ToBooleanFromDatabase(false));
                }
            }


            return retObj;
        }

        /// <summary>
        /// Maps every row through GetObjByLimittedDataReader. Only the columns selected by the SQL
        /// are copied onto each new entity.
        /// </summary>
        public static IEnumerable<T> SelectLimittedFromDB<T>(ICommonRepository<T> rep, string sql, string _connectionString, List<SqliteParameter> prmList = null)
        {
            List<T> resultList = new List<T>();
            using (var connection = new SqliteConnection(_connectionString))
            {
                connection.Open();
                using (var command = new SqliteCommand(sql, connection))
                {
                    if (prmList != null)
                    {
                        foreach (SqliteParameter prm in prmList)
                        {
                            if (prm.DbType == DbType.String && prm.Value != DBNull.Value)
                            {
                                // Bound parameters take the text as is while Filtering
                                prm.Value = prm.Value.ToString();
                            }

                            command.Parameters.Add(prm);
                        }
                    }

                    var reader = command.ExecuteReader();

                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            T resultObj = GetObjByLimittedDataReader<T>(reader, rep);
                            resultList.Add(resultObj);

                        }
                    }


                }
                connection.Close();
            }

            return resultList;
        }
        /// <summary>
        /// Collects the properties marked with LookupListPropertyAttribute, ordered by the
        /// attribute's _Order ascending. A null type gives an empty list.
        /// </summary>
        public static List<LookupListPropertyStruct> GetLookupListProperties(Type t)
        {
            List<LookupListPropertyStruct> resultList = new List<LookupListPropertyStruct>();
            if (t == null)
            {
                return resultList;
            }
            foreach (var pi in t.GetProperties())
            {
                var attribute = (Attribute)pi.GetCustomAttribute(typeof(LookupListPropertyAttribute));
                if (attribute != null)
                {
                    resultList.Add(new LookupListPropertyStruct(pi, (LookupListPropertyAttribute)attribute));
                }
            }

            // List.Sort is not stable, so properties that share the same _Order value may come
            // back in any relative order.
            resultList.Sort((x, y) => x._Order - y._Order);
            return resultList;
        }
        /// <summary>
        /// Works like GetLookupListProperties but for ManagerListPropertyAttribute, also sorted by
        /// _Order ascending.
        /// </summary>
        public static List<ManagerListPropertyStruct> GetManagerListProperties(Type t)
        {
            List<ManagerListPropertyStruct> resultList = new List<ManagerListPropertyStruct>();
            if (t == null)
            {
                return resultList;
            }
            foreach (var pi in t.GetProperties())
            {
                var attribute = (Attribute)pi.GetCustomAttribute(typeof(ManagerListPropertyAttribute));
                if (attribute != null)
                {
                    resultList.Add(new ManagerListPropertyStruct(pi, (Attribute)(ManagerListPropertyAttribute)attribute));
                }
            }
            resultList.Sort((x, y) => x._Order - y._Order);
            return resultList;
        }
        /// <summary>
        /// Returns the type's public properties in a new list, or an empty list for a null type.
        /// </summary>
        public static List<PropertyInfo> GetPropertyList(Type t)
        {
            List<PropertyInfo> resultList = new List<PropertyInfo>();
            if (t == null)
            {
                return resultList;
            }
            foreach (var pi in t.GetProperties())
            {
                resultList.Add(pi);
            }

            return resultList;
        }

        /// <summary>
        /// Reports whether Convert.ToInt32 accepts the text. A value outside the Int32 range such
        /// as "3000000000" throws and counts as false. A null string converts to 0 without
        /// throwing, so null counts as a number.
        /// </summary>
        private static bool IsNumber(string condition)
        {
            try
            {
                Convert.ToInt32(condition);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Streams rows through the caller's action instead of collecting them, passing
        /// otherActionArgs unchanged each time. Progress rises by percentageChangePerLine per row:
        /// with 5 per row, ten rows report 5, 10, ... 50, and then a final 100.
        /// </summary>
        public static void ExecuteActionPerRow(Action<IDataReader, object[]> JobToDo, object[] otherActionArgs, string sql, string _connectionString, List<SqliteParameter> prmList = null, int timeOut = 0, IProgressReporter reporter = null, int percentageChangePerLine = 0)
        {
            using (var connection = new SqliteConnection(_connectionString))
            {
                if (connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }
                var percentage = 0m;
                using (var command = new SqliteCommand(sql, connection))
                {
                    // A positive timeout is applied. Values above 32767 are then set back to 0,
                    // and zero or negative values keep the command's default.
                    if (timeOut > 0)
                    {
                        command.CommandTimeout = timeOut;
                    }
                    if (timeOut > 32767)
                    {
                        command.CommandTimeout = 0;
                    }
                    if (prmList != null)
                    {
                        foreach (SqliteParameter prm in prmList)
                        {

                            command.Parameters.Add(prm);
                        }
                    }

                    using (var reader = command.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                // Cancellation is checked before each row is processed. Rows
                                // already passed to the action stay processed, and the loop simply
                                // stops.
                                if (reporter != null && reporter.CancelPending)
                                {
                                    break;
                                }
                                JobToDo.Invoke(reader, otherActionArgs);

                                percentage += percentageChangePerLine;
                                // The running decimal total is truncated to int for each report.
                                reporter?.ReportProgress((int)percentage, 1, LineType.CurrentAction);
                            }
                        }
                        reader.DisposeAsync();
                    }
                }

                connection.Close();
                connection.Dispose();

                // 100 is reported after the loop even when it was cancelled or returned no rows.
                reporter?.ReportProgress(100, 1, LineType.CurrentAction);
            }
        }
        /// <summary>
        /// Opens the database in ReadWriteCreate mode, so SQLite creates the file when it is
        /// missing. It creates the parent directory first, since SQLite does not create folders.
        /// Failure is returned as false with the exception in exOut rather than thrown.
        /// </summary>
        public static bool CreateDataBaseFile(string filePath, string password, out Exception exOut)
        {
            exOut = null;
            try
            {
                var dirPath = Path.GetDirectoryName(filePath);
                // A bare file name has an empty directory part and is created relative to the
                // current working directory.
                if (!string.IsNullOrEmpty(dirPath) && !Directory.Exists(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                }

                SqliteConnectionStringBuilder connstr = new SqliteConnectionStringBuilder()
                {

                    DataSource = filePath,
                    Mode = SqliteOpenMode.ReadWriteCreate,
                    Password = password
                };
                using (var connection = new SqliteConnection(connstr.ToString()))
                {
                    {
                        connection.Open();
                        connection.Close();
                        return true;
                    }
                }


            }
            catch (Exception ex)
            {
                exOut = ex;
                return false;
            }
        }


        /// <summary>
        /// Returns an unopened connection, and the caller is responsible for disposing it.
        /// </summary>
        public static SqliteConnection GetConnectionObject(string _connectionString)
        {

            return new SqliteConnection(_connectionString);
        }

        /// <summary>
        /// Opens the connection synchronously if needed, then begins the transaction
        /// asynchronously. The returned transaction holds the only path back to this connection.
        /// </summary>
        public async static Task<DbTransaction> GetTransactionObjAsync(SqliteConnection cn)
        {

            if (cn.State != ConnectionState.Open)
            {
                cn.Open();
            }

            return await cn.BeginTransactionAsync();
        }
        /// <summary>
        /// Creates a new connection just for the transaction, so the caller must dispose the
        /// transaction's Connection when finished.
        /// </summary>
        public static Task<DbTransaction> GetTransactionObjAsync(string _connectionString)
        {

            return GetTransactionObjAsync(GetConnectionObject(_connectionString));
        }

        /// <summary>
        /// Unlike CommitTransaction, this passes the transaction straight through, so a null
        /// argument throws instead of being ignored.
        /// </summary>
        public static Task CommitTransactionAsync(DbTransaction transaction)
        {
            return transaction.CommitAsync();
        }

        /// <summary>
        /// Synchronous counterpart of GetTransactionObjAsync. Its result is what the transactional
        /// ExecuteNoneQuery overload expects.
        /// </summary>
        public static SqliteTransaction GetTransactionObj(SqliteConnection cn)
        {

            if (cn.State != ConnectionState.Open)
            {
                cn.Open();
            }

            return cn.BeginTransaction();
        }
        /// <summary>
        /// Like the async string overload, the connection created here belongs to the returned
        /// transaction and must be disposed by the caller through it.
        /// </summary>
        public static SqliteTransaction GetTransactionObj(string _connectionString)
        {

            return GetTransactionObj(GetConnectionObject(_connectionString));
        }

        /// <summary>
        /// Commits when given a transaction and does nothing for null. The transaction and its
        /// connection stay undisposed.
        /// </summary>
        public static void CommitTransaction(SqliteTransaction transaction)
        {
            if (transaction != null)
            {
                transaction.Commit();
            }

        }
    }
}
