/*
 * Static helpers that run SQL Server commands through Microsoft.Data.SqlClient and turn results
 * into objects, plus reflection helpers that build column lists, search conditions and property
 * lists from attributes. Each query method opens its own connection from a connection string that
 * first passes through FixConnectionTimeout. It adds the caller's SqlParameter objects to a new
 * command, sometimes rewriting their values first, and maps each row through a caller-supplied
 * delegate into a fully buffered list. The transaction helpers instead open a connection and begin
 * a transaction. The caller passes that transaction to the transactional ExecuteNoneQuery overload
 * and then commits it with CommitTransaction or CommitTransactionAsync.
 */
using Dapper;
using Microsoft.Data.SqlClient;

using ZalraVia.Conversions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Transactions;

namespace VelvaTor
{
    /// <summary>
    /// Class for sql server methods
    /// </summary>
    public static class SqlServer
    {
        /// <summary>
        /// Appends a 30-second connect timeout only when the string has no "Timeout" text anywhere,
        /// in any case. For example, "Server=a;Database=b" becomes "Server=a;Database=b;Connection
        /// Timeout=30;". A string already holding "Command Timeout=60" is returned unchanged,
        /// because the match is on the substring alone.
        /// </summary>
        static string FixConnectionTimeout(string _connectionString)
        {
            if (!_connectionString.Contains("Timeout", StringComparison.OrdinalIgnoreCase))
            {
                if (!_connectionString.EndsWith(";"))
                {
                    _connectionString += ";";
                }
                _connectionString+= "Connection Timeout=30;";
            }
            return _connectionString;
        }

        /// <summary>
        /// Return the T type object after reading from the datareader
        /// </summary>
        /// <typeparam name="T">Generic type for object</typeparam>
        /// <param name="GetObjByDataReader">method to parse an object from the datareader</param>
        /// <param name="sql">The sql statement to execute</param>
        /// <param name="prmList">Sql parameter list</param>
        /// <param name="timeOut">timeout for command</param>
        /// <returns></returns>
        public static IEnumerable<T> SelectFromDB<T>(Func<IDataReader, T> GetObjByDataReader, string sql, string _connectionString, List<SqlParameter> prmList = null, int timeOut=0)
        {
            // Rows are copied into this list before the connection closes, so enumerating the
            // returned value never touches the database.
            List<T> rList = new List<T>();

            using (SqlConnection sqlConnection = new SqlConnection(FixConnectionTimeout(_connectionString)))
            {
                sqlConnection.Open();
                using (SqlCommand command = new SqlCommand(sql, sqlConnection))
                {
                    // Zero or a negative value leaves the command's default timeout in place.
                    if (timeOut > 0)
                    {
                        command.CommandTimeout = timeOut;
                    }

                    // The caller's parameter objects are attached to this command and may have
                    // their Value replaced, so the passed list is changed by the call.
                    if (prmList != null)
                    {
                        foreach (SqlParameter s in prmList)
                        {
                            // Only NVarChar parameters whose value is not DBNull are converted
                            // with Extensions.ToString. A null Value also passes this test,
                            // because only DBNull is excluded.
                            if (s.SqlDbType == SqlDbType.NVarChar && s.Value != DBNull.Value)
                            {
                                s.Value = Extensions.ToString(s.Value, "", "");
                            }
                            command.Parameters.Add(s);
                        }
                    }
                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        {
                            // With no rows the loop is skipped and an empty list is returned,
                            // never null.
                            if (dr.HasRows)
                            {
                                while (dr.Read())
                                {
                                    // The delegate receives the live reader positioned on the
                                    // current row. It must read that row's columns and must not
                                    // advance the reader itself.
                                    var obj = GetObjByDataReader(dr);
                                    rList.Add(obj);
                                }
                            }
                            dr.DisposeAsync();
                        }
                    }
                    command.Dispose();
                }
                sqlConnection.Close();
                sqlConnection.Dispose();
            }
            return rList;
        }

