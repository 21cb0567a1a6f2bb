/*
 * Static helpers run SQL against PostgreSQL through Npgsql and Dapper. Most methods open a fresh
 * connection from a connection string that first passes through FixConnectionTimeout, then map
 * rows through a caller-supplied function into a list, load them into a DataTable, or run an
 * action per row. Other helpers build SQL fragments by reflecting over attributed properties, and
 * stamp creation and modification user fields. For transactions, GetTransactionObj opens a
 * connection and starts a transaction; the caller passes it to the transaction overload of
 * ExecuteNoneQuery and later to CommitTransaction, and none of these methods dispose that
 * connection.
 */
using Dapper;
using Microsoft.Data.SqlClient;
using Npgsql;
using EltaVik;
using EltaVik.Attributes;
using EltaVik.Interfaces;
using ZalraVia.Conversions;
using RhoLogic.Interfaces;
using CaldeNor;
using System.Data;
using System.Data.Common;
using System.Reflection;

namespace VelvaTor
{
  public static class PostgreSql
  {
    /// <summary>
    /// Appends 30-second defaults only when the text contains "Timeout" nowhere, compared
    /// case-insensitively, so a string that already has, say, "CommandTimeout=60" gets neither
    /// default. Example: "Host=h;Database=d" becomes "Host=h;Database=d;Timeout=30;
    /// CommandTimeout=30;".
    /// </summary>
    private static string FixConnectionTimeout(string _connectionString)
    {
      // Wenn KEIN Timeout gesetzt ist
      if (!_connectionString.Contains("Timeout", StringComparison.OrdinalIgnoreCase))
      {
        // Semikolon am Ende prüfen/setzen
        if (!_connectionString.EndsWith(";"))
        {
          // Without the separator the appended key would run into the value of the last existing
          // pair.
          _connectionString += ";";
        }

        // Standardwert 30 hinzufügen//Beides
        _connectionString += "Timeout=30; CommandTimeout=30;";
      }

      return _connectionString;
    }


    /// <summary>
    /// Buffers every row into a list before returning, so the connection is closed by the time the
    /// caller enumerates. A timeOut of zero or less passes null, leaving the command timeout unset
    /// so the connection string's CommandTimeout applies.
    /// </summary>
    public static IEnumerable<T> SelectFromDB<T>(Func<IDataReader, T> GetObjByDataReader, string sql,
        string _connectionString, DynamicParameters prmList = null, int timeOut = 0)
    {
      using (var c = new NpgsqlConnection(FixConnectionTimeout(_connectionString)))
      {
        c.Open();
        List<T> res = new List<T>();
        using (IDataReader dr = c.ExecuteReader(sql, prmList, null, timeOut > 0 ? timeOut : null))
        {
          while (dr.Read())
          {
            // The mapper is called once per row while the reader is positioned on that row; it
            // must read the row within this call.
            res.Add(GetObjByDataReader(dr));
          }
        }
        c.Close();

        return res;
      }
    }

    /// <summary>
    /// Does the same work as SelectFromDB synchronously; the returned task is already completed
    /// when the method returns.
    /// </summary>
    public static Task<IEnumerable<T>> SelectFromDB_Async<T>(
        Func<IDataReader, T> GetObjByDataReader,
        string sql,
        string _connectionString,
        DynamicParameters prmList = null,
        int timeOut = 0)
    {
      using (var connection = new NpgsqlConnection(FixConnectionTimeout(_connectionString)))
      {
        connection.Open();

        // Führe die Abfrage aus und speichere das Ergebnis in einer Liste
        List<T> res = new List<T>();
        using (IDataReader dr = connection.ExecuteReader(
            sql,
            prmList,
            null,

            timeOut > 0 ? timeOut : null))
        {
          while (dr.Read())
          {
            res.Add(GetObjByDataReader(dr));
          }
        }

        connection.Close();

        // Gebe die Liste der Ergebnisse als Task zurück
        return Task.FromResult<IEnumerable<T>>(res);
      }
    }

    /// <summary>
    /// Same as the first SelectFromDB, except asEdited is handed unchanged to the mapper for every
    /// row.
    /// </summary>
    public static IEnumerable<T> SelectFromDB<T>(Func<IDataReader, bool, T> GetObjByDataReader, string sql,
      string _connectionString, DynamicParameters prmList = null,
      bool asEdited = false, int timeOut = 0)
    {
      using (var c = new NpgsqlConnection(FixConnectionTimeout(_connectionString)))
      {

        c.Open();
        List<T> res = new List<T>();
        using (IDataReader dr = c.ExecuteReader(sql, prmList, null, timeOut > 0 ? timeOut : null))
        {
          while (dr.Read())
          {
            res.Add(GetObjByDataReader(dr, asEdited));
          }
        }
        c.Close();
        return res;
      }
    }


