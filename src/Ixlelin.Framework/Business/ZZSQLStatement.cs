using System;
using System.Collections.Generic;
using Dot.StreamObject;
using Dot.StreamObject.Mapping;

namespace Ixlelin.Framework.Business
{
  /// <summary>
  /// A panel's query, kept in ZZQUERY.
  /// </summary>
  public class ZZSQLStatement
  {
    public StreamContext Trans { get; set; }
    public string UID_CODE { get; set; } = "";
    public string ZZLiveBlock { get; set; } = "";
    /// <summary>
    /// rows at most, 0: no limit.
    /// </summary>
    public int Restrict { get; set; }
    public ZZQLite oZZQLite { get; private set; }

    /// <summary>
    /// loads that query's SELECT into oZZQLite.
    /// </summary>
    public void Process(string cQUERY_ID)
    {
      var objRow = this.Trans.QueryRow("SELECT SQL_TEXT FROM ZZQUERY WHERE UID_CODE = @p0 AND QUERY_ID = @p1", this.UID_CODE, cQUERY_ID);
      if (objRow == null) throw new LogisticException(cQUERY_ID, "DataNotFd", this.UID_CODE);
      this.oZZQLite = new ZZQLite((string)objRow["SQL_TEXT"], this.Restrict);
    }
  }

  /// <summary>
  /// A SELECT TABLE.COLUMN, ... FROM ..., its filters and its columns.
  /// </summary>
  public class ZZQLite
  {
    private string _Select;
    private int _Restrict;
    private List<string> _Clauses = new List<string>();

    public ZZQLite(string cSelect, int iRestrict)
    {
      this._Select = cSelect;
      this._Restrict = iRestrict;
      int iFrom = cSelect.IndexOf(" FROM ", StringComparison.OrdinalIgnoreCase);
      foreach (string cColumn in cSelect.Substring(7, iFrom - 7).Split(','))
      {
        string[] cNames = cColumn.Trim().Split('.');
        this.AttributeMappings.Add(new AttributeMapping { TableName = cNames[0], ColumnName = cNames[1], Name = cNames[1] });
      }
    }

    /// <summary>
    /// the selected columns.
    /// </summary>
    public List<AttributeMapping> AttributeMappings { get; } = new List<AttributeMapping>();

    public string SQLStatement { get; private set; } = "";

    /// <summary>
    /// adds "column LIKE value"; nothing where the column is empty.
    /// </summary>
    public void AddXWhereClause(string cPrefix, string cColumn, string cValue)
    {
      if (string.IsNullOrEmpty(cColumn)) return;
      this._Clauses.Add(EntityMap.QuoteName(cPrefix + cColumn) + " LIKE '" + (cValue ?? "").Replace("'", "''") + "'");
    }

    public void Make()
    {
      this.SQLStatement = this._Select;
      if (this._Clauses.Count > 0) this.SQLStatement += " WHERE " + string.Join(" AND ", this._Clauses);
      if (this._Restrict > 0) this.SQLStatement += " LIMIT " + this._Restrict;
    }
  }

  /// <summary>
  /// A column of the database.
  /// </summary>
  public class ZZCOLUMN
  {
    public StreamContext Trans { get; set; }
    /// <summary>
    /// true where the column is part of its table's primary key.
    /// </summary>
    public bool PK_COLUMN_BIT { get; private set; }

    public void getDefault(string cTableName, string cColumnName)
    {
      this.PK_COLUMN_BIT = this.Trans.KeyColumns(cTableName).Contains(cColumnName);
    }
  }
}
