/*
 * Maps one TRANTBM row to properties through AttributeMapping, and records a stock movement by
 * setting its direction code and handing the whole object to the StreamContext in Trans.
 * IncreaseTransaction and DecreaseTransaction differ only in the direction code they set. The
 * caller fills the other fields and Trans first, and no field is checked here.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.UserDefine
{
  /// <summary>
  /// An inventory transaction: one stock movement in TRANTBM.
  /// </summary>
  public class ZZTRANTBM : EntityObject
  {
    /// <summary>
    /// not mapped to a column; it must be set before either transaction method, since both call
    /// SaveChanges on it.
    /// </summary>
    public StreamContext Trans { get; set; }
    public string ZZLiveBlock { get; set; } = "";

    /// <summary>
    /// the logon id is stored in the ZADD_USER column.
    /// </summary>
    [AttributeMapping(TableName = "TRANTBM", ColumnName = "ZADD_USER")]
    public string ZZLOGON_ID { get; set; } = "";

    [AttributeMapping(TableName = "TRANTBM", ColumnName = "UID_CODE")]
    public string UID_CODE { get; set; } = "";

    /// <summary>
    /// I: into stock, O: out of it.
    /// </summary>
    [AttributeMapping(TableName = "TRANTBM", ColumnName = "TRANS_IO_CODE")]
    public string TRANS_IO_CODE { get; private set; } = "";

    [AttributeMapping(TableName = "TRANTBM", ColumnName = "TRANS_CODE")]
    public string TRANS_CODE { get; set; } = "";

    [AttributeMapping(TableName = "TRANTBM", ColumnName = "TRANS_TP_CODE")]
    public string TRANS_TP_CODE { get; set; } = "";

    /// <summary>
    /// left unset, it is default(DateTime).
    /// </summary>
    [AttributeMapping(TableName = "TRANTBM", ColumnName = "TRANS_DATE")]
    public DateTime TRANS_DATE { get; set; }

    [AttributeMapping(TableName = "TRANTBM", ColumnName = "WH_CODE")]
    public string WH_CODE { get; set; } = "";

    [AttributeMapping(TableName = "TRANTBM", ColumnName = "ITEM_NO")]
    public string ITEM_NO { get; set; } = "";

    [AttributeMapping(TableName = "TRANTBM", ColumnName = "BAT_NO")]
    public string BAT_NO { get; set; } = "";

    [AttributeMapping(TableName = "TRANTBM", ColumnName = "BAT_DT")]
    public string BAT_DT { get; set; } = "";

    /// <summary>
    /// saved as given by both methods; the direction lies in TRANS_IO_CODE, not in the sign of the
    /// quantity.
    /// </summary>
    [AttributeMapping(TableName = "TRANTBM", ColumnName = "TRANS_QTY")]
    public decimal TRANS_QTY { get; set; }

    [AttributeMapping(TableName = "TRANTBM", ColumnName = "TRANS_QTY2")]
    public decimal TRANS_QTY2 { get; set; }

    [AttributeMapping(TableName = "TRANTBM", ColumnName = "UNIT_PRICE")]
    public decimal UNIT_PRICE { get; set; }

    [AttributeMapping(TableName = "TRANTBM", ColumnName = "REFX_NO")]
    public string REFX_NO { get; set; } = "";

    [AttributeMapping(TableName = "TRANTBM", ColumnName = "TRANS_UDFX1")]
    public string TRANS_UDFX1 { get; set; } = "";

    [AttributeMapping(TableName = "TRANTBM", ColumnName = "TRANS_UDFX2")]
    public string TRANS_UDFX2 { get; set; } = "";

    [AttributeMapping(TableName = "TRANTBM", ColumnName = "TRANS_UDFX3")]
    public string TRANS_UDFX3 { get; set; } = "";

    [AttributeMapping(TableName = "TRANTBM", ColumnName = "TRANS_UDFX4")]
    public string TRANS_UDFX4 { get; set; } = "";

    [AttributeMapping(TableName = "TRANTBM", ColumnName = "TRANS_UDFX5")]
    public string TRANS_UDFX5 { get; set; } = "";

    [AttributeMapping(TableName = "TRANTBM", ColumnName = "TRANS_UDFX6")]
    public string TRANS_UDFX6 { get; set; } = "";

    /// <summary>
    /// writes TRANS_QTY of ITEM_NO into WH_CODE.
    /// </summary>
    public void IncreaseTransaction()
    {
      // set before SaveChanges so the saved object carries the direction; only these two methods
      // can change it, because its setter is private.
      this.TRANS_IO_CODE = "I";
      this.Trans.SaveChanges(this);
    }

    /// <summary>
    /// writes TRANS_QTY of ITEM_NO out of WH_CODE.
    /// </summary>
    public void DecreaseTransaction()
    {
      // same steps as IncreaseTransaction, with the other code.
      this.TRANS_IO_CODE = "O";
      this.Trans.SaveChanges(this);
    }
  }
}
