/*
 * Static helpers that run SQL Server commands through ADO.NET and turn the results into lists,
 * single objects, a DataTable or per-row callbacks. Each query method passes the connection string
 * through FixConnectionTimeout, opens its own connection, attaches the caller's SqlParameter
 * objects (several methods rewrite their values first), and maps rows with a delegate supplied by
 * the caller. Reflection helpers build SQL fragments and property lists from attribute-marked
 * properties, and fill entities from reader columns by name. The transaction helpers open a
 * connection and begin a transaction. The caller passes that transaction to the transaction
 * overload of ExecuteNoneQuery and later commits it.
 */
using Common_AppLayer;
using Common_AppLayer.Attributes;
using Common_AppLayer.Interfaces;
using Common_Extensions.Conversions;
using Common_Logic.Interfaces;
using Common_ProgressReport;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;


namespace Common_DbCommands;
/// <summary>
/// Holds no fields, so calls share nothing except the connection strings, parameter lists and
/// objects that callers pass in.
/// </summary>
public static class SqlServer
{
    /// <summary>
    /// A connection timeout is added only when the string contains "Timeout" nowhere, in any
    /// casing. Any key holding that word, such as Command Timeout, leaves the string unchanged.
    /// Example: "Server=a;Database=b" becomes "Server=a;Database=b;Connection Timeout=30;".
    /// </summary>
    private static string FixConnectionTimeout(string _connectionString)
    {
        if (!_connectionString.Contains("Timeout", StringComparison.OrdinalIgnoreCase))   // IF No Timeout in connection.
        {
            // Adds a separator so the new key does not run into the last value. Without it,
            // "Server=a" would become "Server=aConnection Timeout=30;".
            if (!_connectionString.EndsWith(";"))
                _connectionString += ";";
            _connectionString += "Connection Timeout=30;";
        }

        return _connectionString;
    }
    #region ----------------------------------------------------  QUERY / SELECT ------------------------------------------
    /// <summary>
    /// Reads every row into a list before returning, so the connection is already closed when the
    /// caller enumerates the result. An empty result gives an empty list, not null. A timeOut of 0
    /// or less keeps the command's default timeout.
    /// </summary>
    public static IEnumerable<T> SelectFromDB<T>(Func<IDataReader, T> GetObjByDataReader,
                                                 string sql, string _connectionString,
                                                 List<SqlParameter> prmList = null,
                                                 int timeOut = 0)
    {
        List<T> rList = new List<T>();

        _connectionString = FixConnectionTimeout(_connectionString);
        using (SqlConnection cn = new SqlConnection(_connectionString))
        {
            cn.Open();
            using (SqlCommand cm = new SqlCommand(sql, cn))
            {
                if (timeOut > 0)
                    cm.CommandTimeout = timeOut;

                if (prmList != null)
                {
                    // The parameter objects are added to this command as they are, and their Value
                    // is rewritten in place. The caller's list therefore leaves this method
                    // changed.
                    foreach (SqlParameter prm in prmList)
                    {
                        // Applies to NVarChar parameters that are not DBNull. Their value is
                        // replaced by its string form through the project's ToString extension,
                        // with an empty-string default.
                        if (prm.SqlDbType == SqlDbType.NVarChar && prm.Value != DBNull.Value)
                            prm.Value = prm.Value.ToString(defaultString: "");
                        cm.Parameters.Add(prm);
                    }
                }
                using (SqlDataReader dr = cm.ExecuteReader())
                {
                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            // The delegate gets the live reader positioned on the current row. It
                            // must read what it needs now, because the reader advances on the next
                            // loop pass.
                            T obj = GetObjByDataReader(dr);
                            rList.Add(obj);
                        }
                    }
                    dr.Dispose();
                }

                cm.Dispose();
            }
            cn.Close();
            cn.Dispose();
        }
        return rList;
    }

    /// <summary>
    /// Only command execution and row reads are awaited. Opening the connection and running the
    /// mapping delegate stay synchronous.
    /// </summary>
    public async static Task<IEnumerable<T>> SelectFromDB_Async<T>(Func<IDataReader, T> GetObjByDataReader, string sql, string _connectionString, List<SqlParameter> prmList = null, int timeOut = 0)
    {
        List<T> rList = new List<T>();

        _connectionString = FixConnectionTimeout(_connectionString);
        using (SqlConnection cn = new SqlConnection(_connectionString))
        {
            cn.Open();
            using (SqlCommand cm = new SqlCommand(sql, cn))
            {
                if (timeOut > 0)
                    cm.CommandTimeout = timeOut;

                if (prmList != null)
                {
                    foreach (SqlParameter prm in prmList)
                    {
                        if (prm.SqlDbType == SqlDbType.NVarChar && prm.Value != DBNull.Value)
                            prm.Value = prm.Value.ToString(defaultString: "");
                        cm.Parameters.Add(prm);
                    }
                }
                using (SqlDataReader dr = await cm.ExecuteReaderAsync())
                {
                    if (dr.HasRows)
                    {
                        while (await dr.ReadAsync())
                        {
                            T obj = GetObjByDataReader(dr);
                            rList.Add(obj);
                        }
                    }
                    await dr.DisposeAsync();
                }
                cm.Dispose();
            }
            cn.Close();
            cn.Dispose();
        }
        return rList;
    }

    /// <summary>
    /// Same flow as the first SelectFromDB. The single asEdited flag is handed unchanged to the
    /// delegate for every row, so all rows are mapped the same way.
    /// </summary>
    public static IEnumerable<T> SelectFromDB<T>(Func<IDataReader, bool, T> GetObjByDataReader, string sql, string _connectionString, List<SqlParameter> prmList = null, bool asEdited = false, int timeOut = 0)
    {
        List<T> rList = new List<T>();
        _connectionString = FixConnectionTimeout(_connectionString);
        using (SqlConnection cn = new SqlConnection(_connectionString))
        {
            cn.Open();
            using (SqlCommand cm = new SqlCommand(sql, cn))
            {
                if (timeOut > 0)
                    cm.CommandTimeout = timeOut;

                if (prmList != null)
                {
                    foreach (SqlParameter prm in prmList)
                    {
                        if (prm.SqlDbType == SqlDbType.NVarChar && prm.Value != DBNull.Value)
                            prm.Value = prm.Value.ToString(defaultString: "");
                        cm.Parameters.Add(prm);
                    }
                }
                using (SqlDataReader dr = cm.ExecuteReader())
                {
                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            T obj = GetObjByDataReader(dr, asEdited);
                            rList.Add(obj);
                        }
                    }
                    dr.Dispose();
                }
                cm.Dispose();
            }
            cn.Close();
            cn.Dispose();
        }
        return rList;
    }

    /// <summary>
    /// Maps only the first row; any further rows are ignored. With no rows it returns default(T),
    /// which is null for reference types and zero or empty for value types. No timeout parameter is
    /// offered, so the command's default applies. prmList has no default value, but null is
    /// accepted.
    /// </summary>
    public static T SelectSingleObjectFromDB<T>(Func<IDataReader, T> GetObjByDataReader, string sql, string _connectionString, List<SqlParameter> prmList)
    {
        _connectionString = FixConnectionTimeout(_connectionString);
        using (SqlConnection cn = new SqlConnection(_connectionString))
        {
            cn.Open();
            using (SqlCommand cm = new SqlCommand(sql, cn))
            {
                if (prmList != null)
                {
                    foreach (SqlParameter prm in prmList)
                    {
                        if (prm.SqlDbType == SqlDbType.NVarChar && prm.Value != DBNull.Value)
                            prm.Value = prm.Value.ToString(defaultString: "");
                        cm.Parameters.Add(prm);
                    }
                }
                using (SqlDataReader dr = cm.ExecuteReader())
                {
                    if (dr.HasRows)
                    {
                        // HasRows was true, so this Read positions the reader on the first row
                        // before the delegate reads it.
                        dr.Read();
                        T obj = GetObjByDataReader(dr);
                        cn.Close();
                        dr.Dispose();
                        cm.Dispose();
                        cn.Dispose();
                        return obj;
                    }
                    else
                    {
                        cn.Close();
                        dr.Dispose(); cm.Dispose();
                        cn.Dispose();
                        return default;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Loads the whole result into a DataTable through Select, then maps each DataRow. Parameters
    /// are therefore normalised by Select's rules (null to DBNull, DateTime Min/Max to DBNull,
    /// String values to text), not by the NVarChar rule of the reader methods.
    /// </summary>
    public static IEnumerable<T> SelectFromDbByAdapter<T>(Func<DataRow, T> GetObjByDataReader, string sql, string _connectionString, List<SqlParameter> prmList = null, bool asEdited = false, int timeOut = 0)
    {
        List<T> rList = new List<T>();

        DataTable dt = Select(sql, _connectionString, prmList, timeOut);
        foreach (DataRow row in dt.Rows)
        {
            T obj = GetObjByDataReader(row);
            rList.Add(obj);
        }

        return rList;
    }
    #endregion -----------------------------------------------  EXECUTE -----------------------------------------------
    /// <summary>
    /// Runs a statement that returns no rows on its own connection, which is closed afterwards. Any
    /// nonzero timeOut is applied here, while the select methods require timeOut &gt; 0.
    /// </summary>
    public static void ExecuteNoneQuery(string sql, string _connectionString, List<SqlParameter> prmList = null, int timeOut = 0)
    {
        List<object> rList = new List<object>();
        try
        {
            _connectionString = FixConnectionTimeout(_connectionString);
            using (SqlConnection cn = new SqlConnection(_connectionString))
            {
                cn.Open();
                using (SqlCommand cmd = new SqlCommand(sql, cn))
                {
                    if (timeOut != 0)
                        cmd.CommandTimeout = timeOut;

                    if (prmList != null)
                    {
                        foreach (SqlParameter prm in prmList)
                        {
                            // Null values are first replaced by DBNull, so the DateTime branch
                            // below never sees null.
                            if (prm.Value == null)
                                prm.Value = DBNull.Value;
                            else
                                if (prm.DbType == DbType.DateTime && prm.Value != DBNull.Value)
                            {
                                DateTime date = (DateTime)prm.Value;
                                if (date == DateTime.MinValue || date == DateTime.MaxValue)
                                    prm.Value = DBNull.Value;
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
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Runs the statement inside a transaction the caller owns. Nothing is committed, rolled back
    /// or closed here, so the caller must still commit through CommitTransaction and close the
    /// connection. The transaction must still be pending, since its Connection is what the command
    /// runs on.
    /// </summary>
    public static void ExecuteNoneQuery(string sql, SqlTransaction transactionObj, List<SqlParameter> prmList = null, int timeOut = 0)
    {
        try
        {
            if (transactionObj == null || transactionObj == null)
                throw new Exception("Provided connection/transaction object is wrong format");

            var transaction = transactionObj;
            var connection = transaction.Connection;
            // Opens the connection only when needed. A connection from GetTransactionObj is
            // already open, so normally this does nothing.
            if (connection.State != ConnectionState.Open)
                connection.Open();

            // The command must carry the transaction explicitly. SQL Server rejects a command on a
            // connection with a pending local transaction unless the command is enlisted in it.
            using (var cmd = new SqlCommand(sql, connection) { Transaction = transaction })
            {
                if (timeOut != 0)
                    cmd.CommandTimeout = timeOut;

                if (prmList != null)
                {
                    foreach (SqlParameter prm in prmList)
                    {
                        // Uses the same null and DateTime Min/Max rules as the connection-string
                        // overload.
                        if (prm.Value == null)
                            prm.Value = DBNull.Value;
                        else if (prm.DbType == System.Data.DbType.DateTime && prm.Value != DBNull.Value)
                        {
                            DateTime date = (DateTime)prm.Value;
                            if (date == DateTime.MinValue || date == DateTime.MaxValue)
                                prm.Value = DBNull.Value;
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
    /// Returns the first column of the first row. That is null when there are no rows, and
    /// DBNull.Value when the value is SQL NULL. Parameters are added with no value rewriting, so
    /// null values are not turned into DBNull here.
    /// </summary>
    public static object ExecuteScalar(string sql, string _connectionString, List<SqlParameter> prmList = null, int timeOut = 0)
    {
        object rObj = null;
        List<object> rs = new List<object>();
        _connectionString = FixConnectionTimeout(_connectionString);
        using (SqlConnection cn = new SqlConnection(_connectionString))
        {
            cn.Open();

            using (SqlCommand cm = new SqlCommand(sql, cn))
            {
                if (timeOut != 0)
                    cm.CommandTimeout = timeOut;

                if (prmList != null)
                {
                    foreach (SqlParameter prm in prmList)
                        cm.Parameters.Add(prm);
                }
                rObj = cm.ExecuteScalar();
                cm.Dispose();
            }
            cn.Close();
            cn.Dispose();
        }
        return rObj;
    }
    #region ----------------------------------------------------  OBJECT CLASS BASED OPERATIONS ------------------------------------------
    /// <summary>
    /// Objects that do not implement IUserModificationSpecific are left untouched. The timestamp is
    /// local time from DateTime.Now.
    /// </summary>
    public static void SetIUserModificationValues(object obj, int loggedinUserId)
    {
        if (obj is IUserModificationSpecific)
        {
            Type type = obj.GetType();

            var modObj = (IUserModificationSpecific)obj;
            modObj.ModificationDate = DateTime.Now;
            modObj.ModifiedByUserId = loggedinUserId;
        }
    }
    /// <summary>
    /// Same pattern as SetIUserModificationValues, but it fills the creation date and creating user
    /// instead.
    /// </summary>
    public static void SetIUserCreationValues(object obj, int loggedinUserId)
    {
        if (obj is IUserCreationSpecific)
        {
            Type type = obj.GetType();

            var modObj = (IUserCreationSpecific)obj;
            modObj.CreationDate = DateTime.Now;
            modObj.CreatedByUserId = loggedinUserId;
        }
    }

    #endregion
    /// <summary>
    /// The statement has no WHERE clause, so every row of the named table gets IsDefault 0. It runs
    /// through ExecuteNoneQuery with no parameters and the default timeout.
    /// </summary>
    public static void ClearIsDefault(string tableName, string _connectionString)
    {
        string sql = $"update {tableName} set IsDefault=0";

        ExecuteNoneQuery(sql, _connectionString);
    }
    #region ------------------------------------------ ADAPTER / DATATABLE ------------------------------------------------------
    /// <summary>
    /// Fills a DataTable with all rows of the result. The connection is opened before Fill, so the
    /// adapter uses it as it is. A timeOut of 0 or less keeps the default timeout.
    /// </summary>
    public static DataTable Select(string sql, string _connectionString, List<SqlParameter> prmList = null, int timeOut = 0)
    {
        DataTable dt = new DataTable();
        _connectionString = FixConnectionTimeout(_connectionString);
        using (SqlConnection cn = new SqlConnection(_connectionString))
        {
            cn.Open();
            using (SqlCommand cm = new SqlCommand(sql, cn))
            {
                if (timeOut > 0)
                    cm.CommandTimeout = timeOut;

                if (prmList != null)
                {
                    foreach (SqlParameter prm in prmList)
                    {
                        // The branches are checked in order. Null becomes DBNull. A DateTime at
                        // Min or Max becomes DBNull. Any other non-DBNull value of a DbType.String
                        // parameter is replaced by its ToString() text.
                        if (prm.Value == null)
                            prm.Value = DBNull.Value;
                        else if (prm.DbType == DbType.DateTime && prm.Value != DBNull.Value)
                        {
                            DateTime date = (DateTime)prm.Value;
                            if (date == DateTime.MinValue || date == DateTime.MaxValue)
                                prm.Value = DBNull.Value;
                        }
                        else
                            if (prm.DbType == DbType.String && prm.Value != DBNull.Value)
                            prm.Value = prm.Value.ToString();

                        cm.Parameters.Add(prm);
                    }
                }
                var da = new SqlDataAdapter(cm);
                da.Fill(dt);
                cm.Dispose();
            }
            cn.Close();
            cn.Dispose();
        }
        return dt;
    }

    #endregion
    #region -------------------------------------------- CLASS REFLEXION BASED -----------------------------------------------------

    /// <summary>
    /// Builds an OR-joined fragment over properties marked with SearchPropertyAttribute, or an
    /// empty string when none apply. String properties get a LIKE test. Int, decimal and float
    /// properties get an equality test when the key converts to Int32, otherwise a LIKE on their
    /// nvarchar cast. Properties of other types add nothing.
    /// </summary>
    public static string GetSearchCondition(Type objType, string searchKey)
    {
        string searchCondition = "";
        bool isNumber = IsNumber(searchKey);   // Check if Search key is convertible to Int or not.

        foreach (PropertyInfo p in objType.GetProperties())
        {
            Attribute attr = Attribute.GetCustomAttribute(p, typeof(SearchPropertyAttribute));
            if (attr != null)
            {
                // The property named after the type plus "Id" (for example CustomerId on Customer)
                // is skipped only when the type also has a Number property. Without Number, it
                // stays searchable.
                if (p.Name == objType.Name + "Id")  // Skip Primary keys, if there is a number defined in objType, because we treat this number property als primary key (other wise, it would be always searchable.)
                {

                    PropertyInfo n = objType.GetProperty("Number");
                    if (n != null)
                    {
                        continue;
                    }
                }


                // Single quotes are doubled for the literal, spaces become %, and one pass
                // collapses %% pairs. For example, "o'neil x" on Name gives "Name like
                // '%o''neil%x%'".
                if (p.PropertyType == typeof(string))
                    if (searchCondition != "")  // If not the first one, append OR otherwise wouldnt work, because key is ident. in all/
                        searchCondition += $" or {p.Name} like '%{searchKey.Replace("'", "''").Replace(" ", "%").Replace("%%", "%")}%'";
                    else
                        searchCondition += $"{p.Name} like '%{searchKey.Replace("'", "''").Replace(" ", "%").Replace("%%", "%")}%'";

                // The numeric key is inserted without quotes; IsNumber has already accepted it as
                // an Int32. For example, key "12" on Price gives "Price = 12", while key "1.5"
                // falls to the branch below and gives "Cast(Price as nvarchar) like '%1.5%'".
                if ((p.PropertyType == typeof(int) || p.PropertyType == typeof(decimal) || p.PropertyType == typeof(float)) && isNumber)
                    if (searchCondition != "")
                        searchCondition += $" or {p.Name} = {searchKey}";
                    else
                        searchCondition += $"{p.Name} = {searchKey}";

                else if ((p.PropertyType == typeof(int) || p.PropertyType == typeof(decimal) || p.PropertyType == typeof(float)) && !isNumber)
                {
                    if (searchCondition != "")
                        searchCondition += $" or Cast({p.Name} as nvarchar) like '%{searchKey.Replace("'", "''").Replace(" ", "%").Replace("%%", "%")}%'";
                    else
                        searchCondition += $" Cast({p.Name} as nvarchar) like '%{searchKey.Replace("'", "''").Replace(" ", "%").Replace("%%", "%")}%'";
                }
            }
        }   // end foreach
        return searchCondition;
    }

    /// <summary>
    /// Returns the names of public properties carrying attributeType, joined by ", " (for example
    /// "Id, Name"), or an empty string when none carry it. The order is whatever GetProperties
    /// returns.
    /// </summary>
    public static string GetColumnListByAttribute(Type attributeType, Type objType)
    {
        string cols = "";
        foreach (PropertyInfo p in objType.GetProperties())
        {
            Attribute attr = Attribute.GetCustomAttribute(p, attributeType);
            if (attr != null)
            {
                if (cols == "")
                    cols += p.Name;
                else
                    cols += ", " + p.Name;
            }
        }
        return cols;
    }
    #endregion
    #region ------------------------------------ SELECT LIMITTED (ID and Name)    NEW STANDARD -------------------------------------
    /// <summary>
    /// Starts from the repository's empty entity and uses that object's runtime type. For each
    /// result column, it sets the public property with the same case-sensitive name. Columns with
    /// no such property, or whose property is not string, int, decimal, DateTime or bool, are
    /// skipped, so those properties keep their empty-entity values.
    /// </summary>
    public static T GetObjByLimittedDataReader<T>(IDataReader dr, ICommonRepository<T> rep)
    {
        T obj = rep.GetEmptyEntity();
        var type = obj.GetType();

        for (int index = 0; index < dr.FieldCount; index++)
        {
            string name = dr.GetName(index);
            PropertyInfo p = type.GetProperty(name);

            if (p == null)
                continue;

            // Each type has its own fallback. string falls back to "", int to 0, decimal to 0m,
            // and DateTime to the current local time. bool goes through ToBooleanFromDatabase.
            if (p.PropertyType == typeof(string))
                p.SetValue(obj, dr[p.Name].ToString(defaultString: ""));

            else if (p.PropertyType == typeof(int))
            {
                p.SetValue(obj, dr[p.Name].ToInt(0));
            }
            else if (p.PropertyType == typeof(decimal))
                p.SetValue(obj, dr[p.Name].ToDecimal(0m));
            else if (p.PropertyType == typeof(DateTime))
                p.SetValue(obj, dr[p.Name].ToDateTime(DateTime.Now));
            else if (p.PropertyType == typeof(bool))
                p.SetValue(obj, dr[p.Name].ToBooleanFromDatabase());
        }


        return obj;
    }

    /// <summary>
    /// Same reading loop as SelectFromDB, but each row is mapped by column name through
    /// GetObjByLimittedDataReader. The query should therefore select only columns whose names match
    /// entity properties. No timeout parameter is offered.
    /// </summary>
    public static IEnumerable<T> SelectLimittedFromDB<T>(ICommonRepository<T> rep, string sql, string _connectionString, List<SqlParameter> prmList = null)
    {
        List<T> rList = new List<T>();

        _connectionString = FixConnectionTimeout(_connectionString);
        using (SqlConnection cn = new SqlConnection(_connectionString))
        {
            cn.Open();
            using (SqlCommand cm = new SqlCommand(sql, cn))
            {
                if (prmList != null)
                {
                    foreach (SqlParameter prm in prmList)
                    {
                        if (prm.SqlDbType == SqlDbType.NVarChar && prm.Value != DBNull.Value)
                            prm.Value = prm.Value.ToString(defaultString: "");
                        cm.Parameters.Add(prm);
                    }
                }
                using (SqlDataReader dr = cm.ExecuteReader())
                {
                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            T obj = GetObjByLimittedDataReader(dr, rep);
                            rList.Add(obj);
                        }
                    }
                    dr.Dispose();
                }
                cm.Dispose();
            }
            cn.Close();
            cn.Dispose();
        }
        return rList;
    }
    #endregion --------------------------------------------------------- Attribute Based CRUD ------------------------------------------
    /// <summary>
    /// A null type gives an empty list. Otherwise the result holds each public property with
    /// LookupListPropertyAttribute, sorted ascending by _Order. List.Sort is not stable, so entries
    /// with equal _Order may come out in any order.
    /// </summary>
    public static List<LookupListPropertyStruct> GetLookupListProperties(Type t)
    {
        List<LookupListPropertyStruct> rList = new List<LookupListPropertyStruct>();

        if (t == null)
            return rList;

        foreach (var property in t.GetProperties())
        {
            var attr = Attribute.GetCustomAttribute(property, typeof(LookupListPropertyAttribute));
            if (attr != null)
                rList.Add(new LookupListPropertyStruct(property, (LookupListPropertyAttribute)attr));
        }

        rList.Sort((x, y) => x._Order - y._Order);

        return rList;
    }
    /// <summary>
    /// Same approach as GetLookupListProperties, but it uses ManagerListPropertyAttribute and
    /// ManagerListPropertyStruct.
    /// </summary>
    public static List<ManagerListPropertyStruct> GetManagerListProperties(Type t)
    {
        List<ManagerListPropertyStruct> rList = new List<ManagerListPropertyStruct>();

        if (t == null)
            return rList;

        foreach (var property in t.GetProperties())
        {
            var attr = Attribute.GetCustomAttribute(property, typeof(ManagerListPropertyAttribute));
            if (attr != null)
            {
                rList.Add(new ManagerListPropertyStruct(property, (ManagerListPropertyAttribute)attr));

            }
        }

        rList.Sort((x, y) => x._Order - y._Order);

        return rList;
    }
    /// <summary>
    /// Returns all public properties (instance and static) as GetProperties reports them, or an
    /// empty list for a null type.
    /// </summary>
    public static List<PropertyInfo> GetPropertyList(Type t)
    {
        List<PropertyInfo> rList = new List<PropertyInfo>();

        if (t == null)
            return rList;

        foreach (var property in t.GetProperties())
        {
            rList.Add(property);
        }

        return rList;
    }

    /// <summary>
    /// True only when Convert.ToInt32 accepts the text. "42" passes, while "1.5", "abc" and values
    /// beyond the Int32 range fail.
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
    /// sp is the name of a stored procedure, not SQL text. Parameters are attached with no value
    /// rewriting. All rows are filled into a DataTable before mapping, and the finally block closes
    /// the connection before the list is returned or an exception leaves.
    /// </summary>
    public static IEnumerable<T> SelectSPFromDB<T>(Func<DataRow, T> GetObjByDataRow, string sp, string _connectionString, List<SqlParameter> prmList = null, int timeOut = 0)
    {
        _connectionString = FixConnectionTimeout(_connectionString);
        using (SqlConnection cn = new SqlConnection(_connectionString))
        {
            if (cn.State == ConnectionState.Closed)
                cn.Open();

            SqlCommand cm = new SqlCommand(sp, cn);
            cm.CommandType = CommandType.StoredProcedure;
            // Wrapping the already-created command in using makes sure it is disposed when the
            // block ends.
            using (SqlCommand cmd = cm)
            {
                if (timeOut > 0)
                    cmd.CommandTimeout = timeOut;

                if (prmList != null)
                {
                    foreach (SqlParameter prm in prmList)
                        cmd.Parameters.Add(prm);
                }

                List<T> rList = new List<T>();
                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                {
                    DataTable dt = new();
                    try
                    {
                        da.Fill(dt);
                        foreach (DataRow row in dt.Rows)
                            rList.Add(GetObjByDataRow(row));
                        return rList;
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                    finally
                    {
                        if (cn.State == ConnectionState.Open)
                            cn.Close();
                    }
                }

            }
        }
    }

    /// <summary>
    /// Streams the result and calls JobToDo once per row, with the live reader and otherActionArgs
    /// passed through unchanged. Before each row it checks reporter.CancelPending and stops reading
    /// when it is set. Rows already processed stay processed.
    /// </summary>
    public static void ExecuteActionPerRow(Action<IDataReader, object[]> JobToDo, object[] otherActionArgs, string sql, string _connectionString, List<SqlParameter> prmList = null, int timeOut = 0, IProgressReporter reporter = null, int percentageChangePerLine = 0)
    {
        _connectionString = FixConnectionTimeout(_connectionString);
        using (SqlConnection cn = new SqlConnection(_connectionString))
        {
            if (cn.State == ConnectionState.Closed)
                cn.Open();

            var progress = new decimal();
            using (SqlCommand cm = new SqlCommand(sql, cn))
            {
                if (timeOut > 0)
                    cm.CommandTimeout = timeOut;
                // Values above 32767 turn into 0, which SqlCommand treats as no time limit. For
                // example, 40000 becomes unlimited, while 600 stays 600 seconds.
                if (timeOut > 32767)
                    cm.CommandTimeout = 0;

                if (prmList != null)
                {
                    foreach (SqlParameter prm in prmList)
                        cm.Parameters.Add(prm);
                }
                using (SqlDataReader dr = cm.ExecuteReader())
                {
                    if (dr.HasRows)
                    {
                        int j = 1;
                        while (dr.Read())
                        {
                            if (reporter != null)
                                if (reporter.CancelPending)
                                    break;

                            JobToDo(dr, otherActionArgs);
                            // Progress grows by a fixed step per row and nothing caps it. With a
                            // step of 3, the tenth row reports 30, and 50 rows would reach 150.
                            // The caller picks the step to fit the expected row count.
                            progress = progress + percentageChangePerLine;
                            if (reporter != null)
                                reporter.ReportProgress(Convert.ToInt32(progress), 1, LineType.ProgressLine);
                            j++;
                        }
                    }
                    dr.Dispose();
                }
                cm.Dispose();
            }
            cn.Close();
            cn.Dispose();
            // 100 percent is reported once the connection is closed, including after a cancel.
            if (reporter != null)
                reporter.ReportProgress(100, 1, LineType.ProgressLine);
        }
    }

    #region ------------------------------ Transactions
    /// <summary>
    /// Returns an unopened connection with the adjusted connection string. The caller owns it and
    /// must dispose of it.
    /// </summary>
    public static SqlConnection GetConnectionObject(string _connectionString)
    {
        _connectionString = FixConnectionTimeout(_connectionString);

        return new SqlConnection(_connectionString);
    }

    /// <summary>
    /// Opens the connection when needed, then begins a transaction. Later commands must use the
    /// transaction's Connection and set its Transaction, as the transaction overload of
    /// ExecuteNoneQuery does.
    /// </summary>
    public static async Task<DbTransaction> GetTransactionObjAsync(SqlConnection cn)
    {
        if (cn.State != ConnectionState.Open)
            cn.Open();

        return await cn.BeginTransactionAsync();
    }
    /// <summary>
    /// The new connection is reachable only through the returned transaction's Connection property.
    /// That property becomes null once the transaction is committed or rolled back, so read it
    /// before committing in order to close the connection.
    /// </summary>
    public static Task<DbTransaction> GetTransactionObjAsync(string _connectionString)
    {
        var cn = GetConnectionObject(_connectionString);
        return GetTransactionObjAsync(cn);
    }
    /// <summary>
    /// A null transaction yields a completed task, so callers can commit unconditionally when no
    /// transaction was started. The connection is not closed here.
    /// </summary>
    public static Task CommitTransactionAsync(DbTransaction transaction)
    {
        if (transaction == null)
            return Task.CompletedTask;

        return transaction.CommitAsync();
    }
    /// <summary>
    /// Synchronous form of GetTransactionObjAsync. The returned SqlTransaction can be passed
    /// straight to the transaction overload of ExecuteNoneQuery.
    /// </summary>
    public static SqlTransaction GetTransactionObj(SqlConnection cn)
    {
        if (cn.State != ConnectionState.Open)
            cn.Open();

        return cn.BeginTransaction();
    }
    /// <summary>
    /// Same connection ownership as the async string overload. Close the connection through
    /// transaction.Connection before committing.
    /// </summary>
    public static SqlTransaction GetTransactionObj(string _connectionString)
    {
        var cn = GetConnectionObject(_connectionString);
        return GetTransactionObj(cn);
    }
    /// <summary>
    /// Does nothing for null. Otherwise it commits but leaves the connection open for the caller to
    /// close.
    /// </summary>
    public static void CommitTransaction(DbTransaction transaction)
    {
        if (transaction == null)
            return;

        transaction.Commit();
    }
    #endregion
}
