/*
 * Runs SQL against MySQL through MySql.Data and turns results into objects for the application's
 * repositories. Most helpers open their own connection from a connection string, strip square
 * brackets from the SQL text and add the caller's parameters, some after normalizing their values.
 * Each result row is then mapped by a caller-supplied delegate or onto a repository's empty
 * entity. Reader-based helpers stream rows one at a time, while Select and the helpers built on it
 * load the whole result into a DataTable first. One ExecuteNoneQuery overload runs on an existing
 * MySqlTransaction; the transaction helpers at the end create such transactions and leave their
 * connections and commit to the caller. Reflection helpers build search conditions and column
 * lists from attribute-marked properties and stamp audit fields.
 */
using Common_AppLayer;
using Common_AppLayer.Attributes;
using Common_AppLayer.Interfaces;
using Common_Extensions.Conversions;
using Common_Logic.Interfaces;
using Common_ProgressReport;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Threading.Tasks;

namespace Common_DbCommands
{
    public static class MySqlServer
    {
        #region Select
        /// <summary>
        /// Streams a query and returns one object per row, in reader order. The connection, command
        /// and reader all live only inside this call, so the delegate must copy what it needs out
        /// of the reader before returning. An empty result gives an empty list, never null.
        /// </summary>
        public static IEnumerable<T> SelectFromDB<T>(Func<IDataReader, T> GetObjByDataReader, string sql, string _connectionString, List<MySqlParameter> prmList = null, int timeOut = 0)
        {
            // Every '[' and ']' in the text is removed, including any inside string literals, so
            // bracket-quoted identifiers run on MySQL and literal bracket characters must be sent
            // as parameter values.
            sql = sql.Replace("[", "").Replace("]", ""); ;
            List<T> lst = new List<T>();
            using (MySqlConnection cn = new MySqlConnection(_connectionString))
            {
                cn.Open();
                using (MySqlCommand cmd = new MySqlCommand(sql, cn)) //createing sqlcommand and passing query we want to execute
                {
                    // A timeOut of zero or below keeps the driver's default command timeout.
                    if (timeOut > 0) cmd.CommandTimeout = timeOut;
                    if (prmList != null)
                    {
                        foreach (MySqlParameter prm in prmList)
                        {
                            // Only parameters typed VarString, String or VarChar with a non-DBNull
                            // value are rewritten, via the ToString("") conversion. The caller's
                            // parameter objects are changed in place, so the caller sees the new
                            // values after the call.
                            if (((prm.MySqlDbType == MySqlDbType.VarString || prm.MySqlDbType == MySqlDbType.String || prm.MySqlDbType == MySqlDbType.VarChar)) && prm.Value != DBNull.Value) prm.Value = prm.Value.ToString("");
                            cmd.Parameters.Add(prm);
                        }
                    }
                    using (MySqlDataReader dr = cmd.ExecuteReader()) //creating data reader by using command's executereader method.
                    {
                        if (dr.HasRows)
                        {
                            while (dr.Read()) //Advances the data reader to the next record.
                            {
                                // The delegate is called once per row while the reader sits on
                                // that row.
                                T obj = GetObjByDataReader(dr);
                                lst.Add(obj);
                            }
                        }
                        dr.Dispose();
                    }
                    cmd.Dispose();
                }
                cn.Close();
                cn.Dispose();
            }
            return lst;
        }
        /// <summary>
        /// Async counterpart of SelectFromDB. The connection is still opened synchronously; only
        /// executing the reader and advancing it are awaited, and the mapping delegate itself is
        /// synchronous.
        /// </summary>
        public static async Task<IEnumerable<T>> SelectFromDB_Async<T>(Func<IDataReader, T> GetObjByDataReader, string sql, string _connectionString, List<MySqlParameter> prmList = null, int timeOut = 0)
        {
            sql = sql.Replace("[", "").Replace("]", ""); ;
            List<T> rList = new List<T>();
            using (MySqlConnection sqlConnection = new MySqlConnection(_connectionString))
            {
                sqlConnection.Open();
                using (MySqlCommand command = new MySqlCommand(sql, sqlConnection))
                {
                    if (timeOut > 0) command.CommandTimeout = timeOut;
                    if (prmList != null)
                    {
                        foreach (MySqlParameter prm in prmList)
                        {
                            if (((prm.MySqlDbType == MySqlDbType.VarString || prm.MySqlDbType == MySqlDbType.String || prm.MySqlDbType == MySqlDbType.VarChar)) && prm.Value != DBNull.Value) prm.Value = prm.Value.ToString("");
                            command.Parameters.Add(prm);
                        }
                    }
                    using (var dr = await command.ExecuteReaderAsync())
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
                    command.Dispose();
                }
                sqlConnection.Close();
                sqlConnection.Dispose();
            }
            return rList;
        }
        /// <summary>
        /// Same flow as the first SelectFromDB, except the caller's asEdited flag is handed
        /// unchanged to the delegate for every row.
        /// </summary>
        public static IEnumerable<T> SelectFromDB<T>(Func<IDataReader, bool, T> GetObjByDataReader,
            string sql, string _connectionString, List<MySqlParameter> prmList = null, bool asEdited = false, int timeOut = 0)
        {
            sql = sql.Replace("[", "").Replace("]", ""); ;
            List<T> lst = new List<T>();
            using (MySqlConnection cn = new MySqlConnection(_connectionString))
            {
                cn.Open();
                using (MySqlCommand cmd = new MySqlCommand(sql, cn)) //createing sqlcommand and passing query we want to execute
                {
                    if (timeOut > 0) cmd.CommandTimeout = timeOut;
                    if (prmList != null)
                    {
                        foreach (MySqlParameter prm in prmList)
                        {
                            if (((prm.MySqlDbType == MySqlDbType.VarString || prm.MySqlDbType == MySqlDbType.String || prm.MySqlDbType == MySqlDbType.VarChar)) && prm.Value != DBNull.Value) prm.Value = prm.Value.ToString("");
                            cmd.Parameters.Add(prm);
                        }
                    }
                    using (MySqlDataReader dr = cmd.ExecuteReader()) //creating data reader by using command's executereader method.
                    {
                        if (dr.HasRows)
                        {
                            while (dr.Read()) //Advances the data reader to the next record.
                            {
                                T obj = GetObjByDataReader(dr, asEdited);
                                lst.Add(obj);
                            }
                        }
                        dr.Dispose();
                    }
                    cmd.Dispose();
                }
                cn.Close();
                cn.Dispose();
            }
            return lst;
        }
        /// <summary>
        /// Returns the object mapped from the first row only; any further rows are ignored. When
        /// the query returns no rows the result is default(T), which is null for reference types
        /// and zero-like for value types. This overload takes no timeout, so the driver default
        /// applies.
        /// </summary>
        public static T SelectSingleObjectFromDB<T>(Func<IDataReader, T> GetObjByDataReader, string sql, string _connectionString, List<MySqlParameter> prmList)
        {
            sql = sql.Replace("[", "").Replace("]", ""); ;
            using (MySqlConnection cn = new MySqlConnection(_connectionString))
            {
                cn.Open();
                using (MySqlCommand cmd = new MySqlCommand(sql, cn)) //createing sqlcommand and passing query we want to execute
                {
                    if (prmList != null)
                    {
                        foreach (MySqlParameter prm in prmList)
                        {
                            if (((prm.MySqlDbType == MySqlDbType.VarString || prm.MySqlDbType == MySqlDbType.String || prm.MySqlDbType == MySqlDbType.VarChar)) && prm.Value != DBNull.Value) prm.Value = prm.Value.ToString("");
                            cmd.Parameters.Add(prm);
                        }
                    }
                    using (MySqlDataReader dr = cmd.ExecuteReader()) //creating data reader by using command's executereader method.
                    {
                        if (dr.HasRows)
                        {
                            // Read is called once here, and HasRows was true, so the reader is
                            // positioned on the first row before mapping.
                            dr.Read();//Advances the data reader to the next record.
                            var obj = GetObjByDataReader(dr);
                            cn.Close();
                            dr.Dispose();
                            cmd.Dispose();
                            cn.Dispose();
                            return obj;
                        }
                        else
                        {
                            cn.Close();
                            dr.Dispose();
                            cmd.Dispose();
                            cn.Dispose();
                            return default;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Buffers the full result through Select, which also normalizes null and DateTime
        /// parameter values, then maps each DataRow. Unlike the reader overloads, the delegate
        /// receives a detached row and can be called after the connection is closed.
        /// </summary>
        public static IEnumerable<T> SelectFromDbByAdapter<T>(Func<DataRow, T> GetObjByDataReader, string sql, string _connectionString, List<MySqlParameter> prmList = null, bool asEdited = false, int timeOut = 0)
        {
            sql = sql.Replace("[", "").Replace("]", ""); ;
            List<T> lst = new List<T>();
            var tbl = Select(sql, _connectionString, prmList, timeOut);
            foreach (DataRow dr in tbl.Rows)
            {
                T obj = GetObjByDataReader(dr);
                lst.Add(obj);
            }
            return lst;
        }
        #endregion

        #region Execute
        /// <summary>
        /// Runs a statement on its own short-lived connection. Before a parameter is added, a null
        /// value becomes DBNull, and a DbType.DateTime value equal to DateTime.MinValue or
        /// DateTime.MaxValue is also sent as DBNull, so those sentinel dates are stored as SQL
        /// NULL.
        /// </summary>
        public static void ExecuteNoneQuery(string sql, string _connectionString, List<MySqlParameter> prmList = null)
        {
            sql = sql.Replace("[", "").Replace("]", ""); ;
            List<object> lst = new List<object>();
            try
            {
                using (MySqlConnection cn = new MySqlConnection(_connectionString))
                {
                    cn.Open();
                    using (MySqlCommand cmd = new MySqlCommand(sql, cn)) //createing sqlcommand and passing query we want to execute
                    {
                        if (prmList != null)
                        {
                            foreach (MySqlParameter prm in prmList)
                            {
                                if (prm.Value == null) prm.Value = DBNull.Value;
                                if (prm.DbType == DbType.DateTime && prm.Value != DBNull.Value)
                                {
                                    // A parameter declared DbType.DateTime must hold a DateTime or
                                    // DBNull; any other value type makes this unboxing cast throw
                                    // InvalidCastException.
                                    var dt = (DateTime)prm.Value;
                                    if (dt == DateTime.MinValue || dt == DateTime.MaxValue) prm.Value = DBNull.Value;
                                }
                                cmd.Parameters.Add(prm);
                            }
                        }
                        cmd.ExecuteNonQuery();
                        cmd.Dispose();
                    }
                    cn.Close();
                    cn.Dispose();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Runs a statement inside the caller's transaction, on the transaction's own connection.
        /// The connection is opened if needed but never closed or disposed here. Committing or
        /// rolling back, and disposing, stay with the caller (see CommitTransaction).
        /// </summary>
        public static void ExecuteNoneQuery(string sql, MySqlTransaction transactionObj, List<MySqlParameter> prmList = null)
        {
            // A null transaction is rejected before its Connection is read.
            if (transactionObj == null || transactionObj == null) throw new Exception("Provided connection/transaction object is wrong format");
            var transaction = transactionObj;
            var cn = transaction.Connection;
            sql = sql.Replace("[", "").Replace("]", ""); ;
            try
            {
                if (cn.State != ConnectionState.Open) cn.Open();
                using (MySqlCommand cmd = new MySqlCommand(sql, cn) { Transaction = transaction }) //createing sqlcommand and passing query we want to execute
                {
                    if (prmList != null)
                    {
                        foreach (MySqlParameter prm in prmList)
                        {
                            if (prm.Value == null) prm.Value = DBNull.Value;
                            if (prm.DbType == DbType.DateTime && prm.Value != DBNull.Value)
                            {
                                var dt = (DateTime)prm.Value;
                                if (dt == DateTime.MinValue || dt == DateTime.MaxValue) prm.Value = DBNull.Value;
                            }
                            cmd.Parameters.Add(prm);
                        }
                    }
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Returns the first column of the first row. The value is null when there are no rows and
        /// DBNull when that column is SQL NULL. Set removeBrackets to false to keep bracket
        /// characters in the SQL. Parameters are added as given, with none of the null or date
        /// normalization the other helpers apply.
        /// </summary>
        public static object ExecuteScalar(string sql, string _connectionString, List<MySqlParameter> prmList = null, bool removeBrackets = true)
        {
            if (removeBrackets) sql = sql.Replace("[", "").Replace("]", ""); ;
            object rObj = null;
            List<object> lst = new List<object>();
            using (MySqlConnection cn = new MySqlConnection(_connectionString))
            {
                cn.Open();
                using (MySqlCommand cmd = new MySqlCommand(sql, cn)) //createing sqlcommand and passing query we want to execute
                {
                    if (prmList != null)
                    {
                        foreach (MySqlParameter prm in prmList)
                            cmd.Parameters.Add(prm);
                    }
                    rObj = (cmd.ExecuteScalar());
                    cmd.Dispose();
                }
                cn.Close();
                cn.Dispose();
            }
            return rObj;
        }
        #endregion

        #region Get & Set properties

        /// <summary>
        /// Sets ModificationDate to local DateTime.Now and ModifiedByUserId to the given id, but
        /// only when obj implements IUserModificationSpecific; any other object, including null, is
        /// left untouched without error.
        /// </summary>
        public static void SetIUserModificationValues(object obj, int loggedinUserId)
        {
            if (obj is IUserModificationSpecific)
            {
                Type RocT = obj.GetType();
                var iUserM = (IUserModificationSpecific)obj;
                iUserM.ModificationDate = DateTime.Now;
                iUserM.ModifiedByUserId = loggedinUserId;
            }
        }

        /// <summary>
        /// Creation-time counterpart: stamps CreationDate with local DateTime.Now and
        /// CreatedByUserId for IUserCreationSpecific objects only, and ignores everything else.
        /// </summary>
        public static void SetIUserCreationValues(object obj, int loggedinUserId)
        {
            if (obj is IUserCreationSpecific)
            {
                Type RocT = obj.GetType();
                var iUserM = (IUserCreationSpecific)obj;
                iUserM.CreationDate = DateTime.Now;
                iUserM.CreatedByUserId = loggedinUserId;
            }
        }


        #endregion

        #region General Table properties
        /// <summary>
        /// Sets IsDefault to 0 on every row of the named table, since the statement has no WHERE
        /// clause. The name is placed straight into the SQL text, so it must be a real table name;
        /// any brackets around it are stripped by ExecuteNoneQuery.
        /// </summary>
        public static void ClearIsDefault(string tableName, string _connectionString)
        {
            var cmd = string.Format("update {0} set IsDefault=0", tableName);
            ExecuteNoneQuery(cmd, _connectionString);
        }

        #endregion

        #region common repository method's helper
        /// <summary>
        /// Buffers the full result of a query into a new DataTable. When no rows match, the table
        /// still has the result's columns but no rows. Parameter values are normalized: null
        /// becomes DBNull, DateTime.MinValue and DateTime.MaxValue become DBNull, and DbType.String
        /// values are replaced by their ToString() text.
        /// </summary>
        public static DataTable Select(string sql, string _connectionString, List<MySqlParameter> prmList = null, int timeOut = 0)
        {
            sql = sql.Replace("[", "").Replace("]", ""); ;
            DataTable dt = new DataTable();
            using (MySqlConnection cn = new MySqlConnection(_connectionString))
            {
                cn.Open();
                using (MySqlCommand cmd = new MySqlCommand(sql, cn)) //createing sqlcommand and passing query we want to execute
                {
                    if (timeOut > 0) cmd.CommandTimeout = timeOut;
                    if (prmList != null)
                    {
                        foreach (MySqlParameter prm in prmList)
                        {
                            if (prm.Value == null) prm.Value = DBNull.Value;
                            if (prm.DbType == DbType.DateTime && prm.Value != DBNull.Value)
                            {
                                var prmDate = (DateTime)prm.Value;
                                if (prmDate == DateTime.MinValue || prmDate == DateTime.MaxValue) prm.Value = DBNull.Value;
                            }
                            else if (prm.DbType == DbType.String && prm.Value != DBNull.Value) prm.Value = prm.Value.ToString();
                            cmd.Parameters.Add(prm);
                        }
                    }
                    MySqlDataAdapter da = new MySqlDataAdapter(cmd);//creating data adapter with our command to execute
                    // The connection is already open here, so Fill runs on it directly.
                    da.Fill(dt); //filling our empty datatable, with the result we got drom our query
                    cmd.Dispose();
                }
                cn.Close();
                cn.Dispose();
            }
            return dt;
        }
        #endregion

        #region object helper
        /// <summary>
        /// Builds an OR-joined WHERE fragment from the properties of objType marked with
        /// SearchPropertyAttribute, or "" when none apply. Example: for key "12 ab", a string
        /// property Name gives "Name like '%12%ab%'", and an int property Qty adds " or Cast(Qty as
        /// char) like '%12%ab%'". For key "42", Name gives "Name like '%42%'" and Qty gives " or
        /// Qty = 42". Properties of types other than string, int, decimal or float add nothing.
        /// </summary>
        public static string GetSearchCondition(Type objType, string searchKey)
        {
            var searchAttributeCondition = "";
            // A null key is checked as "", which IsNumber reports as false.
            bool bIsNumerical = IsNumber(searchKey ?? "");
            // Backslashes and single quotes are doubled so they stay literal inside the quoted
            // LIKE pattern. The raw key is only used unescaped in the numeric branch, where it has
            // already parsed as an Int32.
            var likeKey = searchKey?.Replace("\\", "\\\\").Replace("'", "''") ?? "";
            foreach (PropertyInfo myPropInfo in objType.GetProperties())
            {
                var att = myPropInfo.GetCustomAttribute(typeof(SearchPropertyAttribute));
                if (att != null)
                {
                    // A property named after the type plus "Id", such as InvoiceId on Invoice, is
                    // left out of the search whenever the type also has a Number property.
                    if (myPropInfo.Name == objType.Name + "Id")
                    {
                        var ch = objType.GetProperty("Number");
                        if ((ch != null))
                        {
                            continue;
                        }
                    }

                    // Spaces in the key become %, so the words must appear in the given order,
                    // with anything between them.
                    if (myPropInfo.PropertyType == typeof(string)) if (searchAttributeCondition != "") searchAttributeCondition += string.Format(" or {0} like '%{1}%'", myPropInfo.Name, likeKey.Replace(" ", "%").Replace("%%", "%")); else searchAttributeCondition += string.Format("{0} like '%{1}%'", myPropInfo.Name, likeKey.Replace(" ", "%").Replace("%%", "%"));
                    // Numeric properties are compared with = only when the whole key parsed as an
                    // Int32; decimal or oversized keys such as "1.5" or "99999999999" take the
                    // else branch below and match as text.
                    if ((myPropInfo.PropertyType == typeof(int) || myPropInfo.PropertyType == typeof(decimal) || myPropInfo.PropertyType == typeof(float)) && bIsNumerical) if (searchAttributeCondition != "") searchAttributeCondition += string.Format(" or {0} = {1}", myPropInfo.Name, searchKey); else searchAttributeCondition += string.Format("{0} = {1}", myPropInfo.Name, searchKey);
                    else if ((myPropInfo.PropertyType == typeof(int) || myPropInfo.PropertyType == typeof(decimal) || myPropInfo.PropertyType == typeof(float)) && !bIsNumerical)
                    {
                        if (searchAttributeCondition != "") searchAttributeCondition += string.Format(" or Cast({0} as char) like '%{1}%'", myPropInfo.Name, likeKey.Replace(" ", "%").Replace("%%", "%"));
                        else searchAttributeCondition += string.Format(" Cast({0} as char) like '%{1}%'", myPropInfo.Name, likeKey.Replace(" ", "%").Replace("%%", "%"));
                    }
                }
            }
            return searchAttributeCondition;
        }

        /// <summary>
        /// Returns the names of objType's properties that carry attributeType, joined with ", " in
        /// GetProperties order, for use as a column list; "" when no property carries it.
        /// </summary>
        public static string GetColumnListByAttribute(Type attributeType, Type objType)
        {
            var selectColList = "";
            foreach (PropertyInfo myPropInfo in objType.GetProperties())
            {
                var att = myPropInfo.GetCustomAttribute(attributeType);
                if (att != null)
                {
                    if (selectColList == "") selectColList += myPropInfo.Name; else selectColList = selectColList + ", " + myPropInfo.Name;
                }
            }
            return selectColList;
        }

        #endregion

        /// <summary>
        /// Fills a fresh entity from rep.GetEmptyEntity() using only the columns the query
        /// returned. Each column is matched to a public property of the same name, and columns with
        /// no such property are skipped. Values are converted with fallbacks: string "", int 0,
        /// decimal 0, DateTime local now, and bool via ToBooleanFromDatabase. Properties of any
        /// other type keep the empty entity's values.
        /// </summary>
        public static T GetObjByLimittedDataReader<T>(IDataReader dr, ICommonRepository<T> rep)
        {
            var obj = rep.GetEmptyEntity();
            Type RocT = obj.GetType();
            for (int i = 0; i < dr.FieldCount; i++)
            {
                string colName = dr.GetName(i);
                var pInfo = RocT.GetProperty(colName);
                if (pInfo == null) continue;
                if (pInfo.PropertyType == typeof(string)) pInfo.SetValue(obj, dr[pInfo.Name].ToString(""));
                else if (pInfo.PropertyType == typeof(int)) pInfo.SetValue(obj, dr[pInfo.Name].ToInt(0));
                else if (pInfo.PropertyType == typeof(decimal)) pInfo.SetValue(obj, dr[pInfo.Name].ToDecimal(0));
                else if (pInfo.PropertyType == typeof(DateTime)) pInfo.SetValue(obj, dr[pInfo.Name].ToDateTime(DateTime.Now));
                else if (pInfo.PropertyType == typeof(bool)) pInfo.SetValue(obj, dr[pInfo.Name].ToBooleanFromDatabase());
            }
            return obj;
        }
        /// <summary>
        /// Streams rows like SelectFromDB but maps them with GetObjByLimittedDataReader, so the
        /// query may select any subset of the entity's columns. String-typed parameter values are
        /// converted with plain ToString(), and no timeout can be set.
        /// </summary>
        public static IEnumerable<T> SelectLimittedFromDB<T>(ICommonRepository<T> rep, string sql, string _connectionString, List<MySqlParameter> prmList = null)
        {
            sql = sql.Replace("[", "").Replace("]", ""); ;
            List<T> lst = new List<T>();
            using (MySqlConnection cn = new MySqlConnection(_connectionString))
            {
                cn.Open();
                using (MySqlCommand cmd = new MySqlCommand(sql, cn))
                {
                    if (prmList != null)
                    {
                        foreach (MySqlParameter prm in prmList)
                        {
                            if (((prm.MySqlDbType == MySqlDbType.VarString || prm.MySqlDbType == MySqlDbType.String || prm.MySqlDbType == MySqlDbType.VarChar)) && prm.Value != DBNull.Value) prm.Value = prm.Value.ToString();
                            cmd.Parameters.Add(prm);
                        }
                    }
                    using (MySqlDataReader dr = cmd.ExecuteReader())
                    {
                        if (dr.HasRows)
                        {
                            while (dr.Read())
                            {
                                T obj = GetObjByLimittedDataReader(dr, rep);
                                lst.Add(obj);
                            }
                        }
                        dr.Dispose();
                    }
                    cmd.Dispose();
                }
                cn.Close();
                cn.Dispose();
            }
            return lst;
        }
        /// <summary>
        /// Collects the properties marked with LookupListPropertyAttribute and sorts them by
        /// _Order, ascending. List.Sort is not stable, so properties with equal _Order can come
        /// back in any relative order. A null type gives an empty list.
        /// </summary>
        public static List<LookupListPropertyStruct> GetLookupListProperties(Type t)
        {
            List<LookupListPropertyStruct> lst = new List<LookupListPropertyStruct>();
            if (t == null) return lst;
            foreach (PropertyInfo myPropInfo in t.GetProperties())
            {
                Attribute att = myPropInfo.GetCustomAttribute(typeof(LookupListPropertyAttribute));
                if (att != null) lst.Add(new LookupListPropertyStruct(myPropInfo, (LookupListPropertyAttribute)att));
            }
            lst.Sort((x, y) => (x._Order - y._Order));
            return lst;
        }

        /// <summary>
        /// Same as GetLookupListProperties, but for ManagerListPropertyAttribute.
        /// </summary>
        public static List<ManagerListPropertyStruct> GetManagerListProperties(Type t)
        {
            List<ManagerListPropertyStruct> lst = new List<ManagerListPropertyStruct>();
            if (t == null) return lst;
            foreach (PropertyInfo myPropInfo in t.GetProperties())
            {
                Attribute att = myPropInfo.GetCustomAttribute(typeof(ManagerListPropertyAttribute));
                if (att != null)
                {
                    lst.Add(new ManagerListPropertyStruct(myPropInfo, (ManagerListPropertyAttribute)att));
                }
            }
            lst.Sort((x, y) => (x._Order - y._Order));
            return lst;
        }

        /// <summary>
        /// Returns every public property of t in GetProperties order, or an empty list for a null
        /// type.
        /// </summary>
        public static List<PropertyInfo> GetPropertyList(Type t)
        {
            List<PropertyInfo> lst = new List<PropertyInfo>();
            if (t == null) return lst;
            foreach (PropertyInfo myPropInfo in t.GetProperties())
            {
                lst.Add(myPropInfo);
            }
            return lst;
        }
        /// <summary>
        /// True only when Convert.ToInt32 accepts the text. Empty, non-integer or out-of-range
        /// input throws, and the exception is turned into false.
        /// </summary>
        private static bool IsNumber(string condition)
        {
            try
            {
                int iVal = Convert.ToInt32(condition);
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Calls the stored procedure named by sp with CommandType.StoredProcedure, buffers its
        /// first result set in a DataTable, then maps each row. The name is not bracket-stripped,
        /// and parameters are added unchanged. The finally block closes the connection whether
        /// mapping succeeds or throws.
        /// </summary>
        public static IEnumerable<T> SelectSPFromDB<T>(Func<DataRow, T> GetObjByDataRow, string sp, string _connectionString, List<MySqlParameter> prmList = null, int timeOut = 0)
        {
            using (MySqlConnection cn = new MySqlConnection(_connectionString))
            {
                if (cn.State == ConnectionState.Closed) cn.Open();
                using (MySqlCommand cmd = new MySqlCommand(sp, cn) { CommandType = CommandType.StoredProcedure })
                {
                    if (timeOut > 0) cmd.CommandTimeout = timeOut;
                    if (prmList != null)
                    {
                        foreach (MySqlParameter item in prmList)
                            cmd.Parameters.Add(item);
                    }
                    var lst = new List<T>();
                    using (MySqlDataAdapter da = new MySqlDataAdapter(cmd))
                    {
                        var tbl = new DataTable();
                        try
                        {
                            da.Fill(tbl);
                            foreach (DataRow row in tbl.Rows)
                                lst.Add(GetObjByDataRow(row));

                            return lst;
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                        finally
                        {
                            if (cn.State == ConnectionState.Open) cn.Close();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Streams rows and runs JobToDo on each one, passing the caller's otherActionArgs
        /// unchanged. Before each row the reporter's CancelPending is checked, and if set the loop
        /// stops. Progress grows by percentageChangePerLine per row and is reported as an int. For
        /// example, a step of 2 over 30 rows reports 2, 4, up to 60. A final 100 is always reported
        /// once the loop ends, even after a cancel.
        /// </summary>
        public static void ExecuteActionPerRow(Action<IDataReader, object[]> JobToDo, object[] otherActionArgs, string sql, string _connectionString, List<MySqlParameter> prmList = null, int timeOut = 0
            , IProgressReporter reporter = null, int percentageChangePerLine = 0)
        {
            using (MySqlConnection cn = new MySqlConnection(_connectionString))
            {
                if (cn.State == ConnectionState.Closed) cn.Open();
                decimal percentComplete = 0;
                using (MySqlCommand cmd = new MySqlCommand(sql, cn))
                {
                    if (timeOut > 0) cmd.CommandTimeout = timeOut;
                    // Any timeOut above short.MaxValue (32767) turns into 0, which the existing
                    // comment treats as no timeout; values from 1 to 32767 are used as given.
                    if (timeOut > short.MaxValue) cmd.CommandTimeout = 0; //no timeout
                    if (prmList != null)
                    {
                        foreach (MySqlParameter item in prmList)
                            cmd.Parameters.Add(item);
                    }
                    using (MySqlDataReader dr = cmd.ExecuteReader()) //creating data reader by using command's executereader method.
                    {
                        if (dr.HasRows)
                        {
                            while (dr.Read())
                            {
                                if (reporter != null
                                && reporter.CancelPending)
                                {
                                    break;
                                }
                                JobToDo(dr, otherActionArgs);
                                percentComplete += percentageChangePerLine;

                                if (reporter == null)
                                {
                                    //no reporter.
                                }
                                else reporter.ReportProgress((int)(percentComplete), 1, LineType.Copy);
                            }
                        }
                        dr.Dispose();
                    }
                    cmd.Dispose();
                }
                cn.Close();
                cn.Dispose();
                if (reporter == null)
                {
                    //no reporter.
                }
                else reporter.ReportProgress(100, 1, LineType.Copy);
            }
        }
        /// <summary>
        /// Returns a new, unopened connection; opening, closing and disposing it are up to the
        /// caller.
        /// </summary>
        public static MySqlConnection GetConnectionObject(string _connectionString)
        {
            return new MySqlConnection(_connectionString);
        }
        /// <summary>
        /// Opens a new connection and begins a transaction on it. The connection is reachable only
        /// through the returned transaction, so the caller must dispose both.
        /// </summary>
        public static Task<System.Data.Common.DbTransaction> GetTransactionObjAsync(string _connectionString)
        {
            var cn = GetConnectionObject(_connectionString);
            return GetTransactionObjAsync(cn);
        }
        public static async Task<System.Data.Common.DbTransaction> GetTransactionObjAsync(MySqlConnection cn)
        {
            // The connection is opened synchronously when needed; only BeginTransactionAsync is
            // awaited.
            if (cn.State != ConnectionState.Open) cn.Open();
            return await cn.BeginTransactionAsync();
        }
        /// <summary>
        /// A null transaction is treated as having nothing to commit and gives an already completed
        /// task.
        /// </summary>
        public static Task CommitTransactionAsync(System.Data.Common.DbTransaction transaction)
        {
            return transaction?.CommitAsync() ?? Task.CompletedTask;
        }
        /// <summary>
        /// Synchronous version of GetTransactionObjAsync: a new connection is opened and owned by
        /// the returned transaction, which the caller passes to ExecuteNoneQuery, then commits and
        /// disposes.
        /// </summary>
        public static MySqlTransaction GetTransactionObj(string _connectionString)
        {
            var cn = GetConnectionObject(_connectionString);
            return GetTransactionObj(cn);
        }
        /// <summary>
        /// Opens cn if it is not already open and begins a transaction on it.
        /// </summary>
        public static MySqlTransaction GetTransactionObj(MySqlConnection cn)
        {
            if (cn.State != ConnectionState.Open) cn.Open();
            return cn.BeginTransaction();
        }
        public static void CommitTransaction(MySqlTransaction transaction)
        {
            // A null transaction is ignored, so callers can commit optionally without a check of
            // their own.
            if (transaction == null) return;
            transaction.Commit();
        }
    }
}
