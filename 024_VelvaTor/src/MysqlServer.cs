/*
 * Static MySQL data-access helpers that run SQL text or stored procedures and return the results
 * as lists, single objects, scalars, DataTables or per-row callbacks. Most methods open a fresh
 * connection from a connection string, run one command, and close it before returning, so calls
 * share no connection state. The exception is the transaction path: GetTransactionObj opens a
 * connection and begins a transaction, the transaction overload of ExecuteNoneQuery reuses that
 * transaction, and CommitTransaction ends it. Text SQL usually has its square brackets removed
 * first, and parameters are often normalized in place on the caller's objects before binding.
 * Reflection helpers build search WHERE fragments, column lists and attribute-ordered property
 * lists, and fill entities column by column from a reader.
 */
using System.Reflection;

namespace VelvaTor
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Threading.Tasks;
    using MySql.Data.MySqlClient;
    using EltaVik.Attributes;
    using EltaVik.Interfaces;
    using ZalraVia.Conversions;
    using RhoLogic.Interfaces;
    using CaldeNor;
    using System.Data.Common;
    using EltaVik;

    public static class MySqlServer
    {
        /// <summary>
        /// Reads every row of the query through the caller's mapper, which is called once per row
        /// with the reader positioned on that row. The list is fully built and the connection
        /// closed before it is returned, so the result can be enumerated after the method ends. A
        /// query with no rows gives an empty list.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<T> SelectFromDB<T>(Func<IDataReader, T> GetObjByDataReader, string sql,
            string _connectionString, List<MySqlParameter> prmList = null, int timeOut = 0)
        {
            // Removes every [ and ] from the text, including any inside string literals, so a
            // bracket-quoted identifier such as [Order] reaches MySQL as Order.
            sql = sql.Replace("[", "").Replace("]", "");
            List<T> rList = new List<T>();
            using (var sqlConnection = new MySqlConnection(_connectionString))
            {
                sqlConnection.Open();

                using (var command = new MySqlCommand(sql, sqlConnection))
                {
                    // A zero or negative value keeps the provider's default command timeout.
                    if (timeOut > 0)
                    {
                        command.CommandTimeout = timeOut;
                    }

                    if (prmList != null)
                    {
                        foreach (MySqlParameter prm in prmList)
                        {
                            // String-typed parameters (by MySqlDbType) have their value replaced
                            // by its string form through the ToString("") conversion helper, and
                            // DBNull values are left as they are. The change is made on the
                            // caller's parameter objects, so it persists after the call.
                            if (prm.MySqlDbType == MySqlDbType.VarChar || prm.MySqlDbType == MySqlDbType.String
                                || prm.MySqlDbType == MySqlDbType.VarString)
                            {
                                if (prm.Value != DBNull.Value)
                                {
                                    prm.Value = prm.Value.ToString("");
                                }
                            }

                            command.Parameters.Add(prm);
                        }
                    }

                    using (var dr = command.ExecuteReader())
                    {
                        // When HasRows is false the mapper is never called and the list stays
                        // empty.
                        if (dr.HasRows)
                        {
                            while (dr.Read())
                            {
                                // The mapper must only read the current row; advancing the reader
                                // inside it would skip rows in this loop.
                                var obj = GetObjByDataReader.Invoke(dr);
                                rList.Add(obj);
                            }
                        }

                        dr.Dispose();
                    }

                    command.Dispose();
                }

                sqlConnection.Close();
                sqlConnection.Dispose();
            }

            return rList;
        }

        /// <summary>
        /// Asynchronous twin of the first SelectFromDB. Opening the connection and binding the
        /// parameters happen synchronously, while executing the command and reading each row are
        /// awaited. The mapper itself is still called synchronously for every row.
        /// </summary>
        public static async Task<IEnumerable<T>> SelectFromDB_Async<T>(Func<IDataReader, T> GetObjByDataReader, string sql,
         string _connectionString, List<MySqlParameter> prmList = null, int timeOut = 0)
        {
            sql = sql.Replace("[", "").Replace("]", "");
            List<T> rList = new List<T>();
            using (var sqlConnection = new MySqlConnection(_connectionString))
            {
                sqlConnection.Open();

                using (var command = new MySqlCommand(sql, sqlConnection))
                {
                    if (timeOut > 0)
                    {
                        command.CommandTimeout = timeOut;
                    }

                    if (prmList != null)
                    {
                        foreach (MySqlParameter prm in prmList)
                        {
                            if (prm.MySqlDbType == MySqlDbType.VarChar || prm.MySqlDbType == MySqlDbType.String
                             || prm.MySqlDbType == MySqlDbType.VarString)
                            {
                                if (prm.Value != DBNull.Value)
                                {
                                    prm.Value = prm.Value.ToString("");
                                }
                            }

                            command.Parameters.Add(prm);
                        }
                    }

                    using (var dr = await command.ExecuteReaderAsync())
                    {
                        if (dr.HasRows)
                        {
                            while (await dr.ReadAsync())
                            {
                                var obj = GetObjByDataReader.Invoke(dr);
                                rList.Add(obj);
                            }
                        }


                        // The reader is disposed asynchronously before the synchronous command and
                        // connection cleanup.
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
        /// Same flow as the first overload, but the asEdited flag is passed unchanged to the mapper
        /// with every row, so the caller can vary how each row is mapped.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<T> SelectFromDB<T>(Func<IDataReader, bool, T> GetObjByDataReader, string sql,
            string _connectionString, List<MySqlParameter> prmList = null, bool asEdited = false, int timeOut = 0)
        {
            sql = sql.Replace("[", "").Replace("]", "");
            List<T> rList = new List<T>();
            using (var sqlConnection = new MySqlConnection(_connectionString))
            {
                sqlConnection.Open();

                using (var command = new MySqlCommand(sql, sqlConnection))
                {
                    if (timeOut > 0)
                    {
                        command.CommandTimeout = timeOut;
                    }

                    if (prmList != null)
                    {
                        foreach (MySqlParameter prm in prmList)
                        {
                            if (prm.MySqlDbType == MySqlDbType.VarChar || prm.MySqlDbType == MySqlDbType.String
                                || prm.MySqlDbType == MySqlDbType.VarString)
                            {
                                if (prm.Value != DBNull.Value)
                                {
                                    prm.Value = prm.Value.ToString("");
                                }
                            }

                            command.Parameters.Add(prm);
                        }
                    }

                    using (var dr = command.ExecuteReader())
                    {
                        if (dr.HasRows)
                        {
                            while (dr.Read())
                            {
                                var obj = GetObjByDataReader.Invoke(dr, asEdited);
                                rList.Add(obj);
                            }
                        }

                        dr.Dispose();
                    }

                    command.Dispose();
                }

                sqlConnection.Close();
                sqlConnection.Dispose();
            }

            return rList;
        }

        /// <summary>
        /// Returns the object mapped from the first row only, or default(T) (null for reference
        /// types, zero or false for value types) when the query returns no rows. Any further rows
        /// are ignored, and no command timeout is applied here.
        /// </summary>
        public static T SelectSingleObjectFromDB<T>(Func<IDataReader, T> GetObjByDataReader, string sql, string _connectionString, List<MySqlParameter> prmList)
        {
            sql = sql.Replace("[", "").Replace("]", "");
            using (var sqlConnection = new MySqlConnection(_connectionString))
            {
                sqlConnection.Open();

                using (var command = new MySqlCommand(sql, sqlConnection))
                {
                    if (prmList != null)
                    {
                        foreach (MySqlParameter prm in prmList)
                        {
                            if (prm.MySqlDbType == MySqlDbType.VarChar || prm.MySqlDbType == MySqlDbType.String
                                || prm.MySqlDbType == MySqlDbType.VarString)
                            {
                                if (prm.Value != DBNull.Value)
                                {
                                    prm.Value = prm.Value.ToString("");
                                }
                            }

                            command.Parameters.Add(prm);
                        }
                    }

                    using (MySqlDataReader dr = command.ExecuteReader())
                    {
                        if (dr.HasRows)
                        {
                            // Read is called once to move onto the first row, which HasRows
                            // guarantees exists.
                            dr.Read();
                            var obj = GetObjByDataReader.Invoke(dr);
                            sqlConnection.Close();
                            dr.Dispose();
                            command.Dispose();
                            sqlConnection.Dispose();
                            return obj;
                        }
                        else
                        {
                            sqlConnection.Close();
                            dr.Dispose();
                            command.Dispose();
                            sqlConnection.Dispose();
                            return default(T);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the whole result into a DataTable through Select and only then maps each DataRow,
        /// so the connection is already closed while the mapper runs. Parameter normalization and
        /// the timeout are handled inside Select.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<T> SelectFromDbByAdapter<T>(Func<DataRow, T> GetObjByDataReader, string sql,
           string _connectionString, List<MySqlParameter> prmList = null, bool asEdited = false, int timeOut = 0)
        {
            sql = sql.Replace("[", "").Replace("]", "");
            var rList = new System.Collections.Generic.List<T>();
            var dt = MySqlServer.Select(sql, _connectionString, prmList, timeOut);
            foreach (DataRow dr in dt.Rows)
            {
                var obj = GetObjByDataReader.Invoke(dr);
                rList.Add(obj);
            }


            return rList;
        }

        /// <summary>
        /// Runs a statement that returns no rows on its own short-lived connection, so the
        /// statement takes effect on its own, outside any transaction held elsewhere. Parameters
        /// are normalized in place before they are bound.
        /// </summary>
        public static void ExecuteNoneQuery(
            string sql, string _connectionString, List<MySqlParameter> prmList = null)
        {
            sql = sql.Replace("[", "").Replace("]", "");


            try
            {
                using (MySqlConnection con = new MySqlConnection(_connectionString))
                {
                    con.Open();
                    using (MySqlCommand cmd = new MySqlCommand(sql, con))
                    {
                        if (prmList != null)
                        {
                            foreach (MySqlParameter prm in prmList)
                            {
                                // A null value becomes DBNull so that the provider sends SQL NULL.
                                if (prm.Value == null)
                                {
                                    prm.Value = DBNull.Value;
                                }
                                else if (prm.DbType == System.Data.DbType.DateTime && prm.Value != DBNull.Value)
                                {
                                    // DateTime.MinValue and DateTime.MaxValue are treated as no
                                    // date and stored as NULL. A parameter whose DbType is
                                    // DateTime must hold a DateTime value, because the value is
                                    // cast directly.
                                    var date = (DateTime)prm.Value;
                                    if (date == DateTime.MinValue || date == DateTime.MaxValue)
                                    {
                                        prm.Value = DBNull.Value;
                                    }
                                }

                                cmd.Parameters.Add(prm);
                            }
                        }

                        cmd.ExecuteNonQuery();
                        cmd.Dispose();
                    }

                    con.Close();
                    con.Dispose();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Runs a statement inside an existing transaction on that transaction's own connection.
        /// The connection is reopened if it is not open and is left open afterwards, so later
        /// statements and the commit can still use it.
        /// </summary>
        public static void ExecuteNoneQuery(
            string sql,
            MySqlTransaction transactionObj,
            List<MySqlParameter> prmList = null)
        {
            // A null transaction is rejected before its Connection property is read.
            if (transactionObj == null || transactionObj == null)
            {
                throw new Exception("Provided connection/transaction object is wrong format");
            }

            var transaction = transactionObj as MySqlTransaction;
            var connection = transaction.Connection;
            sql = sql.Replace("[", "").Replace("]", "");
            try
            {
                if (connection.State != ConnectionState.Open)
                {
                    connection.Open();
                }

                // Setting Transaction ties the command to the caller's transaction, so the change
                // becomes permanent only when that transaction commits.
                using (var cmd = new MySqlCommand(sql, connection) { Transaction = transaction })
                {
                    if (prmList != null)
                    {
                        foreach (MySqlParameter prm in prmList)
                        {
                            if (prm.Value == null)
                            {
                                prm.Value = DBNull.Value;
                            }
                            else if (prm.DbType == System.Data.DbType.DateTime && prm.Value != DBNull.Value)
                            {
                                var date = (DateTime)prm.Value;
                                if (date == DateTime.MinValue || date == DateTime.MaxValue)
                                {
                                    prm.Value = DBNull.Value;
                                }
                            }

                            cmd.Parameters.Add(prm);
                        }
                    }
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the first column of the first row, null when the query returns no rows, or
        /// DBNull when that value is SQL NULL. Parameters are added exactly as given, without
        /// normalization. Bracket removal can be turned off when the SQL needs literal [ or ]
        /// characters.
        /// </summary>
        public static object ExecuteScalar(string sql, string _connectionString, List<MySqlParameter> prmList = null, bool removeBrackets = true)
        {
            if (removeBrackets)
            {
                sql = sql.Replace("[", "").Replace("]", "");
            }

            object retval = null;

            using (MySqlConnection con = new MySqlConnection(_connectionString))
            {
                con.Open();

                using (MySqlCommand cmd = new MySqlCommand(sql, con))
                {
                    if (prmList != null)
                    {
                        foreach (MySqlParameter prm in prmList)
                        {
                            cmd.Parameters.Add(prm);
                        }
                    }
                    retval = cmd.ExecuteScalar();

                    cmd.Dispose();
                }

                con.Close();
                con.Dispose();
            }

            return retval;
        }

        /// <summary>
        /// Stamps the current UTC time and the given user id on objects that implement
        /// IUserModificationSpecific. Any other object is left unchanged.
        /// </summary>
        public static void SetIUserModificationValues(object obj, int loggedinUserId)
        {
            if (obj is IUserModificationSpecific)
            {
                IUserModificationSpecific imObj = (IUserModificationSpecific)obj;
                imObj.ModificationDate = DateTime.UtcNow;
                imObj.ModifiedByUserId = loggedinUserId;
            }
        }

        /// <summary>
        /// Stamps the creation time in UTC and the creating user id on objects that implement
        /// IUserCreationSpecific. Any other object is left unchanged.
        /// </summary>
        public static void SetIUserCreationValues(object obj, int loggedinUserId)
        {
            if (obj is IUserCreationSpecific)
            {
                IUserCreationSpecific imObj = (IUserCreationSpecific)obj;
                imObj.CreationDate = DateTime.UtcNow;
                imObj.CreatedByUserId = loggedinUserId;
            }
        }

        /// <summary>
        /// Sets IsDefault to 0 on every row of the named table, since the statement has no WHERE
        /// clause. The table name is written directly into the SQL text, and any brackets around it
        /// are stripped by ExecuteNoneQuery.
        /// </summary>
        public static void ClearIsDefault(string tableName, string _connectionString)
        {
            ExecuteNoneQuery(String.Format("update {0} set IsDefault=0", tableName), _connectionString);
        }

        /// <summary>
        /// Fills a DataTable with the full result set through a MySqlDataAdapter, using the column
        /// names reported by the query. SelectFromDbByAdapter builds on this method.
        /// </summary>
        public static DataTable Select(string sql, string _connectionString, List<MySqlParameter> prmList = null, int timeOut = 0)
        {
            sql = sql.Replace("[", "").Replace("]", "");
            DataTable dt = new DataTable();
            using (var sqlConnection = new MySqlConnection(_connectionString))
            {
                sqlConnection.Open();

                using (var command = new MySqlCommand(sql, sqlConnection))
                {
                    if (timeOut > 0)
                    {
                        command.CommandTimeout = timeOut;
                    }

                    if (prmList != null)
                    {
                        foreach (MySqlParameter prm in prmList)
                        {
                            // Normalization here tests DbType: null becomes DBNull, MinValue and
                            // MaxValue dates become NULL, and other DbType.String values become
                            // their plain ToString() form.
                            if (prm.Value == null)
                            {
                                prm.Value = DBNull.Value;
                            }
                            else if (prm.DbType == System.Data.DbType.DateTime && prm.Value != DBNull.Value)
                            {
                                var date = (DateTime)prm.Value;
                                if (date == DateTime.MinValue || date == DateTime.MaxValue)
                                {
                                    prm.Value = DBNull.Value;
                                }
                            }
                            else if (prm.DbType == System.Data.DbType.String && prm.Value != DBNull.Value)
                            {
                                prm.Value = prm.Value.ToString();
                            }

                            command.Parameters.Add(prm);
                        }
                    }

                    var da = new MySqlDataAdapter(command);
                    da.Fill(dt);

                    command.Dispose();
                }

                sqlConnection.Close();
                sqlConnection.Dispose();
            }

            return dt;
        }

        /// <summary>
        /// Builds an OR-joined WHERE fragment that matches searchKey against every public property
        /// marked with SearchPropertyAttribute. String properties get a LIKE contains-test. Int,
        /// decimal and float properties get an equality test when the key parses as an Int32, and
        /// otherwise a LIKE on the value cast to char. Properties of other types add nothing, and
        /// the result is an empty string when no property qualifies.
        /// </summary>
        public static string GetSearchCondition(Type objType, string searchKey)
        {
            string valuesCondition = "";
            // IsNumber accepts only Int32 text: "42" counts as a number, while "4.5", "" and
            // "3000000000" do not.
            bool isValueNumber = IsNumber(searchKey ?? "");
            // Backslashes and single quotes are doubled so the key can sit inside a quoted MySQL
            // literal; for example, O'Neil becomes O''Neil. A null key becomes empty, which turns
            // each LIKE test into '%%'.
            string escapedKey = searchKey?.Replace("\\", "\\\\").Replace("'", "''") ?? "";
            // Terms appear in the order in which GetProperties returns the properties.
            PropertyInfo[] pinfo = objType.GetProperties();
            foreach (PropertyInfo info in pinfo)
            {
                var att = info.GetCustomAttribute(typeof(SearchPropertyAttribute));
                if (att != null)
                {
                    // For a type named Order, its OrderId property is skipped whenever Order also
                    // has a Number property.
                    if (info.Name == objType.Name + "Id" && objType.GetProperty("Number") != null)
                    {
                        continue;
                    }
                    else
                    {
                        if (info.PropertyType == typeof(string))
                        {
                            if (valuesCondition != "")
                            {
                                // Spaces become %, and then a single pass collapses %% to %. For
                                // example, "red  car" becomes "red%%car" and then "red%car",
                                // giving Name like '%red%car%', which finds red followed later by
                                // car.
                                valuesCondition += String.Format(" or {0} like '%{1}%'", info.Name,
                                     escapedKey.Replace(" ", "%").Replace("%%", "%"));
                            }
                            else
                            {
                                valuesCondition += String.Format("{0} like '%{1}%'", info.Name,
                                     escapedKey.Replace(" ", "%").Replace("%%", "%"));
                            }
                        }


                        // With the key "42", a decimal Price gives Price = 42; the key is written
                        // unquoted because it parsed as an Int32.
                        if ((info.PropertyType == typeof(int) || info.PropertyType == typeof(decimal) ||
                              info.PropertyType == typeof(float)) && isValueNumber)
                        {
                            if (valuesCondition != "")
                            {
                                valuesCondition += String.Format(" or {0} = {1}", info.Name, escapedKey);
                            }
                            else
                            {
                                valuesCondition += string.Format("{0} = {1}", info.Name, escapedKey);
                            }
                        }
                        else if (info.PropertyType == typeof(int) || info.PropertyType == typeof(decimal) ||
                         info.PropertyType == typeof(float))
                        {
                            // With the key "abc", an int Qty gives Cast(Qty as char) like '%abc%'.
                            // The leading space in the first such term does not change the SQL.
                            if (!isValueNumber)
                            {
                                if (valuesCondition != "")
                                {
                                    valuesCondition += String.Format(" or Cast({0} as char) like '%{1}%'", info.Name,
                                     escapedKey.Replace(" ", "%").Replace("%%", "%"));
                                }
                                else
                                {
                                    valuesCondition += String.Format(" Cast({0} as char) like '%{1}%'", info.Name,
                                      escapedKey.Replace(" ", "%").Replace("%%", "%"));
                                }
                            }
                        }
                    }
                }
            }//End foor each



            return valuesCondition;
        }

        /// <summary>
        /// Returns the names of the public properties that carry the given attribute as a
        /// comma-separated list, such as "Id, Name", or an empty string when none do.
        /// </summary>
        public static string GetColumnListByAttribute(Type attributeType, Type objType)
        {
            string valuesCondition = "";
            PropertyInfo[] pinfo = objType.GetProperties();
            foreach (PropertyInfo info in pinfo)
            {
                var attribute = info.GetCustomAttribute(attributeType);
                if (attribute != null)
                {
                    if (valuesCondition == "")
                    {
                        valuesCondition += info.Name;
                    }
                    else
                    {
                        valuesCondition += ", " + info.Name;
                    }
                }
            }//End foor each



            return valuesCondition;
        }

        /// <summary>
        /// Builds an entity from the current reader row. It starts from the repository's empty
        /// entity, then converts each column whose name exactly matches a public property, using a
        /// helper chosen by the property's type. Columns without a matching property, and
        /// properties of other types such as nullable, enum or long, keep the empty entity's
        /// values.
        /// </summary>
        public static T GetObjByLimittedDataReader<T>(IDataReader dr, ICommonRepository<T> rep)
        {
            T obj = rep.GetEmptyEntity();

            // The runtime type is used, so properties declared on a derived entity type are also
            // found.
            var objtype = obj.GetType();

            for (int x = 0; x < dr.FieldCount; x++)
            {
                var columnName = dr.GetName(x);
                var propInfo = objtype.GetProperty(columnName);
                if (propInfo == null)
                {
                    continue;
                }



                if (propInfo.PropertyType == typeof(string))
                {
                    // The value is read again by the property name, which equals the column name
                    // at this point.
                    propInfo.SetValue(obj, dr[propInfo.Name].ToString(""));
                }
                else if (propInfo.PropertyType == typeof(int))
                {
                    propInfo.SetValue(obj, dr[propInfo.Name].ToInt(0));
                }
                else if (propInfo.PropertyType == typeof(decimal))
                {
                    propInfo.SetValue(obj, dr[propInfo.Name].ToDecimal());
                }
                else if (propInfo.PropertyType == typeof(DateTime))
                {
                    propInfo.SetValue(obj, dr[propInfo.Name].ToDateTime(DateTime.UtcNow));
                }
                else if (propInfo.PropertyType == typeof(bool))
                {
                    propInfo.SetValue(obj, dr[propInfo.Name].ToBooleanFromDatabase());
                }
            }

            return obj;
        }

        /// <summary>
        /// Like SelectFromDB, but each row is mapped through GetObjByLimittedDataReader, so the
        /// query may select any subset of columns and only those properties get filled. There is no
        /// timeout parameter.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<T> SelectLimittedFromDB<T>(ICommonRepository<T> rep, string sql,
            string _connectionString, List<MySqlParameter> prmList = null)
        {
            sql = sql.Replace("[", "").Replace("]", "");
            List<T> rList = new List<T>();
            using (var sqlConnection = new MySqlConnection(_connectionString))
            {
                sqlConnection.Open();

                using (var command = new MySqlCommand(sql, sqlConnection))
                {
                    if (prmList != null)
                    {
                        foreach (MySqlParameter prm in prmList)
                        {
                            if (prm.MySqlDbType == MySqlDbType.VarChar || prm.MySqlDbType == MySqlDbType.String
                                || prm.MySqlDbType == MySqlDbType.VarString)
                            {
                                if (prm.Value != DBNull.Value)
                                {
                                    // This helper uses the plain ToString() rather than the
                                    // ToString("") conversion helper.
                                    prm.Value = prm.Value.ToString();
                                }
                            }

                            command.Parameters.Add(prm);
                        }
                    }

                    using (var dr = command.ExecuteReader())
                    {
                        if (dr.HasRows)
                        {
                            while (dr.Read())
                            {
                                var obj = MySqlServer.GetObjByLimittedDataReader(dr, rep);
                                rList.Add(obj);
                            }
                        }

                        dr.Dispose();
                    }

                    command.Dispose();
                }

                sqlConnection.Close();
                sqlConnection.Dispose();
            }

            return rList;
        }

        /// <summary>
        /// Collects the public properties that carry LookupListPropertyAttribute, each paired with
        /// its attribute, sorted by ascending _Order. A null type gives an empty list.
        /// </summary>
        public static List<LookupListPropertyStruct> GetLookupListProperties(Type t)
        {
            var retList = new List<LookupListPropertyStruct>();

            if (t == null)
            {
                return retList;
            }

            PropertyInfo[] props = t.GetProperties();

            foreach (PropertyInfo prop in props)
            {
                var att = (LookupListPropertyAttribute)prop.GetCustomAttribute(
                     typeof(LookupListPropertyAttribute));
                if (att == null)
                {
                    continue;
                }

                var prop1 = new LookupListPropertyStruct(prop, (LookupListPropertyAttribute)att);

                retList.Add(prop1);
            }

            // List.Sort is not stable, so properties with equal _Order may not keep their
            // declaration order.
            retList.Sort((x, y) => x._Order - y._Order);

            return retList;
        }

        /// <summary>
        /// Same as GetLookupListProperties but for ManagerListPropertyAttribute; the attribute
        /// reaches the struct without a cast.
        /// </summary>
        public static List<ManagerListPropertyStruct> GetManagerListProperties(Type t)
        {
            var retList = new List<ManagerListPropertyStruct>();

            if (t == null)
            {
                return retList;
            }

            PropertyInfo[] props = t.GetProperties();

            foreach (PropertyInfo prop in props)
            {
                var att = prop.GetCustomAttribute(
                     typeof(ManagerListPropertyAttribute));
                if (att == null)
                {
                    continue;
                }

                var prop1 = new ManagerListPropertyStruct(prop, att);

                retList.Add(prop1);
            }

            //Sort logic//
            retList.Sort((x, y) => x._Order - y._Order);

            return retList;
        }

        /// <summary>
        /// Returns all public properties of the type as a new list, or an empty list for null.
        /// </summary>
        public static List<PropertyInfo> GetPropertyList(Type t)
        {
            var retList = new List<PropertyInfo>();

            if (t == null)
            {
                return retList;
            }

            PropertyInfo[] props = t.GetProperties();

            foreach (PropertyInfo prop in props)
            {
                retList.Add(prop);
            }

            return retList;
        }

        /// <summary>
        /// True only when Convert.ToInt32 succeeds; both format errors and values outside the Int32
        /// range return false.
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
        /// Calls the stored procedure named by sp, loads its first result set into a DataTable, and
        /// then maps each row. The name is not bracket-stripped and parameters are added as given.
        /// Errors reach the caller, and the finally block closes the connection whether mapping
        /// succeeds or fails.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<T> SelectSPFromDB<T>(
            Func<DataRow, T> GetObjByDataRow,
            string sp,
            string _connectionString,
            List<MySqlParameter> prmList = null,
            int timeOut = 0)
        {
            using (MySqlConnection connection = new MySqlConnection(_connectionString))
            {
                if (connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }

                using (MySqlCommand command = new MySqlCommand(sp, connection) { CommandType = CommandType.StoredProcedure })
                {
                    if (timeOut > 0)
                    {
                        command.CommandTimeout = timeOut;
                    }

                    if (prmList != null)
                    {
                        foreach (MySqlParameter prm in prmList)
                        {
                            command.Parameters.Add(prm);
                        }
                    }

                    var data = new List<T>();

                        //throw exception and let caller handle it
                     
                        using (MySqlDataAdapter dataAdapter = new MySqlDataAdapter(command))
                        {
                            DataTable dt = new DataTable();

                            try
                            {
                                dataAdapter.Fill(dt);
                                foreach (DataRow r in dt.Rows)
                                {
                                    data.Add(GetObjByDataRow.Invoke(r));
                                }

                                return data;
                            }
                            catch (Exception)
                            {
                                throw;
                            }
                            finally
                            {
                                if (connection.State == ConnectionState.Open)
                                {
                                    connection.Close();
                                }
                            }
                        }                   
                }
            }
        }

        /// <summary>
        /// Streams the query's rows to JobToDo one at a time without collecting them, passing
        /// otherActionArgs unchanged with every row. An optional reporter is checked for
        /// cancellation before each row and given the running percentage after it. The SQL is used
        /// as given, without bracket removal or parameter normalization.
        /// </summary>
        public static void ExecuteActionPerRow(Action<IDataReader, object[]> JobToDo, object[] otherActionArgs, string sql,
           string _connectionString, List<MySqlParameter> prmList = null, int timeOut = 0,
           IProgressReporter reporter = default(IProgressReporter), int percentageChangePerLine = 0)
        {
            using (var sqlConnection = new MySqlConnection(_connectionString))
            {
                if (sqlConnection.State == ConnectionState.Closed)
                {
                    sqlConnection.Open();
                }
                decimal counter = 0;

                using (var command = new MySqlCommand(sql, sqlConnection))
                {
                    if (timeOut > 0)
                    {
                        command.CommandTimeout = timeOut;
                    }

                    // Timeouts above 32767 seconds are replaced by 0, which in ADO.NET means no
                    // time limit.
                    if (timeOut > 32767)
                    {
                        command.CommandTimeout = 0;
                    }

                    if (prmList != null)
                    {
                        foreach (MySqlParameter prm in prmList)
                        {
                            command.Parameters.Add(prm);
                        }
                    }

                    using (var dr = command.ExecuteReader())
                    {
                        if (dr.HasRows)
                        {
                            while (dr.Read())
                            {
                                // Cancellation is only noticed between rows, so the row in
                                // progress always finishes.
                                if (reporter != null && reporter.CancelPending)
                                {
                                    break;
                                }

                                JobToDo.Invoke(dr, otherActionArgs);
                                // The counter grows by percentageChangePerLine per row; for
                                // example, 50 rows at 2 report 2, 4 and so on up to 100. With the
                                // default of 0, every report is 0 until the final 100.
                                counter = counter + percentageChangePerLine;
                                if (reporter != null)
                                {
                                    reporter.ReportProgress((int)counter, level: 1);
                                }
                            }
                        }

                        dr.Dispose();
                    }

                    command.Dispose();
                }

                sqlConnection.Close();
                sqlConnection.Dispose();
                // 100 is reported after the connection closes, even when the loop ended early
                // through cancellation.
                if (reporter != null)
                {
                    reporter.ReportProgress(100, level: 1);
                }
            }
        }

        /// <summary>
        /// Returns an unopened connection that the caller owns and must dispose.
        /// </summary>
        public static MySqlConnection GetConnectionObject(string _connectionString)
        {
            return new MySqlConnection(_connectionString);
        }

        /// <summary>
        /// The new connection stays open after this call and can be reached through the returned
        /// transaction's Connection property.
        /// </summary>
        public static Task<DbTransaction> GetTransactionObjAsync(string _connectionString)
        {
            return MySqlServer.GetTransactionObjAsync(MySqlServer.GetConnectionObject(_connectionString));
        }

        /// <summary>
        /// Opens the connection synchronously when needed, then begins the transaction
        /// asynchronously.
        /// </summary>
        public static async Task<DbTransaction> GetTransactionObjAsync(MySqlConnection cn)
        {
            if (cn.State != ConnectionState.Open)
            {
                cn.Open();
            }

            return (MySqlTransaction)await cn.BeginTransactionAsync();
        }

        /// <summary>
        /// Commits asynchronously; the transaction must not be null.
        /// </summary>
        public static Task CommitTransactionAsync(DbTransaction transaction)
        {
            return transaction.CommitAsync();
        }

        /// <summary>
        /// Begins a transaction on a new connection. Pass it to the transaction overload of
        /// ExecuteNoneQuery for each statement, then to CommitTransaction.
        /// </summary>
        public static MySqlTransaction GetTransactionObj(string _connectionString)
        {
            return GetTransactionObj(MySqlServer.GetConnectionObject(_connectionString));
        }

        /// <summary>
        /// Reuses the caller's connection, opening it only if it is not already open.
        /// </summary>
        public static MySqlTransaction GetTransactionObj(MySqlConnection cn)
        {
            if (cn.State != ConnectionState.Open)
            {
                cn.Open();
            }

            return (MySqlTransaction)cn.BeginTransaction();
        }

        /// <summary>
        /// A null transaction is ignored, so nothing is committed and no error is raised.
        /// </summary>
        public static void CommitTransaction(MySqlTransaction transaction)
        {
            if (transaction != null)
            {
                transaction.Commit();
            }
        }
    }
}
