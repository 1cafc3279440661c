using System;

namespace Dot.StreamObject
{
  /// <summary>
  /// Base of every entity: its mapped properties are the columns of one table.
  /// </summary>
  public class EntityObject
  {
    /// <summary>
    /// true once the object was read from, or saved to, the database.
    /// </summary>
    public bool Verified { get; internal set; }
  }

  /// <summary>
  /// Maps a property to a column of a table.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]
  public class AttributeMapping : Attribute
  {
    public string TableName { get; set; } = "";
    public string ColumnName { get; set; } = "";
    /// <summary>
    /// the column's name in a grid.
    /// </summary>
    public string Name { get; set; } = "";
  }

  /// <summary>
  /// A rule of the business logic that does not hold.
  /// </summary>
  public class LogisticException : Exception
  {
    public LogisticException(string cName, string cLogistic, string cRefx)
      : base(cName + " " + cLogistic + " " + cRefx)
    {
      this.Name = cName;
      this.Logistic = cLogistic;
      this.Refx = cRefx;
    }

    public string Name { get; }
    public string Logistic { get; }
    public string Refx { get; }
  }

  public static class Util
  {
    public static bool IsNullOrEmpty(string cValue)
    {
      return string.IsNullOrEmpty(cValue);
    }

    /// <summary>
    /// a DateTime is empty at its default value.
    /// </summary>
    public static bool IsNullOrEmpty(DateTime dValue)
    {
      return dValue == default(DateTime);
    }
  }
}
