using System.Collections.Generic;

namespace Dot.StreamObject
{
  /// <summary>
  /// A grid: its declared columns and its rows, each row a column name to value, with its key in PK_DATA.
  /// </summary>
  public class Wxf
  {
    private Dictionary<string, object> _Row;

    public List<AttributeMapping> Columns { get; } = new List<AttributeMapping>();

    public List<Dictionary<string, object>> Rows { get; } = new List<Dictionary<string, object>>();

    public string PK_DATA { get; set; } = "";

    public void XDeclareStart()
    {
      this.Columns.Clear();
      this.Rows.Clear();
    }

    public void XDeclare(AttributeMapping objMapping)
    {
      this.Columns.Add(objMapping);
    }

    public void XDeclareFinal()
    {
    }

    public void AddNew()
    {
      this._Row = new Dictionary<string, object>();
      this.PK_DATA = "";
    }

    public object this[string cName]
    {
      get { return this._Row[cName]; }
      set { this._Row[cName] = value; }
    }

    public void Update()
    {
      this._Row["PK_DATA"] = this.PK_DATA;
      this.Rows.Add(this._Row);
    }
  }
}