    /// <summary>
    /// Only the first row is mapped and any further rows are ignored; with no rows the result is
    /// default(T), e.g. null for a class or 0 for int. No timeout is passed, so the
    /// connection-string default applies.
    /// </summary>
    public static T SelectSingleObjectFromDB<T>(Func<IDataReader, T> GetObjByDataReader, string sql,
      string _connectionString, DynamicParameters prmList)
    {
      using (var c = new NpgsqlConnection(FixConnectionTimeout(_connectionString)))
      {
        {
          c.Open();
          T res = default;
          using (IDataReader dr = c.ExecuteReader(sql, prmList))
          {
            if (dr.Read())
            {
              res = GetObjByDataReader(dr);
            }
          }
          c.Close();
          return res;
        }
      }
    }

    /// <summary>
    /// Unlike the reader methods, timeOut is handed to Dapper as given, so the default 0 is set as
    /// the command's timeout value rather than left unset. The catch only rethrows, so exceptions
    /// reach the caller unchanged.
    /// </summary>
    public static void ExecuteNoneQuery(string sql, string _connectionString,
      DynamicParameters prmList = null, int timeOut = 0)
    {
      try
      {
        using (var c = new NpgsqlConnection(FixConnectionTimeout(_connectionString)))
        {
          c.Open();

          c.Execute(sql, prmList, null, timeOut);
        }
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// Runs on the transaction's own connection, opening it if closed and leaving it open
    /// afterwards so further commands and the commit can use it.
    /// </summary>
    public static void ExecuteNoneQuery(string sql, NpgsqlTransaction transactionObj, DynamicParameters prmList = null, int timeOut = 0)
    {
      if (transactionObj == null | transactionObj == null)
      {
        throw new Exception("Provided connection/transaction object is wrong format");
      }
      var c = transactionObj.Connection;
      try
      {
        if (c.State != ConnectionState.Open)
        {
          c.Open();
        }

        c.Execute(sql, prmList, transactionObj, timeOut);
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// Dapper converts the first column of the first row to T; a query with no rows yields
    /// default(T).
    /// </summary>
    public static T ExecuteScalar<T>(string sql, string _connectionString,
       DynamicParameters prmList = null, int timeOut = 0)
    {
      T res;
      using (var c = new NpgsqlConnection(FixConnectionTimeout(_connectionString)))
      {
        c.Open();
        res = c.ExecuteScalar<T>(sql, prmList, null, timeOut);
        c.Close();
      }
      return res;
    }

    /// <summary>
    /// Does nothing unless obj implements IUserModificationSpecific; the date is stored in UTC.
    /// </summary>
    public static void SetIUserModificationValues(object obj, int loginUserId)
    {
      if (obj is IUserModificationSpecific)
      {
        Type type = obj.GetType();
        IUserModificationSpecific uspObj = (IUserModificationSpecific)obj;
        uspObj.ModificationDate = DateTime.UtcNow;
        uspObj.ModifiedByUserId = loginUserId;
      }
    }

    /// <summary>
    /// Does nothing unless obj implements IUserCreationSpecific; the date is stored in UTC.
    /// </summary>
    public static void SetIUserCreationValues(object obj, int loginUserId)
    {
      if (obj is IUserCreationSpecific)
      {
        Type type = obj.GetType();
        IUserCreationSpecific uspObj = (IUserCreationSpecific)obj;
        uspObj.CreationDate = DateTime.UtcNow;
        uspObj.CreatedByUserId = loginUserId;
      }
    }

    /// <summary>
    /// Resets IsDefault to 0 on every row of the table; tableName is placed into the SQL text
    /// exactly as given.
    /// </summary>
    public static void ClearIsDefault(string tableName, string _connectionString)
    {
      ExecuteNoneQuery(string.Format("update {0} set IsDefault=0", tableName), _connectionString);
    }

    /// <summary>
    /// The DataTable takes its columns from the reader's schema and holds all rows after the
    /// connection closes.
    /// </summary>
    public static DataTable Select(string sql, string _connectionString, DynamicParameters prmList = null, int timeOut = 0)
    {
      DataTable tbl = new DataTable();
      using (var c = new NpgsqlConnection(FixConnectionTimeout(_connectionString)))
      {
        c.Open();
        using (IDataReader dr = c.ExecuteReader(sql, prmList, null, timeOut > 0 ? timeOut : null))
        {
          tbl.Load(dr);
        }
        c.Close();
      }
      return tbl;
    }

    /// <summary>
    /// Builds a WHERE fragment that ORs one condition per property marked with
    /// SearchPropertyAttribute, in reflection order; with no such property the result is "".
    /// Example for a type with string Name and int Age: key "ab c" gives "Name like '%ab%c%' or
    /// Cast(Age as varchar) like '%ab%c%'", while key "42" gives "Name like '%42%' or Age = 42".
    /// </summary>
    public static string GetSearchCondition(Type objType, string searchKey)
    {
      string res = "";
      // A null key becomes "", and single quotes are doubled so the key stays inside the SQL
      // string literal.
      searchKey = (searchKey ?? "").Replace("'", "''");
      bool number_mode = IsNumber(searchKey);
      foreach (System.Reflection.PropertyInfo pi in objType.GetProperties())
      {
        Attribute a = pi.GetCustomAttribute(typeof(SearchPropertyAttribute));
        if (a != null)
        {
          // Skips the property named after the type plus "Id" when the type also has a Number
          // property, e.g. CustomerId on a Customer that has Number.
          if (!(pi.Name == objType.Name + "Id" && objType.GetProperty("Number") != null))
          {
            if (pi.PropertyType == typeof(string))
            {
              if (res != "")
              {
                // Spaces become wildcards so the words match in order with anything between them;
                // "a  b" turns into "a%%b" and then collapses to "a%b".
                res += string.Format(@" or {0} like '%{1}%'", pi.Name, searchKey.Replace(" ", "%").Replace("%%", "%"));
              }
              else
              {
                res += string.Format(@"{0} like '%{1}%'", pi.Name, searchKey.Replace(" ", "%").Replace("%%", "%"));
              }
            }

            // Only int, decimal and float properties take part; a whole-number key compares them
            // by equality, any other key casts them to text and matches with like. Properties of
            // other types, such as long or DateTime, add nothing.
            if ((pi.PropertyType == typeof(int) || pi.PropertyType == typeof(decimal) || pi.PropertyType == typeof(float)) && number_mode)
            {
              if (res != "")
              {
                res += string.Format(@" or {0} = {1}", pi.Name, searchKey);
              }
              else
              {
                res += string.Format(@"{0} = {1}", pi.Name, searchKey);
              }
            }
            else if (pi.PropertyType == typeof(int) || pi.PropertyType == typeof(decimal) || pi.PropertyType == typeof(float))
            {
              if (!number_mode)
              {
                if (res != "")
                {
                  res += string.Format(@" or Cast({0} as varchar) like '%{1}%'", pi.Name, searchKey.Replace(" ", "%").Replace("%%", "%"));
                }
                else
                {
                  res += string.Format(@" Cast({0} as varchar) like '%{1}%'", pi.Name, searchKey.Replace(" ", "%").Replace("%%", "%"));
                }
              }
            }
          }
        }
      }
      return res;
    }

    /// <summary>
    /// Returns the names of properties carrying the given attribute, joined with ", " in reflection
    /// order, or "" when none carry it.
    /// </summary>
    public static string GetColumnListByAttribute(Type attributeType, Type objType)
    {
      string res = "";
      foreach (System.Reflection.PropertyInfo pi in objType.GetProperties())
      {
        Attribute a = pi.GetCustomAttribute(attributeType);
        if (a != null)
        {
          if (res == "")
          {
            res += pi.Name;
          }
          else
          {
            res = res + ", " + pi.Name;
          }
        }
      }
      return res;
    }



    /// <summary>
    /// Starts from the repository's empty entity and sets only properties whose names match a
    /// reader column exactly, case included, and whose type is string, int, decimal, DateTime or
    /// bool. Other properties keep their initial values; unconvertible values fall back to "", 0,
    /// the current UTC time or false.
    /// </summary>
    public static T GetObjByLimitedDataReader<T>(IDataReader dr, ICommonRepository<T> rep)
    {
      T res = rep.GetEmptyEntity();
      // The runtime type is used, so properties declared on a derived entity type are found too.
      Type t1 = res.GetType();
      for (int i = 0; i <= dr.FieldCount - 1; i++)
      {
        string n = dr.GetName(i);
        System.Reflection.PropertyInfo p = t1.GetProperty(n);
        if (p != null)
        {
          if (p.PropertyType == typeof(string))
          {
            p.SetValue(res, dr[p.Name].ToString("", ""));
          }
          else if (p.PropertyType == typeof(int))
          {
            p.SetValue(res, dr[p.Name].ToInt(0));
          }
          else if (p.PropertyType == typeof(decimal))
          {
            p.SetValue(res, dr[p.Name].ToDecimal(0));
          }
          else if (p.PropertyType == typeof(DateTime))
          {
            p.SetValue(res, dr[p.Name].ToDateTime(DateTime.UtcNow));
          }
          else if (p.PropertyType == typeof(bool))
          {
            p.SetValue(res, dr[p.Name].ToBooleanFromDatabase(false));
          }
        }
      }
      return res;
    }

    /// <summary>
    /// Maps rows with GetObjByLimitedDataReader; no timeout is passed, so the connection-string
    /// default applies.
    /// </summary>
    public static IEnumerable<T> SelectLimitedFromDB<T>(ICommonRepository<T> rep,
      string sql, string _connectionString, DynamicParameters prmList = null)
    {
      return SelectFromDB(dr => { return GetObjByLimitedDataReader(dr, rep); }, sql, _connectionString, prmList);
    }

    /// <summary>
    /// Collects properties marked with LookupListPropertyAttribute; a null type yields an empty
    /// list.
    /// </summary>
    public static List<LookupListPropertyStruct> GetLookupListProperties(Type t)
    {
      var res = new List<LookupListPropertyStruct>();
      if (t == null)
      {
        return res;
      }
      foreach (System.Reflection.PropertyInfo prp in t.GetProperties())
      {
        var att = prp.GetCustomAttribute(typeof(LookupListPropertyAttribute));
        if (att != null)
        {
          res.Add(new LookupListPropertyStruct(prp, (LookupListPropertyAttribute)att));
        }
      }
      // Sorts ascending by _Order; List.Sort is not stable, so entries with equal order may come
      // out in any sequence.
      res.Sort((x, y) => x._Order - y._Order);
      return res;
    }

    /// <summary>
    /// Collects properties marked with ManagerListPropertyAttribute, sorted ascending by _Order; a
    /// null type yields an empty list.
    /// </summary>
    public static List<ManagerListPropertyStruct> GetManagerListProperties(Type t)
    {
      var res = new List<ManagerListPropertyStruct>();
      if (t == null)
      {
        return res;
      }
      foreach (System.Reflection.PropertyInfo prp in t.GetProperties())
      {
        var att = prp.GetCustomAttribute(typeof(ManagerListPropertyAttribute));
        if (att != null)
        {
          res.Add(new ManagerListPropertyStruct(prp, att));
        }
      }
      res.Sort((x, y) => x._Order - y._Order);
      return res;
    }

    /// <summary>
    /// Returns every public property of the type, or an empty list for null.
    /// </summary>
    public static List<System.Reflection.PropertyInfo> GetPropertyList(Type t)
    {
      var res = new List<System.Reflection.PropertyInfo>();
      if (t == null)
      {
        return res;
      }
      foreach (System.Reflection.PropertyInfo prp in t.GetProperties())
      {
        res.Add(prp);
      }
      return res;
    }

    /// <summary>
    /// True only when the text parses as an Int32, e.g. "-5" or "42"; "12.5", "" and values beyond
    /// the Int32 range such as "99999999999" give false, so such keys take the like path.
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
    /// Calls sp as a stored procedure and loads the whole result into a DataTable before mapping,
    /// so the mapper receives DataRow objects rather than a live reader.
    /// </summary>
    public static IEnumerable<T> SelectSPFromDB<T>(Func<DataRow, T> GetObjByDataRow,
      string sp, string _connectionString,
      DynamicParameters prmList = null, int timeOut = 0)
    {
      using (var cn = new NpgsqlConnection(FixConnectionTimeout(_connectionString)))
      {
        cn.Open();
        using IDataReader dr = cn.ExecuteReader(sp, commandTimeout: timeOut > 0 ? timeOut : null,
          commandType: System.Data.CommandType.StoredProcedure, param: prmList);

        DataTable dt = new DataTable();
        dt.Load(dr);

        List<T> lst = new List<T>();

        foreach (DataRow dtr in dt.Rows)
        {
          lst.Add(GetObjByDataRow(dtr));
        }


        return lst;
      }
    }

    /// <summary>
    /// Invokes JobToDo for each row with the same otherActionArgs array. Progress adds
    /// percentageChangePerLine per row without a cap: with 5 per line, three rows report 5, 10 and
    /// 15, and forty rows would reach 200.
    /// </summary>
    public static void ExecuteActionPerRow(
      Action<IDataReader, object[]> JobToDo, object[] otherActionArgs,
      string sql, string _connectionString,
      DynamicParameters prmList = null, int timeOut = 0,
      IProgressReporter? reporter = null,
      int percentageChangePerLine = 0)
    {
      using (var c = new NpgsqlConnection(FixConnectionTimeout(_connectionString)))
      {
        c.Open();
        using (IDataReader dr = c.ExecuteReader(sql, prmList, null,
          timeOut > 0 ? timeOut : null))
        {
          decimal per = 0;

          int rn = 1;

          while (dr.Read())
          {
            if (reporter != null)
            {
              // Cancellation is checked before each row, so the current row is left unprocessed
              // and rows already handled stay done.
              if (reporter.CancelPending)
              {
                break;
              }
            }
            JobToDo.Invoke(dr, otherActionArgs);

            per += percentageChangePerLine;

            if (reporter != null)
            {
              reporter.ReportProgress((int)per, 1, LineType.Master);
            }

            rn++;
          }



        }
        c.Close();
        if (reporter != null)
        {
          // The final 100 is reported after the connection closes, also when the loop ended
          // through cancellation.
          reporter.ReportProgress(100, 1, LineType.Master);
        }
      }
    }

    /// <summary>
    /// Returns an unopened connection that the caller owns and must dispose.
    /// </summary>
    public static NpgsqlConnection GetConnectionObject(string _connectionString)
    {
      return new NpgsqlConnection(FixConnectionTimeout(_connectionString));
    }

    /// <summary>
    /// Opens the connection synchronously if needed, then begins the transaction asynchronously;
    /// the connection stays open and can be reached through the transaction's Connection.
    /// </summary>
    public static async Task<DbTransaction> GetTransactionObjAsync(NpgsqlConnection cn)
    {
      if (cn.State != ConnectionState.Open)
      {
        cn.Open();
      }
      var tx = await cn.BeginTransactionAsync();

      return tx;
    }

    /// <summary>
    /// The new connection belongs to the returned transaction and is disposed by nothing here.
    /// </summary>
    public static Task<DbTransaction> GetTransactionObjAsync(string _connectionString)
    {
      return GetTransactionObjAsync(GetConnectionObject(_connectionString));
    }

    /// <summary>
    /// A null transaction is ignored; otherwise the transaction is committed, with no rollback on
    /// failure.
    /// </summary>
    public static async Task CommitTransactionAsync(DbTransaction transaction)
    {
      if (transaction != null)
      {
        await transaction.CommitAsync();
      }
    }

    /// <summary>
    /// Synchronous counterpart of GetTransactionObjAsync; the connection stays open after the
    /// transaction begins.
    /// </summary>
    public static NpgsqlTransaction GetTransactionObj(NpgsqlConnection cn)
    {
      if (cn.State != ConnectionState.Open)
      {
        cn.Open();
      }
      var tx = cn.BeginTransaction();

      return tx;
    }

    public static NpgsqlTransaction GetTransactionObj(string _connectionString)
    {
      return GetTransactionObj(GetConnectionObject(_connectionString));
    }

    /// <summary>
    /// A null transaction is ignored, matching CommitTransactionAsync.
    /// </summary>
    public static void CommitTransaction(DbTransaction transaction)
    {
      if (transaction != null)
      {
        transaction.Commit();
      }
    }

    /// <summary>
    /// Sets the fields unconditionally, unlike SetIUserModificationValues, which checks the
    /// object's type first.
    /// </summary>
    public static void SetUserInfoBeforeUpdate(IUserModificationSpecific obj, int userId)
    {
      obj.ModifiedByUserId = userId;
      obj.ModificationDate = DateTime.UtcNow;
    }

    /// <summary>
    /// When obj also tracks modification, both the creating and modifying user become userId; the
    /// two timestamps come from separate UtcNow calls, so they can differ slightly.
    /// </summary>
    public static void SetUserInfoBeforeInsert(IUserCreationSpecific obj, int userId)
    {
      if (obj is IUserModificationSpecific)
      {
        SetUserInfoBeforeUpdate((IUserModificationSpecific)obj, userId);
      }

      obj.CreatedByUserId = userId;
      obj.CreationDate = DateTime.UtcNow;
    }

  }
}
