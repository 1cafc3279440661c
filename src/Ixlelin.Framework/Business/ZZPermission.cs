using System;
using System.Collections.Generic;
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
  /// <summary>
  /// A user's rights on a panel (ZZDOCAUTH).
  /// </summary>
  public class ZZDocsPermission
  {
    public string ZZLiveBlock { get; set; } = "";
    public StreamContext Trans { get; set; }

    /// <summary>
    /// true where the user holds that right (ACCESS, ADDNEW, UPDATE, DELETE) on that panel.
    /// </summary>
    public bool AccessRight(string cUID_CODE, string cLOGON_ID, string cRIGHT_CODE)
    {
      return this.Trans.QueryRow("SELECT 1 FROM ZZDOCAUTH WHERE USER_ID = @p0 AND UID_CODE = @p1 AND RIGHT_CODE = @p2", cLOGON_ID, cUID_CODE, cRIGHT_CODE) != null;
    }
  }

  /// <summary>
  /// A user's data rights on a table (ZZDATAUTH).
  /// </summary>
  public class ZZDataPermission
  {
    public string ZZLiveBlock { get; set; } = "";
    public StreamContext Trans { get; set; }
    public string TABLE_NAME { get; set; } = "";
    public string ZZLOGON_ID { get; set; } = "";
    public ZZAccessAuth ACCESS_AUTH { get; private set; } = new ZZAccessAuth(null);

    /// <summary>
    /// loads ACCESS_AUTH: this user's data rights on TABLE_NAME.
    /// </summary>
    public void DataAccessRight()
    {
      this.ACCESS_AUTH = Load();
    }

    public void AccessCondition(Condition objCondition)
    {
      Restrict(objCondition);
    }

    public void UpdateCondition(Condition objCondition)
    {
      Restrict(objCondition);
    }

    public void DeleteCondition(Condition objCondition)
    {
      Restrict(objCondition);
    }

    /// <summary>
    /// rows whose ZSECURITY_CODEn equal the user's non-empty codes for TABLE_NAME; no rights kept, no restriction.
    /// </summary>
    private void Restrict(Condition objCondition)
    {
      ZZAccessAuth objAuth = Load();
      for (int i = 1; i <= 6; i++)
      {
        string cCode = objAuth.getValue("SECURITY_CODE" + i);
        if (cCode != "") objCondition.Equals("ZSECURITY_CODE" + i, cCode);
      }
    }

    private ZZAccessAuth Load()
    {
      return new ZZAccessAuth(this.Trans.QueryRow("SELECT * FROM ZZDATAUTH WHERE USER_ID = @p0 AND TABLE_NAME = @p1", this.ZZLOGON_ID, this.TABLE_NAME));
    }
  }

  /// <summary>
  /// One row of data rights: SECURITY_CODE1..6, SECURITY_RIGHT.
  /// </summary>
  public class ZZAccessAuth
  {
    private Dictionary<string, object> _Row;

    public ZZAccessAuth(Dictionary<string, object> objRow)
    {
      this._Row = objRow ?? new Dictionary<string, object>();
    }

    public string getValue(string cName)
    {
      object objValue;
      return this._Row.TryGetValue(cName, out objValue) && !(objValue is DBNull) ? Convert.ToString(objValue) : "";
    }

    public int getInteger(string cName)
    {
      int iValue;
      return int.TryParse(getValue(cName), out iValue) ? iValue : 0;
    }
  }
}