        /// <summary>
        /// Async version of SelectFromDb
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="GetObjByDataReader"></param>
        /// <param name="sql"></param>
        /// <param name="prmList"></param>
        /// <param name="timeOut"></param>
        /// <returns></returns>
        public async static Task<IEnumerable<T>> SelectFromDB_Async<T>(Func<IDataReader, T> GetObjByDataReader, string sql, string _connectionString, List<SqlParameter> prmList = null, int timeOut = 0)
        {
            // Same flow as the synchronous SelectFromDB. Only executing the reader, reading rows
            // and disposing the reader are awaited; opening the connection and the mapping
            // delegate stay synchronous.
            List<T> rList = new List<T>();

            using (SqlConnection sqlConnection = new SqlConnection(FixConnectionTimeout(_connectionString)))
            {
                sqlConnection.Open();
                using (SqlCommand command = new SqlCommand(sql, sqlConnection))
                {
                    if (timeOut > 0)
                    {
                        command.CommandTimeout = timeOut;
                    }

                    if (prmList != null)
                    {
                        foreach (SqlParameter s in prmList)
                        {
                            if (s.SqlDbType == SqlDbType.NVarChar && s.Value != DBNull.Value)
                            {
                                s.Value = Extensions.ToString(s.Value, "", "");
                            }
                            command.Parameters.Add(s);
                        }
                    }
                    using (SqlDataReader dr = await command.ExecuteReaderAsync())
                    {
                        {
                            if (dr.HasRows)
                            {
                                while (await dr.ReadAsync())
                                {

                                    var obj = GetObjByDataReader(dr);
                                    rList.Add(obj);
                                }
                            }
                            await dr.DisposeAsync();
                        }
                    }
                    command.Dispose();
                }
                sqlConnection.Close();
                sqlConnection.Dispose();
            }
            return rList;
        }

        /// <summary>
        /// Return the T type object after reading from the datareader
        /// </summary>
        /// <typeparam name="T">Generic type for object</typeparam>
        /// <param name="GetObjByDataReader">method to parse an object from the datareader and few other parameters</param>
        /// <param name="sql">The sql statement to execute</param>
        /// <param name="prmList">Sql parameter list</param>
        /// <param name="timeOut">time out</param>
        /// <returns></returns>
        public static IEnumerable<T> SelectFromDB<T>(Func<IDataReader, bool, T> GetObjByDataReader, string sql, string _connectionString, List<SqlParameter> prmList = null, bool asEdited = false, int timeOut = 0)
            {
                // Same flow as the first SelectFromDB overload, except that the asEdited flag is
                // handed unchanged to the mapping delegate for every row.
                List<T> rList = new List<T>();

                using (SqlConnection sqlConnection = new SqlConnection(FixConnectionTimeout(_connectionString)))
                {
                    sqlConnection.Open();
                    using (SqlCommand command = new SqlCommand(sql, sqlConnection))
                    {
                        if (timeOut > 0)
                        {
                            command.CommandTimeout = timeOut;
                        }

                        if (prmList != null)
                        {
                            foreach (SqlParameter s in prmList)
                            {
                                if (s.SqlDbType == SqlDbType.NVarChar && s.Value != DBNull.Value)
                                {
                                    s.Value = Extensions.ToString(s.Value, "", "");
                                }
                                command.Parameters.Add(s);
                            }
                        }
                        using (SqlDataReader dr = command.ExecuteReader())
                        {

                            {
                                if (dr.HasRows)
                                {
                                    while (dr.Read())
                                    {
                                        var obj = GetObjByDataReader(dr, asEdited);
                                        rList.Add(obj);
                                    }
                                }
                                dr.Dispose();
                            }
                        }
                        command.Dispose();
                    }
                    sqlConnection.Close();
                    sqlConnection.Dispose();
                }
                return rList;
            }

        /// <summary>
        /// Return the T type object after reading from the datareader
        /// </summary>
        /// <typeparam name="T">Generic type for object</typeparam>
        /// <param name="GetObjByDataReader">method to parse an object from the datareader</param>
        /// <param name="sql">The sql statement to execute</param>
        /// <param name="prmList">Sql parameter list</param>
        /// <returns></returns>
        public static T SelectSingleObjectFromDB<T>(Func<IDataReader, T> GetObjByDataReader, string sql, string _connectionString, List<SqlParameter> prmList)
        {

            // Reads at most one row and always uses the command's default timeout, because this
            // method takes no timeout argument.
            using (SqlConnection sqlConnection = new SqlConnection(FixConnectionTimeout(_connectionString)))
            {

                sqlConnection.Open();
                using (SqlCommand command = new SqlCommand(sql, sqlConnection))
                {

                    if (prmList != null)
                    {
                        foreach (SqlParameter s in prmList)
                        {
                            if (s.SqlDbType == SqlDbType.NVarChar && s.Value != DBNull.Value)
                            {
                                s.Value = Extensions.ToString(s.Value, "", "");
                            }
                            command.Parameters.Add(s);
                        }
                    }
                    using (SqlDataReader dr = command.ExecuteReader())
                    {

                        {
                            // HasRows being true guarantees that the first Read succeeds. Any rows
                            // after the first are ignored.
                            if (dr.HasRows)
                            {
                                dr.Read();
                                // The object built from the first row is returned directly from
                                // inside the using blocks.
                                var obj = GetObjByDataReader(dr);
                                sqlConnection.Close();
                                dr.Dispose();
                                command.Dispose();
                                sqlConnection.Dispose();
                                return obj;
                            }
                        }
                        sqlConnection.Close();
                        dr.Dispose();
                        command.Dispose();
                        sqlConnection.Dispose();
                        // With no rows the result is default(T): null for reference types, or the
                        // zero value for value types.
                        return default(T);
                    }
                }
            }
        }

