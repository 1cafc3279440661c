/*
 * Tests the panel end to end. Each Page rebuilds one SQLite file from schema.sql plus a seed. Run
 * then sends requests through UID08021AUI, and every request shares one session collection, so
 * session state carries from one request to the next. Field and Exceptions read results out of the
 * rendered HTML, and Sql reads or changes the database directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.SessionState;
using Ixlelin.UserPanel;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixlelin.Tests
{
  /// <summary>
  /// The page as ASP.NET runs it, on a new database: one session, requests through UID08021AUI.ProcessRequest.
  /// </summary>
  public class Page
  {
    /// <summary>
    /// Grants all four document rights on the panel to the user the constructor logs on, followed
    /// by the master rows; without these rows every event is refused.
    /// </summary>
    public const string Rights = "INSERT INTO ZZDOCAUTH VALUES ('alice','UID08021A','ACCESS'),('alice','UID08021A','ADDNEW'),('alice','UID08021A','UPDATE'),('alice','UID08021A','DELETE');" + Master;
    public const string Master = "INSERT INTO ZNCOMPTM VALUES ('C01'); INSERT INTO WHCDTBM VALUES ('WH1'); INSERT INTO ZUODTPTM VALUES ('ADJ');"
      + "INSERT INTO TRANCDM VALUES ('AI','ADJ','WH1','ADJ','D'),('AO','ADJ','WH1','ADJ','C');";
    /// <summary>
    /// Three headers: two drafts and one with status C, which the tests treat as posted; the first
    /// header has two lines.
    /// </summary>
    public const string Headers = "INSERT INTO ADJHDTM (ADJ_NO, COMP_CODE, ODTP_STATUS, TRANS_CODE, WH_CODE, ODTP_CODE, REFX_NO) VALUES"
      + " ('ADJ000001','C01','Draft','AI','WH1','ADJ','R1'), ('ADJ000002','C01','Draft','AO','WH1','ADJ','R2'), ('ADJ000003','C01','C','AI','WH1','ADJ','R3');"
      + "INSERT INTO ADJDTLM (ADJ_NO, ADJ_DT, ITEM_NO, TRANS_QTY) VALUES ('ADJ000001','001','ITEM-A',5), ('ADJ000001','002','ITEM-B',3), ('ADJ000002','001','ITEM-A',2), ('ADJ000003','001','ITEM-A',1);";
    /// <summary>
    /// the form's other fields, all valid.
    /// </summary>
    public const string Fields = "&COMP_CODE=C01&WH_CODE=WH1&ODTP_CODE=ADJ&TRANS_DATE=2026-12-01&REFX_NO=R1";

    /// <summary>
    /// Kept across Run calls: each request wraps this same collection in a new session container.
    /// </summary>
    private SessionStateItemCollection _Items = new SessionStateItemCollection();
    public static readonly string Db = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "test.db");

    public Page(string cSeed)
    {
      // Every Page uses the same file, so each one starts from an empty database; tests run one at
      // a time because they share it.
      File.Delete(Db);
      _Items["ZZLOGON_ID"] = "alice";
      Sql(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")) + cSeed);
    }

    /// <summary>
    /// one request with this query string; the page it renders.
    /// </summary>
    public string Run(string cQuery)
    {
      StringWriter objWriter = new StringWriter();
      HttpContext objContext = new HttpContext(new HttpRequest("", "http://localhost/UID08021A.aspx", cQuery), new HttpResponse(objWriter));
      SessionStateUtility.AddHttpSessionStateToContext(objContext, new HttpSessionStateContainer("s", _Items, new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
      new UID08021AUI().ProcessRequest(objContext);
      return objWriter.ToString();
    }

    public static string Field(string cPage, string cName)
    {
      // Empty when the field is absent, since a failed match yields an empty group.
      return Regex.Match(cPage, "name=\"" + cName + "\" value=\"([^\"]*)\"").Groups[1].Value;
    }

    public static string Exceptions(string cPage)
    {
      // Reads each exception row as name:code, such as ADJ_NO:DataMiss, joined by spaces; empty
      // when no row is rendered.
      return string.Join(" ", Regex.Matches(cPage, "<tr><td>([^<]*)</td><td>([^<]*)</td>").Cast<Match>().Select(m => m.Groups[1].Value + ":" + m.Groups[2].Value));
    }

    /// <summary>
    /// runs SQL on the database; the first column of the first row.
    /// </summary>
    public static object Sql(string cSql)
    {
      // A new connection per call, closed before returning.
      using (SqliteConnection objConnection = new SqliteConnection("Data Source=" + Db))
      {
        objConnection.Open();
        return new SqliteCommand(cSql, objConnection).ExecuteScalar();
      }
    }
  }
}
