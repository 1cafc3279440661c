using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Dot.StreamObject
{
  /// <summary>
  /// The rows of a SELECT, read one at a time.
  /// </summary>
  public class QueryRows
  {
    private StreamContext _Trans;
    private SqliteDataReader _Reader;
    private int _Read;

    public QueryRows(StreamContext objTrans)
    {
      this._Trans = objTrans;
    }

    public string CommandText { get; set; } = "";

    /// <summary>
    /// rows read at most, 0: no limit.
    /// </summary>
    public int Top { get; set; }

    public bool EOF { get; private set; } = true;

    public void Open()
    {
      this._Reader = this._Trans.Command(this.CommandText, new List<object>()).ExecuteReader();
      this._Read = 0;
      MoveNext();
    }

    public void MoveNext()
    {
      this.EOF = (this.Top > 0 && this._Read >= this.Top) || !this._Reader.Read();
      this._Read++;
    }

    /// <summary>
    /// the value of the current row's column.
    /// </summary>
    public object this[int i]
    {
      get { return this._Reader.IsDBNull(i) ? "" : this._Reader.GetValue(i); }
    }

    public void Close()
    {
      this._Reader.Close();
    }
  }
}