        /// <summary>
        /// Return List of the T type object after reading using dataset adapter and filling a datatable
        /// </summary>
        /// <typeparam name="T">Generic type for object</typeparam>
        /// <param name="GetObjByDataReader">method to parse an object from the datarow</param>
        /// <param name="sql">The sql statement to execute</param>
        /// <param name="prmList">Sql parameter list</param>
        /// <param name="timeOut">Timeout for the command</param>
        /// <returns></returns>
        public static IEnumerable<T> SelectFromDbByAdapter<T>(Func<DataRow, T> GetObjByDataReader, string sql, string _connectionString, List<SqlParameter> prmList = null, bool asEdited = false, int timeOut = 0)
        {
            // Unlike the reader-based methods, this one loads the whole result into a DataTable
            // through Select and maps rows afterwards. It therefore inherits Select's parameter
            // handling: null becomes DBNull, DateTime.MinValue or MaxValue becomes DBNull, and
            // String values are converted with ToString.
            List<T> rList = new List<T>();

            var dt = Select(sql, _connectionString, prmList, timeOut);

            foreach (DataRow dr in dt.Rows)
            {

                var obj = GetObjByDataReader(dr);
                rList.Add(obj);
            }

            return rList;
        }

        /// <summary>
        /// Runs a command that returns no rows on its own short-lived connection, after normalising
        /// parameter values.
        /// </summary>
        public static void ExecuteNoneQuery(string sql, string _connectionString, List<SqlParameter> prmList = null, int timeOut = 0)
        {
            try
            {
                using (SqlConnection sqlConnection = new SqlConnection(FixConnectionTimeout(_connectionString)))
                {
                    sqlConnection.Open();
                    using (SqlCommand command = new SqlCommand(sql, sqlConnection))
                    {
                        if (timeOut != 0)
                        {
                            command.CommandTimeout = timeOut;
                        }

                        if (prmList != null)
                        {
                            foreach (SqlParameter s in prmList)
                            {
                                // A parameter whose Value is null is treated by SqlClient as not
                                // supplied, so it is replaced with DBNull to send SQL NULL.
                                if (s.Value == null)
                                {
                                    s.Value = DBNull.Value;
                                }

                                // For DbType.DateTime parameters, the DateTime.MinValue and
                                // DateTime.MaxValue sentinels are sent as NULL. Any other
                                // non-DBNull value must be a boxed DateTime, or the cast below
                                // throws InvalidCastException.
                                if (s.DbType == DbType.DateTime && s.Value != DBNull.Value)
                                {
                                    DateTime prmValue = (DateTime)s.Value;
                                    
                                    if (prmValue == DateTime.MinValue || prmValue == DateTime.MaxValue)
                                    {
                                        s.Value = DBNull.Value;
                                    }
                                }
                                command.Parameters.Add(s);
                            }
                        }
                        command.ExecuteNonQuery();
                        command.Dispose();
                    }

                    sqlConnection.Close();
                    sqlConnection.Dispose();
                }
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// Execute sql without connection
        /// </summary>
        /// <param name="sql">The sql</param>
        /// <param name="transactionObj">Transaction object</param>
        /// <param name="prmList">Sql parameter list</param>
        /// <param name="timeOut">Timeout for the command</param>
        public static void ExecuteNoneQuery(string sql, SqlTransaction transactionObj, List<SqlParameter> prmList = null, int timeOut = 0)
        {
            // Requires a transaction, usually one from GetTransactionObj. Its connection is not
            // closed or disposed here, so the caller still owns both and must commit or roll back.
            if (transactionObj == null || transactionObj == null)
            {
                throw new Exception("Provided connection/transaction object is wrong format");
            }

            SqlTransaction trn = transactionObj;
            // SqlTransaction.Connection is null once the transaction has been committed or rolled
            // back, so only an active transaction works here.
            SqlConnection cn = trn.Connection;

            try
            {
                if (cn.State != ConnectionState.Open)
                {
                    cn.Open();
                }


                // SqlClient requires every command on a connection with a pending local
                // transaction to carry that transaction, so Transaction is set at construction.
                using (SqlCommand command = new SqlCommand(sql, cn) { Transaction = trn })
                {
                    if (timeOut != 0)
                    {
                        command.CommandTimeout = timeOut;
                    }

                    // Uses the same null and DateTime sentinel rules as the connection-string
                    // overload.
                    if (prmList != null)
                    {
                        foreach (SqlParameter s in prmList)
                        {
                            if (s.Value == null)
                            {
                                s.Value = DBNull.Value;
                            }

                            if (s.DbType == DbType.DateTime && s.Value != DBNull.Value)
                            {
                                DateTime prmValue = (DateTime)s.Value;
                                if (prmValue == DateTime.MinValue || prmValue == DateTime.MaxValue)
                                {
                                    s.Value = DBNull.Value;
                                }
                            }
                            command.Parameters.Add(s);
                        }
                    }
                    command.ExecuteNonQuery();
                    command.Dispose();
                }

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Execute any sql and return the first cell of the generated table
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="prmList">Sql parameter list</param>
        /// <param name="timeOut">Timeout for the command</param>
        /// <returns></returns>
        public static object ExecuteScalar(string sql, string _connectionString, List<SqlParameter> prmList = null, int timeOut = 0)
        {
            // Returns the first column of the first row. The result is null when no row comes back
            // and DBNull.Value when that cell is NULL.
            object result = null;

            using (SqlConnection sqlConnection = new SqlConnection(FixConnectionTimeout(_connectionString)))
            {
                sqlConnection.Open();
                using (SqlCommand command = new SqlCommand(sql, sqlConnection))
                {
                    if (timeOut != 0)
                    {
                        command.CommandTimeout = timeOut;
                    }

                    // Parameters are added exactly as given, with no null or DateTime
                    // normalisation.
                    if (prmList != null)
                    {
                        foreach (SqlParameter s in prmList)
                        {
                            command.Parameters.Add(s);
                        }
                    }
                    result = command.ExecuteScalar();

                    command.Dispose();
                }
                sqlConnection.Close();
                sqlConnection.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Fill Modifed Date and Modified By Userid values
        /// if Object is instance of IUserModificationSpecific
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="loggedinUserId"></param>
        public static void SetIUserModificationValues(Object obj, int loggedinUserId)
        {
            // Objects that do not implement the interface are left untouched without error. The
            // timestamp is taken in UTC.
            if (obj is EltaVik.Interfaces.IUserModificationSpecific)
            {
                EltaVik.Interfaces.IUserModificationSpecific uType = (EltaVik.Interfaces.IUserModificationSpecific)obj;

                uType.ModificationDate = DateTime.UtcNow;
                uType.ModifiedByUserId = loggedinUserId;
            }
        }

        /// <summary>
        /// Fill Creation Date and Created By Userid values
        /// if Object is instance of IUserCreationSpecific
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="loggedinUserId"></param>
        public static void SetIUserCreationValues(Object obj, int loggedinUserId)
        {
            // Same pattern as SetIUserModificationValues, but it fills the creation fields.
            if (obj is EltaVik.Interfaces.IUserCreationSpecific)
            {
                EltaVik.Interfaces.IUserCreationSpecific uType = (EltaVik.Interfaces.IUserCreationSpecific)obj;

                uType.CreationDate = DateTime.UtcNow;
                uType.CreatedByUserId = loggedinUserId;
            }
        }        

        /// <summary>
        /// Set any table's IsDefault value to 0. Generally used by repositories
        /// </summary>
        /// <param name="tableName"></param>
        public static void ClearIsDefault(string tableName, string _connectionString)
        {
            // The table name is placed into the statement as-is and the update has no WHERE
            // clause, so IsDefault is set to 0 on every row of that table.
            ExecuteNoneQuery(string.Format("update {0} set IsDefault=0", tableName),_connectionString);
        }

        /// <summary>
        /// Fill a datatable with the result of the sql
        /// </summary>
        /// <param name="sql">The sql statement to execute</param>
        /// <param name="prmList">Sql parameter list</param>
        /// <param name="timeOut">Timeout for the command</param>
        /// <returns></returns>
        public static DataTable Select(string sql, string _connectionString, List<SqlParameter> prmList = null, int timeOut = 0)
        {
            // Fills and returns a DataTable. With no rows, the table still gets the result's
            // columns but has no rows.
            DataTable dt = new DataTable();

            using (SqlConnection sqlConnection = new SqlConnection(FixConnectionTimeout(_connectionString)))
            {
                sqlConnection.Open();
                using (SqlCommand command = new SqlCommand(sql, sqlConnection))
                {
                    if (timeOut > 0)
                    {
                        command.CommandTimeout = timeOut;
                    }

                    if (prmList != null)
                    {
                        foreach (SqlParameter s in prmList)
                        {
                            if (s.Value == null)
                            {
                                s.Value = DBNull.Value;
                            }

                            // The DateTime sentinel rule applies first. Otherwise a DbType.String
                            // parameter's value is converted with ToString, so a non-string object
                            // is sent as its text form.
                            if (s.DbType == DbType.DateTime && s.Value != DBNull.Value)
                            {
                                DateTime prmValue = (DateTime)s.Value;
                                if (prmValue == DateTime.MinValue || prmValue == DateTime.MaxValue)
                                {
                                    s.Value = DBNull.Value;
                                }
                            }
                            else if (s.DbType == DbType.String && s.Value != DBNull.Value)
                            {
                                s.Value = s.Value.ToString();
                            }
                            command.Parameters.Add(s);
                        }
                    }

                    // Fill runs on the already open connection and leaves it open, so the Close
                    // call after it still applies.
                    SqlDataAdapter adapter = new SqlDataAdapter(command);
                    adapter.Fill(dt);
                    command.Dispose();
                }
                sqlConnection.Close();
                sqlConnection.Dispose();
            }
            return dt;
        }

        /// <summary>
        /// Return search condition for a object based on the given objType
        /// </summary>
        /// <param name="objType"></param>
        /// <param name="searchKey"></param>
        /// <returns></returns>
        public static string GetSearchCondition(Type objType, string searchKey)
        {
            // Builds an OR-joined SQL condition over the properties that carry
            // SearchPropertyAttribute, in reflection order. It returns "" when no property
            // qualifies.
            string condition = "";
            // Single quotes are doubled so the key fits inside the quoted SQL literals built
            // below. A null key becomes "".
            searchKey = searchKey?.Replace("'", "''") ?? "";
            // Only a key that parses as an Int32 counts as a number. For example, "42" matches,
            // while "4.2" and "3000000000" do not.
            bool isNumber = !string.IsNullOrEmpty(searchKey) && IsNumber(searchKey);

            PropertyInfo[] properties = objType.GetProperties();

            foreach (var prop in properties)
            {
                var searchAttr = prop.GetCustomAttribute(typeof(EltaVik.Attributes.SearchPropertyAttribute));

                if (searchAttr != null)
                {
                    // Skips the property named after the type plus "Id" (for example CustomerId on
                    // Customer) whenever the type also has a Number property.
                    if (!(prop.Name == objType.Name + "Id" && objType.GetProperty("Number") != null))
                    {
                        // For strings, each space becomes a wildcard. Example: key "ab c" on Name
                        // gives "Name like '%ab%c%'". An empty key gives "like '%%'".
                        if (prop.PropertyType == typeof(string))
                        {
                            if (condition != "")
                                condition += (string.Format(" or {0} like '%{1}%'", prop.Name, searchKey.Replace(" ", "%").Replace("%%", "%")));
                            else
                                condition += (string.Format("{0} like '%{1}%'", prop.Name, searchKey.Replace(" ", "%").Replace("%%", "%")));
                        }

                        // Numeric properties (int, decimal, float) compare exactly when the key is
                        // an integer. Example: key "42" on Price gives "Price = 42".
                        if ((prop.PropertyType == typeof(int) || prop.PropertyType == typeof(decimal) || prop.PropertyType == typeof(float)) & isNumber)
                        {
                            if (condition != "")
                                condition += (string.Format(" or {0} = {1}", prop.Name, searchKey));
                            else
                                condition += (string.Format("{0} = {1}", prop.Name, searchKey));
                        }
                        else if (prop.PropertyType == typeof(int) || prop.PropertyType == typeof(decimal) || prop.PropertyType == typeof(float))
                        {
                            // A non-integer key matches numeric properties as text instead.
                            // Example: key "1.5" gives "Cast(Price as nvarchar) like '%1.5%'".
                            // Properties of other types, such as DateTime or bool, add nothing.
                            if (!isNumber)
                            {
                                if (condition != "")
                                    condition += (string.Format(" or Cast({0} as nvarchar) like '%{1}%'", prop.Name, searchKey.Replace(" ", "%").Replace("%%", "%")));
                                else
                                    condition += (string.Format(" Cast({0} as nvarchar) like '%{1}%'", prop.Name, searchKey.Replace(" ", "%").Replace("%%", "%")));
                            }
                        }
                    }
                }
            }

            return condition;
        }

        /// <summary>
        /// Find out all list of properties which have the given attribute type
        /// </summary>
        /// <param name="attributeType">Attribute type for which list is prepared</param>
        /// <param name="objType">Object type to inspect</param>
        /// <returns></returns>
        public static string GetColumnListByAttribute(Type attributeType, Type objType)
        {
            // Returns the names of properties carrying the attribute as one comma-separated
            // string, for example "Id, Name", or "" when none carries it. Property names are used
            // as column names.
            string columnNames = "";

            PropertyInfo[] properties = objType.GetProperties();

            foreach (PropertyInfo prop in properties)
            {
                var firstAttr = prop.GetCustomAttribute(attributeType);
                if (firstAttr != null)
                {
                    if (columnNames == "")
                    {
                        columnNames = columnNames + prop.Name;
                    }
                    else
                    {
                        columnNames = columnNames + ", " + prop.Name;
                    }
                }
            }
            return columnNames;
        }

        /// <summary>
        /// Returns the instance of the T object using datareader and the properties set in the T object
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dr"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static T GetObjByLimittedDataReader<T>(IDataReader dr, RhoLogic.Interfaces.ICommonRepository<T> rep)
        {
            // Starts from the repository's empty entity and overwrites only the properties that
            // match a result column by exact name. Properties with no column keep the empty
            // entity's values.
            var obj = rep.GetEmptyEntity();
            var t = obj.GetType();

            for (int i = 0; i < dr.FieldCount; i++)
            {
                var fld = dr.GetName(i);

                // Columns with no matching public property are ignored.
                var prop = t.GetProperty(fld);
                if (prop != null)
                {
                    // Only string, int, decimal, DateTime and bool properties are assigned, each
                    // through an Extensions conversion. Properties of other types, including
                    // nullable ones, are left as they were.
                    if (prop.PropertyType == typeof(string))
                    {

                        prop.SetValue(obj, Extensions.ToString(dr[prop.Name]));
                    }
                    else if (prop.PropertyType == typeof(int))
                    {
                        prop.SetValue(obj, Extensions.ToInt(dr[prop.Name]));
                    }
                    else if (prop.PropertyType == typeof(decimal))
                    {
                        prop.SetValue(obj, Extensions.ToDecimal(dr[prop.Name]));
                    }
                    else if (prop.PropertyType == typeof(DateTime))
                    {
                        prop.SetValue(obj, Extensions.ToDateTime(dr[prop.Name], DateTime.UtcNow));
                    }
                    else if (prop.PropertyType == typeof(bool))
                    {
                        prop.SetValue(obj, Extensions.ToBooleanFromDatabase(dr[prop.Name]));
                    }
                }
            }
            return obj;
        }

        /// <summary>
        /// Returns IEnumerable object using the repository, sql and parameter list
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="rep"></param>
        /// <param name="sql"></param>
        /// <param name="prmList"></param>
        /// <returns></returns>
        public static IEnumerable<T> SelectLimittedFromDB<T>(RhoLogic.Interfaces.ICommonRepository<T> rep, string sql, string _connectionString, List<SqlParameter> prmList = null)
        {
            // Maps each row through GetObjByLimittedDataReader, so the SQL only needs to select
            // the columns the caller wants filled. No timeout argument exists, so the default
            // command timeout applies.
            List<T> rList = new List<T>();

            using (SqlConnection sqlConnection = new SqlConnection(FixConnectionTimeout(_connectionString)))
            {
                sqlConnection.Open();
                using (SqlCommand command = new SqlCommand(sql, sqlConnection))
                {
                    try
                    {
                        if (prmList != null)
                        {
                            foreach (SqlParameter s in prmList)
                            {
                                // Here NVarChar values are converted with plain ToString rather
                                // than Extensions.ToString.
                                if (s.SqlDbType == SqlDbType.NVarChar && s.Value != System.DBNull.Value)
                                {
                                    s.Value = s.Value.ToString();
                                }
                                command.Parameters.Add(s);
                            }
                        }
                        using (SqlDataReader dr = command.ExecuteReader())
                        {
                            {
                                if (dr.HasRows)
                                {
                                    while (dr.Read())
                                    {
                                        var obj = GetObjByLimittedDataReader(dr, rep);
                                        rList.Add(obj);
                                    }
                                }
                                dr.Dispose();
                            }
                        }
                        command.Dispose();
                    }
                    finally
                    {
                        // The finally block closes and disposes the connection even when reading
                        // or mapping throws. The exception still propagates.
                        if (sqlConnection.State != System.Data.ConnectionState.Closed)
                        {
                            sqlConnection.Close();
                        }
                        sqlConnection?.Dispose();
                    }
                }
            }

            return rList;
        }

        /// <summary>
        /// Returns the list of LookupListPropertyStruct objects taken from the given type.
        /// Only takes objects having LookupListPropertyAttribute
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static List<EltaVik.LookupListPropertyStruct> GetLookupListProperties(Type t)
        {
            // Returns an empty list for a null type. Otherwise it returns one entry per public
            // property carrying LookupListPropertyAttribute.
            List<EltaVik.LookupListPropertyStruct> lkList = new List<EltaVik.LookupListPropertyStruct>();

            if (t == null)
            {
                return lkList;
            }

            var props = t.GetProperties();

            foreach (var prop in props)
            {
                var lkAttr = prop.GetCustomAttribute(typeof(EltaVik.Attributes.LookupListPropertyAttribute));
                if (lkAttr != null)
                {
                    lkList.Add(new EltaVik.LookupListPropertyStruct(prop, (EltaVik.Attributes.LookupListPropertyAttribute)lkAttr));
                }
            }

            // Sorted by ascending _Order. List.Sort is not stable, so entries with equal _Order
            // may come back in any relative order.
            lkList.Sort((x, y) => x._Order - y._Order);

            return lkList;
        }



        /// <summary>
        /// Returns the list of ManagerListPropertyStruct objects taken from the given type.
        /// Only takes objects having ManagerListPropertyAttribute
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static List<EltaVik.ManagerListPropertyStruct> GetManagerListProperties(Type t)
        {
            // Same as GetLookupListProperties, but it selects properties carrying
            // ManagerListPropertyAttribute.
            List<EltaVik.ManagerListPropertyStruct> lkList = new List<EltaVik.ManagerListPropertyStruct>();

            if (t == null)
            {
                return lkList;
            }

            var props = t.GetProperties();

            foreach (var prop in props)
            {
                var lkAttr = prop.GetCustomAttribute(typeof(EltaVik.Attributes.ManagerListPropertyAttribute));
                if (lkAttr != null)
                {
                    lkList.Add(new EltaVik.ManagerListPropertyStruct(prop, (EltaVik.Attributes.ManagerListPropertyAttribute)lkAttr));
                }
            }

            lkList.Sort((x, y) => x._Order - y._Order);

            return lkList;
        }

        /// <summary>
        /// Returns the list of PopertyInfo objects taken from the given type.
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static List<PropertyInfo> GetPropertyList(Type t)
        {
            // Copies every public property of the type into a new list. A null type gives an empty
            // list.
            List<PropertyInfo> lkList = new List<PropertyInfo>();

            if (t == null)
            {
                return lkList;
            }

            var props = t.GetProperties();

            foreach (var prop in props)
            {
                lkList.Add(prop);
            }
            return lkList;
        }

        /// <summary>
        /// Determine if the value of a string can be identified as number
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        private static bool IsNumber(string condition)
        {
            // Convert.ToInt32 parses with the current culture and accepts a sign and surrounding
            // whitespace. A null string converts to 0 and would count as a number, which is why
            // GetSearchCondition checks for null or empty first.
            try
            {
                var result = Convert.ToInt32(condition);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Select an object list from DB with a stored procedure
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="GetObjByDataRow"></param>
        /// <param name="sp"></param>
        /// <param name="prmList"></param>
        /// <param name="timeOut"></param>
        /// <returns></returns>
        public static IEnumerable<T> SelectSPFromDB<T>(Func<DataRow, T> GetObjByDataRow, string sp, string _connectionString, List<SqlParameter> prmList = null, int timeOut = 0)
        {
            // The name is executed as a stored procedure. Parameters are added without
            // normalisation, and the full result is loaded into a DataTable before mapping.
            using (SqlConnection sqlConnection = new SqlConnection(FixConnectionTimeout(_connectionString)))
            {
                // A newly created connection is always Closed, so this always opens it.
                if (sqlConnection.State == ConnectionState.Closed)
                {
                    sqlConnection.Open();
                }

                using (SqlCommand command = new SqlCommand(sp, sqlConnection) { CommandType = CommandType.StoredProcedure })
                {
                    if (timeOut > 0)
                    {
                        command.CommandTimeout = timeOut;
                    }
                    if (prmList != null)
                    {
                        foreach (SqlParameter s in prmList)
                        {
                            command.Parameters.Add(s);
                        }
                    }

                    List<T> rList = new List<T>();

                    using (SqlDataAdapter sda = new SqlDataAdapter(command))
                    {
                        DataTable dt = new DataTable();

                        try
                        {
                            sda.Fill(dt);

                            foreach (DataRow row in dt.Rows)
                            {
                                rList.Add(GetObjByDataRow(row));
                            }
                            return rList;
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                        finally
                        {
                            // Closes the connection whether Fill or a mapping call succeeded or
                            // threw. The using block then disposes it.
                            if (sqlConnection.State == ConnectionState.Open)
                            {
                                sqlConnection.Close();
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Executes the delegate action with the datareader, one row at a time.
        /// Can be used when only some operation is to be done.
        /// Can not be used when something is to be returned.
        /// </summary>
        /// <param name="JobToDo">The action to be done</param>
        /// <param name="sql">Sql to be executed</param>
        /// <param name="prmList">Perameter list for the sql</param>
        /// <param name="timeOut">Time out for the sql execution</param>
        /// <param name="reporter">Progress report instance</param>
        /// <param name="percentageChangePerLine">Change in progress percentage</param>
        public static void ExecuteActionPerRow(Action<IDataReader, object[]> JobToDo, object[] otherActionArgs,
            string sql, string _connectionString, List<SqlParameter> prmList = null, int timeOut = 0, CaldeNor.IProgressReporter reporter = null, int percentageChangePerLine = 0)
        {
            // Streams rows to JobToDo one at a time without collecting results. It optionally
            // reports progress and stops early on cancellation.
            using (SqlConnection sqlConnection = new SqlConnection(FixConnectionTimeout(_connectionString)))
            {
                if (sqlConnection.State == ConnectionState.Closed)
                {
                    sqlConnection.Open();
                }

                decimal totalProgress = 0;

                using (SqlCommand command = new SqlCommand(sql, sqlConnection))
                {

                    if (timeOut > 0)
                    {
                        command.CommandTimeout = timeOut;
                    }
                    // Timeouts above 32767 seconds become 0, which SqlCommand treats as no limit.
                    // Example: 600 stays 600, while 40000 becomes 0.
                    if (timeOut > Int16.MaxValue)
                    {
                        command.CommandTimeout = 0;
                    }

                    if (prmList != null)
                    {
                        foreach (SqlParameter s in prmList)
                        {
                            command.Parameters.Add(s);
                        }
                    }

                    using (SqlDataReader dr = command.ExecuteReader())
                    {                        

                        {
                            if (dr.HasRows)
                            {
                                while (dr.Read())
                                {
                                    if (reporter != null)
                                    {
                                        // Cancellation is checked before each row. Breaking leaves
                                        // the remaining rows unread, and the final 100% report
                                        // still follows.
                                        if (reporter.CancelPending)
                                        {
                                            break;
                                        }
                                    }

                                    // JobToDo gets the live reader on the current row and the
                                    // otherActionArgs array exactly as passed.
                                    JobToDo(dr, otherActionArgs);

                                    // Progress grows by a fixed amount per row and is truncated to
                                    // int when reported. Example: a step of 2 over 30 rows reports
                                    // 2, 4, ... 60, then 100 at the end.
                                    totalProgress += percentageChangePerLine;
                                    
                                    if (reporter != null)
                                    {
                                        reporter.ReportProgress((int)totalProgress, 1, CaldeNor.LineType.Line4);
                                    }
                                }
                            }
                            dr.Dispose();
                        }
                    }
                    command.Dispose();
                }
                sqlConnection.Close();
                sqlConnection.Dispose();
                // Reports 100 after a normal finish or a cancellation. It is not reached if the
                // query or JobToDo throws.
                if (reporter != null)
                {
                    reporter.ReportProgress(100, 1, CaldeNor.LineType.Line4);
                }
            }
        }

        /// <summary>
        /// Returns an unopened connection that the caller owns and must dispose.
        /// </summary>
        public static SqlConnection GetConnectionObject(string _connectionString)
        {
            return new SqlConnection(FixConnectionTimeout(_connectionString));
        }

        /// <summary>
        /// Opens the connection synchronously if needed, then begins the transaction
        /// asynchronously. The transaction keeps a reference to the connection, which stays open
        /// for the caller.
        /// </summary>
        public async static Task<System.Data.Common.DbTransaction> GetTransactionObjAsync(SqlConnection cn)
        {
            if (cn.State != ConnectionState.Open)
            {
                cn.Open();
            }
            return await cn.BeginTransactionAsync();
        }

        /// <summary>
        /// Creates a new connection that is reachable only through the returned transaction's
        /// Connection property.
        /// </summary>
        public static Task<System.Data.Common.DbTransaction> GetTransactionObjAsync(string _connectionString)
        {
            var cn= GetConnectionObject(_connectionString);
            return GetTransactionObjAsync(cn);
        }

        /// <summary>
        /// No null check is made here, unlike the synchronous CommitTransaction. The connection
        /// stays open after the commit.
        /// </summary>
        public static Task CommitTransactionAsync(System.Data.Common.DbTransaction transaction)
        {
            return transaction.CommitAsync();
        }

        /// <summary>
        /// Synchronous counterpart of GetTransactionObjAsync. Its SqlTransaction is what the
        /// transactional ExecuteNoneQuery overload expects.
        /// </summary>
        public static SqlTransaction GetTransactionObj(SqlConnection cn)
        {
            if (cn.State != ConnectionState.Open)
            {
                cn.Open();
            }
            return cn.BeginTransaction();
        }

        /// <summary>
        /// As with the async version, the new connection is owned by whoever holds the returned
        /// transaction.
        /// </summary>
        public static SqlTransaction GetTransactionObj(string _connectionString)
        {
            var cn = GetConnectionObject(_connectionString);
            return GetTransactionObj(cn);
        }


        /// <summary>
        /// A null transaction is ignored. Committing leaves the transaction's connection open for
        /// the caller to close.
        /// </summary>
        public static void CommitTransaction(System.Data.Common.DbTransaction transaction)
        {
            if (transaction != null)
            {
                transaction.Commit();
            }
        }
    }
}
