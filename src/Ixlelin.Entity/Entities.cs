/*
 * Declares the entity classes that StreamContext reads and writes: each mapped property names its
 * table and its column. The order in which reflection returns these properties sets the column
 * order that EntityMap uses for SELECT, INSERT and reader indexes. Strings start as "" and dates
 * at their default; EntityMap writes those dates as NULL and reads NULL back as "" or the default,
 * so an unfilled object and a row of NULLs look the same. Which columns form each key is read from
 * the database's primary key at run time, not from these classes.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
  /// <summary>
  /// ADJHDTM: the adjustment header.
  /// </summary>
  public class ADJHDTMEntity : EntityObject
  {
    /// <summary>
    /// The mapping follows ColumnName rather than the property name, so renaming only the property
    /// keeps the same column.
    /// </summary>
    [AttributeMapping(TableName = "ADJHDTM", ColumnName = "ADJ_NO")]
    public string ADJ_NO { get; set; } = "";

    [AttributeMapping(TableName = "ADJHDTM", ColumnName = "COMP_CODE")]
    public string COMP_CODE { get; set; } = "";

    [AttributeMapping(TableName = "ADJHDTM", ColumnName = "ODTP_STATUS")]
    public string ODTP_STATUS { get; set; } = "";

    [AttributeMapping(TableName = "ADJHDTM", ColumnName = "TRANS_CODE")]
    public string TRANS_CODE { get; set; } = "";

    [AttributeMapping(TableName = "ADJHDTM", ColumnName = "WH_CODE")]
    public string WH_CODE { get; set; } = "";

    /// <summary>
    /// A TRANS_DATE left at its default is saved as NULL, and a set one as invariant text.
    /// </summary>
    [AttributeMapping(TableName = "ADJHDTM", ColumnName = "TRANS_DATE")]
    public DateTime TRANS_DATE { get; set; }

    [AttributeMapping(TableName = "ADJHDTM", ColumnName = "ODTP_CODE")]
    public string ODTP_CODE { get; set; } = "";

    [AttributeMapping(TableName = "ADJHDTM", ColumnName = "REFX_NO")]
    public string REFX_NO { get; set; } = "";

    [AttributeMapping(TableName = "ADJHDTM", ColumnName = "ADJ_ODTP_RMKS")]
    public string ADJ_ODTP_RMKS { get; set; } = "";

    /// <summary>
    /// Only whole seconds are kept, so a value read back can differ from the one saved by its
    /// fraction of a second.
    /// </summary>
    [AttributeMapping(TableName = "ADJHDTM", ColumnName = "ZADD_DATE")]
    public DateTime ZADD_DATE { get; set; }

    [AttributeMapping(TableName = "ADJHDTM", ColumnName = "ZADD_USER")]
    public string ZADD_USER { get; set; } = "";

    [AttributeMapping(TableName = "ADJHDTM", ColumnName = "ZCHG_DATE")]
    public DateTime ZCHG_DATE { get; set; }

    [AttributeMapping(TableName = "ADJHDTM", ColumnName = "ZCHG_USER")]
    public string ZCHG_USER { get; set; } = "";

    [AttributeMapping(TableName = "ADJHDTM", ColumnName = "ZSECURITY_CODE1")]
    public string ZSECURITY_CODE1 { get; set; } = "";

    [AttributeMapping(TableName = "ADJHDTM", ColumnName = "ZSECURITY_CODE2")]
    public string ZSECURITY_CODE2 { get; set; } = "";

    [AttributeMapping(TableName = "ADJHDTM", ColumnName = "ZSECURITY_CODE3")]
    public string ZSECURITY_CODE3 { get; set; } = "";

    [AttributeMapping(TableName = "ADJHDTM", ColumnName = "ZSECURITY_CODE4")]
    public string ZSECURITY_CODE4 { get; set; } = "";

    [AttributeMapping(TableName = "ADJHDTM", ColumnName = "ZSECURITY_CODE5")]
    public string ZSECURITY_CODE5 { get; set; } = "";

    [AttributeMapping(TableName = "ADJHDTM", ColumnName = "ZSECURITY_CODE6")]
    public string ZSECURITY_CODE6 { get; set; } = "";

    /// <summary>
    /// A NULL here reads back as 0; a stored integer arrives from SQLite as a long and
    /// Convert.ChangeType turns it into an int.
    /// </summary>
    [AttributeMapping(TableName = "ADJHDTM", ColumnName = "ZSECURITY_RIGHT")]
    public int ZSECURITY_RIGHT { get; set; }
  }

  /// <summary>
  /// ADJDTLM: a line of an adjustment.
  /// </summary>
  public class ADJDTLMEntity : EntityObject
  {
    /// <summary>
    /// The only link from a line to its ADJHDTMEntity is this shared ADJ_NO value.
    /// </summary>
    [AttributeMapping(TableName = "ADJDTLM", ColumnName = "ADJ_NO")]
    public string ADJ_NO { get; set; } = "";

    [AttributeMapping(TableName = "ADJDTLM", ColumnName = "ADJ_DT")]
    public string ADJ_DT { get; set; } = "";

    [AttributeMapping(TableName = "ADJDTLM", ColumnName = "ITEM_NO")]
    public string ITEM_NO { get; set; } = "";

    /// <summary>
    /// A NULL quantity reads back as 0; a stored REAL or INTEGER is converted to decimal with the
    /// invariant culture.
    /// </summary>
    [AttributeMapping(TableName = "ADJDTLM", ColumnName = "TRANS_QTY")]
    public decimal TRANS_QTY { get; set; }

    [AttributeMapping(TableName = "ADJDTLM", ColumnName = "TRANS_QTY2")]
    public decimal TRANS_QTY2 { get; set; }

    [AttributeMapping(TableName = "ADJDTLM", ColumnName = "UNIT_PRICE")]
    public decimal UNIT_PRICE { get; set; }

    [AttributeMapping(TableName = "ADJDTLM", ColumnName = "REFX_NO")]
    public string REFX_NO { get; set; } = "";

    [AttributeMapping(TableName = "ADJDTLM", ColumnName = "TRANS_UDFX1")]
    public string TRANS_UDFX1 { get; set; } = "";

    [AttributeMapping(TableName = "ADJDTLM", ColumnName = "TRANS_UDFX2")]
    public string TRANS_UDFX2 { get; set; } = "";

    [AttributeMapping(TableName = "ADJDTLM", ColumnName = "TRANS_UDFX3")]
    public string TRANS_UDFX3 { get; set; } = "";

    [AttributeMapping(TableName = "ADJDTLM", ColumnName = "TRANS_UDFX4")]
    public string TRANS_UDFX4 { get; set; } = "";

    [AttributeMapping(TableName = "ADJDTLM", ColumnName = "TRANS_UDFX5")]
    public string TRANS_UDFX5 { get; set; } = "";

    [AttributeMapping(TableName = "ADJDTLM", ColumnName = "TRANS_UDFX6")]
    public string TRANS_UDFX6 { get; set; } = "";
  }

  /// <summary>
  /// ZNCOMPTM: a company.
  /// </summary>
  public class ZNCOMPTMEntity : EntityObject
  {
    /// <summary>
    /// Maps a single column, so SaveChanges on an object that is not Verified inserts only
    /// COMP_CODE, and a read fills only that column.
    /// </summary>
    [AttributeMapping(TableName = "ZNCOMPTM", ColumnName = "COMP_CODE")]
    public string COMP_CODE { get; set; } = "";
  }

  /// <summary>
  /// WHCDTBM: a warehouse.
  /// </summary>
  public class WHCDTBMEntity : EntityObject
  {
    /// <summary>
    /// Like the other single-column entities, RetrieveEntity by key sets Verified only when the row
    /// exists, which makes it usable as an existence check.
    /// </summary>
    [AttributeMapping(TableName = "WHCDTBM", ColumnName = "WH_CODE")]
    public string WH_CODE { get; set; } = "";
  }

  /// <summary>
  /// ZUODTPTM: an order type.
  /// </summary>
  public class ZUODTPTMEntity : EntityObject
  {
    [AttributeMapping(TableName = "ZUODTPTM", ColumnName = "ODTP_CODE")]
    public string ODTP_CODE { get; set; } = "";
  }

  /// <summary>
  /// TRANCDM: a transaction code; SIGN_CODE "D" adds to stock, anything else takes from it.
  /// </summary>
  public class TRANCDMEntity : EntityObject
  {
    /// <summary>
    /// Maps five columns of TRANCDM; an UPDATE or DELETE matches the row on whatever columns the
    /// table declares as its primary key.
    /// </summary>
    [AttributeMapping(TableName = "TRANCDM", ColumnName = "TRANS_CODE")]
    public string TRANS_CODE { get; set; } = "";

    [AttributeMapping(TableName = "TRANCDM", ColumnName = "TRANS_ODTP_CODE")]
    public string TRANS_ODTP_CODE { get; set; } = "";

    [AttributeMapping(TableName = "TRANCDM", ColumnName = "WH_CODE")]
    public string WH_CODE { get; set; } = "";

    [AttributeMapping(TableName = "TRANCDM", ColumnName = "TRANS_TP_CODE")]
    public string TRANS_TP_CODE { get; set; } = "";

    /// <summary>
    /// Compared as plain text; a NULL reads back as "".
    /// </summary>
    [AttributeMapping(TableName = "TRANCDM", ColumnName = "SIGN_CODE")]
    public string SIGN_CODE { get; set; } = "";
  }
}
