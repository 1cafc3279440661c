using System;
using System.Globalization;
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
  /// <summary>
  /// A panel's defaults per field (ZZDEFAULT).
  /// </summary>
  public class ZZDefault
  {
    public string UID_CODE { get; set; } = "";
    public string ZZLiveBlock { get; set; } = "";
    public StreamContext Trans { get; set; }
    public string ZZLOGON_ID { get; set; } = "";

    /// <summary>
    /// the current value, or, where that is empty, the default kept for this panel and field.
    /// </summary>
    public string getDefault(string cField, string cCurrent)
    {
      if (!Dot.StreamObject.Util.IsNullOrEmpty(cCurrent)) return cCurrent;
      object objValue = Kept(cField);
      return objValue is string ? (string)objValue : cCurrent;
    }

    public DateTime getDefault(string cField, DateTime dCurrent)
    {
      if (!Dot.StreamObject.Util.IsNullOrEmpty(dCurrent)) return dCurrent;
      object objValue = Kept(cField);
      return objValue is string ? DateTime.Parse((string)objValue, CultureInfo.InvariantCulture) : dCurrent;
    }

    private object Kept(string cField)
    {
      var objRow = this.Trans.QueryRow("SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0 AND FIELD_NAME = @p1", this.UID_CODE, cField);
      return objRow == null ? null : objRow["DEFAULT_VALUE"];
    }
  }

  /// <summary>
  /// A user's settings (ZZSETTING).
  /// </summary>
  public class ZZSetting
  {
    public string ZZLOGON_ID { get; set; } = "";
    public StreamContext Trans { get; set; }

    /// <summary>
    /// the user's setting of that name, else cDefault; "YES" is true.
    /// </summary>
    public bool getBoolean(string cName, string cDefault)
    {
      var objRow = this.Trans.QueryRow("SELECT SETTING_VALUE FROM ZZSETTING WHERE USER_ID = @p0 AND SETTING_NAME = @p1", this.ZZLOGON_ID, cName);
      return (objRow == null ? cDefault : Convert.ToString(objRow["SETTING_VALUE"])) == "YES";
    }
  }
}
