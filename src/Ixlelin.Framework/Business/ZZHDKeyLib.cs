using System;
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
  /// <summary>
  /// The key file (ZZKEYFILE): the next order number per company and order type.
  /// </summary>
  public class ZZHDKeyLib
  {
    public StreamContext Trans { get; set; }
    public string COMP_CODE { get; set; } = "";
    public string ODTP_CODE { get; set; } = "";
    public string ODTP_CLASS_CODE { get; set; } = "";
    public string ORD_NO { get; private set; } = "";

    /// <summary>
    /// takes the next number of the series: ORD_NO is ODTP_CODE followed by it.
    /// </summary>
    public void Process()
    {
      this.Trans.Execute("INSERT INTO ZZKEYFILE (COMP_CODE, ODTP_CODE, LAST_NO) VALUES (@p0, @p1, 1) ON CONFLICT (COMP_CODE, ODTP_CODE) DO UPDATE SET LAST_NO = LAST_NO + 1", this.COMP_CODE, this.ODTP_CODE);
      long lNo = Convert.ToInt64(this.Trans.QueryRow("SELECT LAST_NO FROM ZZKEYFILE WHERE COMP_CODE = @p0 AND ODTP_CODE = @p1", this.COMP_CODE, this.ODTP_CODE)["LAST_NO"]);
      this.ORD_NO = this.ODTP_CODE + lNo.ToString("000000");
    }
  }
}
