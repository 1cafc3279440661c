using System;
using System.Collections.Generic;
using System.IO;
using Dot.StreamObject.Mapping;
using Mono.Data.Sqlite;

namespace Dot.StreamObject
{
  /// <summary>
  /// One connection and one transaction on the SQLite database that dbName names
  /// (a path, relative to the application's folder where it is not rooted).
  /// </summary>
  public class StreamContext
  {
    private SqliteConnection _Connection;
    private SqliteTransaction _Transaction;

    public StreamContext(string cDbName)
    {
      // With FailIfMissing, Open throws when the file does not exist instead of creating an empty
      // database; Path.Combine keeps a rooted cDbName as it is.
      this._Connection = new SqliteConnection("Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, cDbName) + ";FailIfMissing=True");
      this._Connection.Open();
      this._Transaction = this._Connection.BeginTransaction();
    }

    /// <summary>
    /// changes are made only when true.
    /// </summary>
    public bool Writeable { get; set; }

    /// <summary>
    /// commits, then goes on in a new transaction.
    /// </summary>
    public void Commit()
    {
      this._Transaction.Commit();
      // Begins the next transaction immediately so that later commands still run inside one.
      this._Transaction = this._Connection.BeginTransaction();
    }

    public void RollBack()
    {
      this._Transaction.Rollback();
      this._Transaction = this._Connection.BeginTransaction();
    }

    /// <summary>
    /// what was not committed is lost.
    /// </summary>
    public void Close()
    {
      // Disposing the transaction without a Commit rolls back the work that was not committed.
      this._Transaction.Dispose();
      this._Connection.Close();
    }

    /// <summary>
    /// fills the object by its key and sets Verified where the row is found.
    /// </summary>
    public void RetrieveEntity(EntityObject objEntity)
    {
      EntityMap objMap = EntityMap.Of(objEntity.GetType());
      List<object> objArgs = new List<object>();
      // The key values bind as @p0 onward. When no row is found, the object keeps its values and
      // Verified is left unchanged.
      string cSql = objMap.SelectSql() + " WHERE " + KeyWhere(objMap, objEntity, objArgs) + " LIMIT 1";
      using (SqliteDataReader objReader = Command(cSql, objArgs).ExecuteReader())
      {
        if (objReader.Read()) Fill(objMap, objEntity, objReader);
      }
    }

    public EntityObject RetrieveEntity(CriteriaRetrieve objRetrieve)
    {
      List<EntityObject> objEntitys = RetrieveEntitys(objRetrieve);
      // Reads every matching row and returns only the first, or null when none match; set Top to 1
      // to read a single row.
      return objEntitys.Count > 0 ? objEntitys[0] : null;
    }

    public List<EntityObject> RetrieveEntitys(CriteriaRetrieve objRetrieve)
    {
      return RetrieveEntitys<EntityObject>(objRetrieve);
    }

    public List<T> RetrieveEntitys<T>(CriteriaRetrieve objRetrieve) where T : EntityObject
    {
      EntityMap objMap = EntityMap.Of(objRetrieve.EntityType);
      List<object> objArgs = new List<object>();
      List<T> objEntitys = new List<T>();
      using (SqliteDataReader objReader = Command(objRetrieve.ToSql(objMap, objArgs), objArgs).ExecuteReader())
      {
        while (objReader.Read())
        {
          // Needs a public parameterless constructor; the cast throws when EntityType is not a T.
          T objEntity = (T)Activator.CreateInstance(objRetrieve.EntityType);
          Fill(objMap, objEntity, objReader);
          objEntitys.Add(objEntity);
        }
      }
      return objEntitys;
    }

    /// <summary>
    /// inserts an object that is not Verified, updates one that is.
    /// </summary>
    public void SaveChanges(EntityObject objEntity)
    {
      EntityMap objMap = EntityMap.Of(objEntity.GetType());
      List<object> objArgs = new List<object>();
      List<string> objNames = new List<string>();
      List<string> objParams = new List<string>();
      List<string> objSets = new List<string>();
      // Builds the name, placeholder, SET pair and value for every column, so both INSERT and
      // UPDATE use @p0 to @pN-1 in column order.
      for (int i = 0; i < objMap.Columns.Count; i++)
      {
        objNames.Add(EntityMap.QuoteName(objMap.Columns[i]));
        objParams.Add("@p" + i);
        objSets.Add(objNames[i] + " = @p" + i);
        objArgs.Add(objMap.Get(objEntity, i));
      }
      string cSql;
      if (objEntity.Verified)
      {
        // KeyWhere adds the key values after the column values; with three columns and one key,
        // the WHERE uses @p3. The key values are the current property values, so changing a key
        // property first makes the UPDATE target the row with the new key.
        cSql = "UPDATE " + EntityMap.QuoteName(objMap.TableName) + " SET " + string.Join(", ", objSets) + " WHERE " + KeyWhere(objMap, objEntity, objArgs);
      }
      else
      {
        cSql = "INSERT INTO " + EntityMap.QuoteName(objMap.TableName) + " (" + string.Join(", ", objNames) + ") VALUES (" + string.Join(", ", objParams) + ")";
      }
      // When the context is not Writeable this throws, and Verified stays as it was.
      Execute(cSql, objArgs.ToArray());
      objEntity.Verified = true;
    }

    /// <summary>
    /// deletes the object's row by its key.
    /// </summary>
    public void DeleteEntity(EntityObject objEntity)
    {
      EntityMap objMap = EntityMap.Of(objEntity.GetType());
      List<object> objArgs = new List<object>();
      Execute("DELETE FROM " + EntityMap.QuoteName(objMap.TableName) + " WHERE " + KeyWhere(objMap, objEntity, objArgs), objArgs.ToArray());
      // Cleared even when no row matched, so a later SaveChanges inserts.
      objEntity.Verified = false;
    }

    /// <summary>
    /// the columns of the table's primary key.
    /// </summary>
    internal List<string> KeyColumns(string cTableName)
    {
      List<string> objKeys = new List<string>();
      using (SqliteDataReader objReader = Command("PRAGMA table_info(" + EntityMap.QuoteName(cTableName) + ")", new List<object>()).ExecuteReader())
      {
        while (objReader.Read())
        {
          if (Convert.ToInt32(objReader["pk"]) > 0) objKeys.Add((string)objReader["name"]);
        }
      }
      return objKeys;
    }

    /// <summary>
    /// the first row of a query, column name to value, or null.
    /// </summary>
    internal Dictionary<string, object> QueryRow(string cSql, params object[] objArgs)
    {
      // The params array is copied into a list so the values bind as @p0, @p1 and so on, in order.
      using (SqliteDataReader objReader = Command(cSql, new List<object>(objArgs)).ExecuteReader())
      {
        if (!objReader.Read()) return null;
        Dictionary<string, object> objRow = new Dictionary<string, object>();
        // When a name repeats in the select list, the last value wins.
        for (int i = 0; i < objReader.FieldCount; i++) objRow[objReader.GetName(i)] = objReader.GetValue(i);
        return objRow;
      }
    }

    internal int Execute(string cSql, params object[] objArgs)
    {
      // Only writes are guarded; reads and QueryRow also work on a context that is not Writeable.
      if (!this.Writeable) throw new InvalidOperationException("StreamContext is not Writeable");
      return Command(cSql, new List<object>(objArgs)).ExecuteNonQuery();
    }

    internal SqliteCommand Command(string cSql, List<object> objArgs)
    {
      SqliteCommand objCommand = new SqliteCommand(cSql, this._Connection, this._Transaction);
      // Binds by position: the i-th value is @pi, so the SQL must number its placeholders from 0
      // in the list's order.
      for (int i = 0; i < objArgs.Count; i++) objCommand.Parameters.AddWithValue("@p" + i, objArgs[i]);
      return objCommand;
    }

    private string KeyWhere(EntityMap objMap, EntityObject objEntity, List<object> objArgs)
    {
      List<string> objTerms = new List<string>();
      foreach (string cKey in KeyColumns(objMap.TableName))
      {
        // Each key column must also be a mapped column, because IndexOf returns -1 for any other
        // name and Get then throws.
        objTerms.Add(EntityMap.QuoteName(cKey) + " = @p" + objArgs.Count);
        objArgs.Add(objMap.Get(objEntity, objMap.Columns.IndexOf(cKey)));
      }
      return string.Join(" AND ", objTerms);
    }

    private static void Fill(EntityMap objMap, EntityObject objEntity, SqliteDataReader objReader)
    {
      // Relies on the reader's columns following the map's column order, which holds for SQL built
      // from SelectSql.
      for (int i = 0; i < objMap.Columns.Count; i++) objMap.Set(objEntity, i, objReader.GetValue(i));
      objEntity.Verified = true;
    }
  }
}
