/*
 * Reflects an entity type once into a table name and index-aligned lists of column names and
 * properties, caches that per type, and converts values between property types and what SQLite
 * stores. Index i means the same column in SelectSql, Get, Set and the reader columns that
 * StreamContext reads. Dates are written as invariant text, and a default DateTime is written as
 * NULL.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Dot.StreamObject.Mapping
{
  /// <summary>
  /// The table and the columns that an entity type maps, and the conversions between its properties and SQLite.
  /// </summary>
  internal class EntityMap
  {
    /// <summary>
    /// Shared across threads; Of holds the lock for both the lookup and the build, so each type is
    /// reflected only once.
    /// </summary>
    private static readonly Dictionary<Type, EntityMap> _Maps = new Dictionary<Type, EntityMap>();

    public string TableName = "";
    public List<string> Columns = new List<string>();
    public List<PropertyInfo> Properties = new List<PropertyInfo>();

    public static EntityMap Of(Type objType)
    {
      lock (_Maps)
      {
        EntityMap objMap;
        if (_Maps.TryGetValue(objType, out objMap)) return objMap;
        objMap = new EntityMap();
        foreach (PropertyInfo objProperty in objType.GetProperties())
        {
          AttributeMapping am = (AttributeMapping)Attribute.GetCustomAttribute(objProperty, typeof(AttributeMapping));
          // Properties without AttributeMapping are not columns and are never read or written.
          if (am == null) continue;
          // Every mapped property overwrites TableName, so the last one in reflection order
          // decides the table.
          objMap.TableName = am.TableName;
          objMap.Columns.Add(am.ColumnName);
          objMap.Properties.Add(objProperty);
        }
        _Maps[objType] = objMap;
        return objMap;
      }
    }

    public string SelectSql()
    {
      return "SELECT " + string.Join(", ", this.Columns.ConvertAll(QuoteName)) + " FROM " + QuoteName(this.TableName);
    }

    public object Get(EntityObject objEntity, int i)
    {
      return ToDb(this.Properties[i].GetValue(objEntity));
    }

    public void Set(EntityObject objEntity, int i, object objValue)
    {
      this.Properties[i].SetValue(objEntity, FromDb(objValue, this.Properties[i].PropertyType));
    }

    public static object ToDb(object objValue)
    {
      if (objValue is DateTime)
      {
        DateTime dValue = (DateTime)objValue;
        // A set date becomes text in yyyy-MM-dd HH:mm:ss form, so fractions of a second are lost.
        if (dValue == default(DateTime)) return DBNull.Value;
        return dValue.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
      }
      return objValue ?? DBNull.Value;
    }

    public static object FromDb(object objValue, Type objType)
    {
      if (objValue == null || objValue is DBNull)
      {
        // NULL reads back as "" for strings and as the type's default for value types, such as 0
        // for decimal or default(DateTime), which ToDb turns back into NULL.
        return objType == typeof(string) ? "" : Activator.CreateInstance(objType);
      }
      if (objType == typeof(DateTime) && objValue is string)
      {
        // Dates stored as text are parsed with the invariant culture, matching the format ToDb
        // writes.
        return DateTime.Parse((string)objValue, CultureInfo.InvariantCulture);
      }
      // Other values are converted to the property's type, such as a long from SQLite into an int
      // property; a value that cannot be converted throws.
      return Convert.ChangeType(objValue, objType, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// a column, or TABLE.COLUMN, as a quoted SQL name.
    /// </summary>
    public static string QuoteName(string cColumn)
    {
      // Example: ADJHDTM.ADJ_NO becomes "ADJHDTM"."ADJ_NO"; any embedded quote is doubled before
      // the dot is split.
      return "\"" + cColumn.Replace("\"", "\"\"").Replace(".", "\".\"") + "\"";
    }
  }
}
