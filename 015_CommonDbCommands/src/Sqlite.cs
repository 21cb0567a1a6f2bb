/*
 * Wraps System.Data.SQLite in static helpers that open a connection per call, bind a caller's
 * parameter list, run SQL, and either map rows through a caller-supplied delegate or return a
 * scalar, a DataTable or nothing. Reflection helpers read attributes on entity types to build a
 * search WHERE fragment, column lists and ordered display-property lists, and fill entities column
 * by column. Transaction helpers hand out an open connection's transaction, which the transaction
 * overload of ExecuteNoneQuery then uses. Several methods normalise parameter values first (null
 * to DBNull, DateTime.MinValue/MaxValue to DBNull), and they change the caller's SQLiteParameter
 * objects in place.
 */
using Common_AppLayer;
using Common_AppLayer.Attributes;
using Common_AppLayer.Interfaces;
using Common_Extensions.Classes;
using Common_Extensions.Conversions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Reflection;
using System.Threading.Tasks;
using Common_Logic.Interfaces;
using Common_ProgressReport;
using baseapp.Interfaces;

namespace Common_DbCommands
{
    public static class Sqlite
    {
        /// <summary>
        /// Runs a query on its own connection and calls GetObjByDataReader once per row, with the
        /// reader on that row, collecting the results in read order. No rows gives an empty list,
        /// not null. For String parameters, non-DBNull values are replaced on the caller's
        /// parameter object via the ToString("") extension before binding.
        /// </summary>
        public static IEnumerable<T> SelectFromDB<T>(Func<IDataReader, T> GetObjByDataReader, string sql, string _connectionString, List<SQLiteParameter> prmList = null)
        {
            List<T> objList = new List<T>();

            using (SQLiteConnection cn = new SQLiteConnection(_connectionString))
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                {

                    if (prmList != null)
                    {
                        foreach (SQLiteParameter p in prmList)
                        {
                            if (p.DbType == System.Data.DbType.String && p.Value != DBNull.Value)
                                p.Value = p.Value.ToString("");

                            cmd.Parameters.Add(p);
                        }
                    }
                    SQLiteDataReader dr = cmd.ExecuteReader();
                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            T obj = GetObjByDataReader(dr);
                            objList.Add(obj);
                        }
                    }
                }
                cn.Close();
            }

            return objList;
        }
        
        /// <summary>
        /// Same as the overload above, except asEdited is passed to the mapping delegate for every
        /// row. This lets one mapper build either plain or edited-state objects from the same
        /// query.
        /// </summary>
        public static IEnumerable<T> SelectFromDB<T>(Func<IDataReader, bool, T> GetObjByDataReader, string sql, string _connectionString, bool asEdited, List<SQLiteParameter> prmList = null)
        {
            List<T> objList = new List<T>();

            using (SQLiteConnection cn = new SQLiteConnection(_connectionString))
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                {
                    if (prmList != null)
                    {
                        foreach (SQLiteParameter p in prmList)
                        {
                            if (p.DbType == System.Data.DbType.String && p.Value != DBNull.Value)
                                p.Value = p.Value.ToString("");

                            cmd.Parameters.Add(p);
                        }
                    }
                    SQLiteDataReader dr = cmd.ExecuteReader();
                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            T obj = GetObjByDataReader(dr, asEdited);
                            objList.Add(obj);
                        }
                    }
                }
                cn.Close();
            }

            return objList;
        }
        
        /// <summary>
        /// Maps only the first row of the result and ignores any further rows. When the query
        /// returns nothing, it returns default(T), which is null for reference types and 0 for an
        /// int.
        /// </summary>
        public static T SelectSingleObjectFromDB<T>(Func<IDataReader,T> GetObjByDataReader, string sql, string _connectionString, List<SQLiteParameter> prmList)
        {
            using (SQLiteConnection cn = new SQLiteConnection(_connectionString))
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                {
                    if (prmList != null)
                    {
                        foreach (SQLiteParameter p in prmList)
                        {
                            if (p.DbType == System.Data.DbType.String && p.Value != DBNull.Value)
                                p.Value = p.Value.ToString("");

                            cmd.Parameters.Add(p);
                        }
                    }
                    SQLiteDataReader dr = cmd.ExecuteReader();
                    if (dr.HasRows)
                    {
                        dr.Read();
                        T obj = GetObjByDataReader(dr);
                        cn.Close();
                        return obj;
                    }
                    cn.Close();

                    return default;
                }
            }
        }
        
        /// <summary>
        /// Runs a statement on a fresh connection that is opened and closed inside this call, so
        /// each call commits on its own. Both catch blocks rethrow, so every exception reaches the
        /// caller unchanged.
        /// </summary>
        public static void ExecuteNoneQuery(string sql, string _connectionString, List<SQLiteParameter> prmList = null)
        {
            List<object> objList = new List<object>();

            try
            {
                using (SQLiteConnection cn = new SQLiteConnection(_connectionString))
                {
                    cn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        if (prmList != null)
                        {
                            foreach (SQLiteParameter p in prmList)
                            {
                                // A null parameter value becomes DBNull, then a DateTime at either
                                // extreme becomes DBNull too. The (DateTime) cast throws
                                // InvalidCastException if a DateTime-typed parameter holds some
                                // other type.
                                if (p.Value == null) p.Value = DBNull.Value;
                                if (p.DbType == DbType.DateTime && p.Value != DBNull.Value)
                                {
                                    DateTime dateValue = (DateTime) p.Value;
                                    if (dateValue == DateTime.MinValue || dateValue == DateTime.MaxValue)
                                        p.Value = DBNull.Value;
                                }

                                cmd.Parameters.Add(p);
                            }
                        }

                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
            }
            catch (SQLiteException)
            {
                throw;
            }
            catch
            {
                throw;
            }
        }

        

        /// <summary>
        /// Runs the statement inside the caller's transaction on that transaction's connection,
        /// opening it if it is closed. It never commits, rolls back or closes anything, so those
        /// stay with the caller, for example through CommitTransaction.
        /// </summary>
        public static void ExecuteNoneQuery(string sql, SQLiteTransaction transactionObj, List<SQLiteParameter> prmList = null)
        {
            if (transactionObj == null || transactionObj == null)
                throw new Exception("Provided connection/transaction object is wrong format");

            SQLiteTransaction tx = transactionObj;
            SQLiteConnection cn = tx.Connection;

            try
            {
                if (!(cn.State == System.Data.ConnectionState.Open))
                    cn.Open();
                // The command must be enlisted in tx. Otherwise the provider would run it outside
                // the transaction that is open on the same connection.
                using (SQLiteCommand cmd = new SQLiteCommand(sql, cn)
                {Transaction = tx})
                {
                    if (prmList != null)
                    {
                        foreach (SQLiteParameter p in prmList)
                        {
                            if (p.Value == null) p.Value = DBNull.Value;
                            if (p.DbType == DbType.DateTime && p.Value != DBNull.Value)
                            {
                                DateTime dateValue = (DateTime)p.Value;
                                if (dateValue == DateTime.MinValue || dateValue == DateTime.MaxValue)
                                    p.Value = DBNull.Value;
                            }

                            cmd.Parameters.Add(p);
                        }
                    }

                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                }
            }
            catch (SQLiteException)
            {
                throw;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the first column of the first row, or null when the query yields no rows.
        /// Parameters are bound exactly as given here, with none of the null or DateTime
        /// normalisation the other methods do.
        /// </summary>
        public static object ExecuteScalar(string sql, string _connectionString, List<SQLiteParameter> prmList = null)
        {
            object objRes = null;
            List<object> objList = new List<object>();
            using (SQLiteConnection cn = new SQLiteConnection(_connectionString))
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                {
                    if (prmList != null)
                    {
                        foreach (SQLiteParameter p in prmList)
                            cmd.Parameters.Add(p);
                    }

                    objRes = cmd.ExecuteScalar();
                }
                cn.Close();
            }
            return objRes;
        }

        /// <summary>
        /// Stamps the current local time and the given user id onto any object that implements
        /// IUserModificationSpecific. Any other object, including null, is left alone.
        /// </summary>
        public static void SetIUserModificationValues(object obj, int loggedinUserId)
        {
            if (obj is IUserModificationSpecific)
            {
                Type type = obj.GetType();
                IUserModificationSpecific o = (IUserModificationSpecific) obj;
                o.ModificationDate = DateTime.Now;
                o.ModifiedByUserId = loggedinUserId;
            }
        }

        /// <summary>
        /// Creation-side counterpart of SetIUserModificationValues: sets CreationDate to local now
        /// and CreatedByUserId for IUserCreationSpecific objects only.
        /// </summary>
        public static void SetIUserCreationValues(object obj, int loggedinUserId)
        {
            if (obj is IUserCreationSpecific)
            {
                Type type = obj.GetType();
                IUserCreationSpecific o = (IUserCreationSpecific)obj;
                o.CreationDate = DateTime.Now;
                o.CreatedByUserId = loggedinUserId;
            }
        }
        
        /// <summary>
        /// Sets IsDefault to 0 on every row of the named table, since there is no WHERE clause. The
        /// table name is placed into the SQL text as given.
        /// </summary>
        public static void ClearIsDefault(string tableName, string _connectionString) 
        {
            string sql = $"update {tableName} set IsDefault=0";
            Sqlite.ExecuteNoneQuery(sql, _connectionString);
        }
           
        /// <summary>
        /// Fills a DataTable through SQLiteDataAdapter. A query with no rows still returns a table,
        /// with no rows in it.
        /// </summary>
        public static System.Data.DataTable Select(string sql, string _connectionString, List<SQLiteParameter> prmList = null)
        {
            DataTable dtRes = new DataTable();

            using (SQLiteConnection cn = new SQLiteConnection(_connectionString))
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                {
                    if (prmList != null)
                    {
                        foreach (SQLiteParameter p in prmList)
                        {
                            // Same null and DateTime handling as ExecuteNoneQuery. For String
                            // parameters this method uses plain object.ToString(), not the
                            // ToString("") extension.
                            if (p.Value == null) p.Value = DBNull.Value;
                            if (p.DbType == DbType.DateTime && p.Value != DBNull.Value)
                            {
                                DateTime dateValue = (DateTime) p.Value;
                                if (dateValue == DateTime.MinValue || dateValue == DateTime.MaxValue)
                                    p.Value = DBNull.Value;
                            }
                            else if (p.DbType == DbType.String && p.Value != DBNull.Value)
                            {
                                p.Value = p.Value.ToString();
                            }
                            cmd.Parameters.Add(p);
                        }
                    }


                    SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                    da.Fill(dtRes);
                    cmd.Dispose();
                }

                if (cn.State == ConnectionState.Open)
                    cn.Close();
                cn.Dispose();
            }
            return dtRes;
        }

        /// <summary>
        /// Builds an OR-joined WHERE fragment from properties marked with SearchPropertyAttribute.
        /// Only string, int, decimal and float properties add a term, and the result is "" when
        /// none match.
        /// </summary>
        public static string GetSearchCondition(Type objType, string searchKey)
        {
            string condition = "";
            // Decides, once for the whole key, between an exact "=" match and a text "like" match
            // for numeric columns.
            bool isNumber = IsNumber(searchKey);

            PropertyInfo[] propertyInfos = objType.GetProperties();
            foreach (PropertyInfo pi in propertyInfos)
            {
                Attribute attribute =
                    pi.GetCustomAttribute(typeof(SearchPropertyAttribute));
                if (attribute != null)
                {
                    // A property named after the type plus "Id" (for example CustomerId on
                    // Customer) is skipped when the type also has a Number property, so only
                    // Number is searched.
                    if (pi.Name == objType.Name + "Id")
                    {
                        PropertyInfo NumberProperty = objType.GetProperty("Number");
                        if (NumberProperty != null)
                            continue;
                    }

                    // The key is escaped and widened: quotes are doubled and spaces become
                    // wildcards. Example: "ab  c'd" becomes "ab%%c''d", then "ab%c''d", giving
                    // Name like '%ab%c''d%'.
                    if (pi.PropertyType == typeof(string))
                        if (condition != "")
                            condition += $" or {pi.Name} like '%{searchKey.Replace("'", "''").Replace(" ", "%").Replace("%%", "%")}%'";
                        else
                            condition += $"{pi.Name} like '%{searchKey.Replace("'", "''").Replace(" ", "%").Replace("%%", "%")}%'";

                    // Numeric columns match "Price = 42" when the key parses as an integer.
                    // Otherwise the column is cast to nvarchar and matched with like, so "4a"
                    // becomes Cast(Price as nvarchar) like '%4a%'.
                    if ((pi.PropertyType == typeof(int) || pi.PropertyType == typeof(decimal) ||
                         pi.PropertyType == typeof(float)) && isNumber)
                        if (condition != "")
                            condition += $" or {pi.Name} = {searchKey}";
                        else
                            condition += $"{pi.Name} = {searchKey}";
                    else if ((pi.PropertyType == typeof(int) || pi.PropertyType == typeof(decimal) ||
                              pi.PropertyType == typeof(float)) && !isNumber)
                        if (condition != "")
                            condition += $" or Cast({pi.Name} as nvarchar) like '%{searchKey.Replace("'", "''").Replace(" ", "%").Replace("%%", "%")}%'";
                        else
                            condition += $" Cast({pi.Name} as nvarchar) like '%{searchKey.Replace("'", "''").Replace(" ", "%").Replace("%%", "%")}%'";
                }
            }

            return condition;
        }

        /// <summary>
        /// Returns a comma-separated list of the names of public properties that carry
        /// attributeType, in the order reflection returns them. Example: "Id, Name". It returns ""
        /// when no property has the attribute.
        /// </summary>
        public static string GetColumnListByAttribute(Type attributeType, Type objType)
        {
            string condition = "";

            PropertyInfo[] propertyInfos = objType.GetProperties();
            foreach (PropertyInfo pi in propertyInfos)
            {
                Attribute attribute =
                    pi.GetCustomAttribute(attributeType);
                if (attribute != null)
                {
                    if (condition == "")
                        condition += pi.Name;
                    else
                        condition += $", {pi.Name}";
                }
            }

            return condition;
        }

        /// <summary>
        /// Starts from the repository's empty entity and copies only the columns present in the
        /// reader into properties with exactly the same name. Columns without a matching property
        /// are skipped, and properties with no column keep their empty-entity values.
        /// </summary>
        public static T GetObjByLimittedDataReader<T>(IDataReader dr, ICommonRepository<T> rep)
        {
            T obj = rep.GetEmptyEntity();
            Type objType = obj.GetType();

            for (int i = 0; i < dr.FieldCount; i++)
            {
                string propName = dr.GetName(i);
                PropertyInfo propInfo = objType.GetProperty(propName);
                if (propInfo == null)
                {
                    continue;
                }

                // Only string, int, decimal, DateTime and bool properties are set, each through a
                // Common_Extensions conversion. Properties of any other type, nullable ones
                // included, are left untouched.
                if (propInfo.PropertyType == typeof(string))
                    propInfo.SetValue(obj, $"{dr[propInfo.Name].ToString("")}");
                else if (propInfo.PropertyType == typeof(int))
                    propInfo.SetValue(obj, dr[propInfo.Name].ToInt(0));
                else if (propInfo.PropertyType == typeof(decimal))
                    propInfo.SetValue(obj, dr[propInfo.Name].ToDecimal(0));
                else if (propInfo.PropertyType == typeof(DateTime))
                    propInfo.SetValue(obj, dr[propInfo.Name].ToDateTime(DateTime.Now));
                else if (propInfo.PropertyType == typeof(bool))
                    propInfo.SetValue(obj, dr[propInfo.Name].ToBooleanFromDatabase());
            }

            return obj;
        }

        /// <summary>
        /// Row-by-row version of SelectFromDB that maps through GetObjByLimittedDataReader. The SQL
        /// can therefore select any subset of columns without a hand-written mapper.
        /// </summary>
        public static IEnumerable<T> SelectLimittedFromDB<T>(ICommonRepository<T> rep, string sql, string _connectionString, List<SQLiteParameter> prmList = null)
        {
            List<T> tList = new List<T>();

            using (SQLiteConnection cn = new SQLiteConnection(_connectionString))
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                {
                    if (prmList != null)
                    {
                        foreach (SQLiteParameter p in prmList)
                        {
                            if (p.DbType == System.Data.DbType.String && p.Value != DBNull.Value)
                                p.Value = p.Value.ToString();
                            cmd.Parameters.Add(p);
                        }
                    }
                    SQLiteDataReader dr = cmd.ExecuteReader();
                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            T obj = GetObjByLimittedDataReader<T>(dr,rep);
                            tList.Add(obj);
                        }
                    }
                }
                cn.Close();
            }

            return tList;
        }

        /// <summary>
        /// Collects properties that carry LookupListPropertyAttribute and sorts them by ascending
        /// _Order, so orders 3, 1 come out as 1, 3. A null type gives an empty list, and List.Sort
        /// keeps no fixed order among equal _Order values.
        /// </summary>
        public static List<LookupListPropertyStruct> GetLookupListProperties(Type t)
        {
            List<LookupListPropertyStruct> structList = new List<LookupListPropertyStruct>();
            if (t == null) return structList;

            PropertyInfo[] propInfos = t.GetProperties();

            foreach (PropertyInfo propInfo in propInfos)
            {
                Attribute attr = propInfo.GetCustomAttribute(typeof(LookupListPropertyAttribute));
                if (attr != null)
                    structList.Add(new LookupListPropertyStruct(propInfo, (LookupListPropertyAttribute) attr));
            }

            structList.Sort((x, y) => x._Order - y._Order);
            return structList;
        }
        
        /// <summary>
        /// Same as GetLookupListProperties, but for ManagerListPropertyAttribute and its struct.
        /// </summary>
        public static List<ManagerListPropertyStruct> GetManagerListProperties(Type t)
        {
            List<ManagerListPropertyStruct> structList = new List<ManagerListPropertyStruct>();
            if (t == null) return structList;

            PropertyInfo[] propInfos = t.GetProperties();

            foreach (PropertyInfo propInfo in propInfos)
            {
                Attribute attr = propInfo.GetCustomAttribute(typeof(ManagerListPropertyAttribute));
                if (attr != null)
                {
                    structList.Add(new ManagerListPropertyStruct(propInfo,  (ManagerListPropertyAttribute)attr));
                }
            }

            structList.Sort((x,y)=>x._Order - y._Order);
            return structList;
        }

        /// <summary>
        /// Copies the type's public properties into a new list, which the caller may change freely.
        /// A null type gives an empty list.
        /// </summary>
        public static List<PropertyInfo> GetPropertyList(Type t)
        {
            List<PropertyInfo> returnList = new List<PropertyInfo>();
            if (t == null) return returnList;
            PropertyInfo[] propInfos = t.GetProperties();

            foreach (PropertyInfo propInfo in propInfos)
            {
                returnList.Add(propInfo);
            }

            return returnList;
        }

        /// <summary>
        /// True only when the string converts to Int32. So "3.5", "1e3" or values beyond Int32
        /// range count as text and go through the Cast ... like branch of GetSearchCondition.
        /// </summary>
        private static bool IsNumber(string condition)
        {
            try
            {
                int i = Convert.ToInt32(condition);
                return true;
            }
            catch
            {
                return false;
            }
        }

        

        /// <summary>
        /// Streams a query and calls JobToDo for each row, with the reader on that row and
        /// otherActionArgs passed through unchanged. Progress goes to the optional reporter after
        /// every row.
        /// </summary>
        public static void ExecuteActionPerRow(
            Action<IDataReader, object[]> JobToDo, 
            object[] otherActionArgs, 
            string sql,
            string _connectionString, 
            List<SQLiteParameter> prmList = null,
            int timeOut = 0, 
            IProgressReporter reporter = null, 
            int percentageChangePerLine = 0)
        {
            using (SQLiteConnection cn = new SQLiteConnection(_connectionString))
            {
                if (cn.State == ConnectionState.Closed)
                    cn.Open();
                decimal counter = 0;
                using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                {
                    // A positive timeOut is used as CommandTimeout, but anything above
                    // Int16.MaxValue (32767) is replaced by 0. For example, 40000 is first set and
                    // then overwritten with 0.
                    if (timeOut > 0) cmd.CommandTimeout = timeOut;
                    if (timeOut > Int16.MaxValue) cmd.CommandTimeout = 0;
                    if (prmList != null)
                    {
                        foreach (SQLiteParameter p in prmList)
                            cmd.Parameters.Add(p);
                    }

                    using (SQLiteDataReader dr = cmd.ExecuteReader())
                    {
                        if (dr.HasRows)
                        {
                            while (dr.Read())
                            {
                                // Cancellation is checked before each row, so the current JobToDo
                                // call always finishes. After the break, the final 100% report
                                // below still runs.
                                if (reporter != null && reporter.CancelPending)
                                {
                                    break;
                                }

                                JobToDo(dr, otherActionArgs);
                                // Progress adds up without any bound. With percentageChangePerLine
                                // 5, the reports go 5, 10, 15, and 30 rows would reach 150.
                                counter += percentageChangePerLine;
                                reporter?.ReportProgress((int) counter, 1, LineType.Layer0);
                            }
                        }

                        dr.DisposeAsync();
                    }

                    cmd.Dispose();
                }
                cn.Close();
                cn.Dispose();
               
                reporter?.ReportProgress(100, 1, LineType.Layer0);
            }
        }

        /// <summary>
        /// Creates an empty database file. When a password is given, it is set on a connection
        /// before opening it, so the file is encrypted with it. Returns false and passes the
        /// exception out through exOut instead of throwing.
        /// </summary>
        public static bool CreateDataBaseFile(string filePath, string password, out Exception exOut)
        {
            exOut = null;
            try
            {
                SQLiteConnection.CreateFile(filePath);
       
                if (!string.IsNullOrEmpty(password))
                {
                    SQLiteConnection cn =
                        new SQLiteConnection($@"Data Source={filePath};Version=3;");
                    
                    cn.SetPassword(password);
                    cn.Open();
                    cn.Close();
                }
                
                return true;
            }
            catch (Exception ex)
            {
                exOut = ex;
                return false;
            }
        }

        /// <summary>
        /// Returns a new connection that is not opened. Opening and disposing it are up to the
        /// caller.
        /// </summary>
        public static SQLiteConnection GetConnectionObject(string _connectionString)
        {
            SQLiteConnection cn = new SQLiteConnection(_connectionString);
            return cn;
        }

        /// <summary>
        /// Opens the connection if needed and begins a transaction on it. The caller owns both the
        /// transaction and the connection.
        /// </summary>
        public static async Task<DbTransaction> GetTransactionObjAsync(SQLiteConnection cn)
        {
            if (cn.State != ConnectionState.Open)
                cn.Open();
            return await cn.BeginTransactionAsync();
        }

        /// <summary>
        /// Opens a new connection just for this transaction. The caller can only reach it through
        /// the returned transaction's Connection.
        /// </summary>
        public static Task<DbTransaction> GetTransactionObjAsync(string _connectionString)
        {
            SQLiteConnection cn = GetConnectionObject(_connectionString);

            return GetTransactionObjAsync(cn);
        }

        /// <summary>
        /// A null transaction yields an already completed task, so callers can await it without
        /// checking.
        /// </summary>
        public static Task CommitTransactionAsync(DbTransaction transaction)
        {
            return transaction?.CommitAsync() ?? Task.CompletedTask;
        }

        /// <summary>
        /// Synchronous counterpart of GetTransactionObjAsync. The result is what the transaction
        /// overload of ExecuteNoneQuery expects.
        /// </summary>
        public static SQLiteTransaction GetTransactionObj(SQLiteConnection cn)
        {
            if (cn.State != ConnectionState.Open)
                cn.Open();
            return cn.BeginTransaction();
        }

        /// <summary>
        /// As with the async string overload, the new connection is reachable only through the
        /// transaction's Connection property.
        /// </summary>
        public static SQLiteTransaction GetTransactionObj(string _connectionString)
        {
            SQLiteConnection cn = GetConnectionObject(_connectionString);

            return GetTransactionObj(cn);
        }

        /// <summary>
        /// Commits a transaction, and does nothing for null. It does not close or dispose the
        /// underlying connection.
        /// </summary>
        public static void CommitTransaction(SQLiteTransaction transaction)
        {
            if (transaction == null)
                return;

            transaction.Commit();
        }
    }
}
