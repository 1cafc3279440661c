/*
 * Runs each event of panel UID08021A as a browser would, through Page, and checks both the
 * rendered page and the rows left in the database. Most tests seed masters and rights, then send
 * several requests through one Page so the session carries over. The search test instead calls the
 * business logic directly to inspect the grid it builds.
 */
using System.Linq;
using System.Web;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Xunit;

namespace Ixlelin.Tests
{
  /// <summary>
  /// The jobs of panel UID08021A, each as a user runs it on the page, and the rules they rest on.
  /// </summary>
  public class PageTests
  {
    private static string AdjNo(string cPage)
    {
      return Page.Field(cPage, "ADJ_NO");
    }

    [Fact]
    public void FirstVisitRendersTheForm()
    {
      // An empty query string names no event, so Process calls no handler and only the form is
      // rendered.
      string cPage = new Page(Page.Rights).Run("");
      Assert.Contains("<form method=\"post\" action=\"/UID08021A.aspx\">", cPage);
      Assert.Contains("name=\"TRANS_CODE\"", cPage);
      Assert.Equal("", Page.Exceptions(cPage));
    }

    [Fact]
    public void BrowseFollowsTheOrderSettingToBothEnds()
    {
      Page p = new Page(Page.Rights);
      // Before any header exists, browsing reports DataBlank against ADJ_NO.
      Assert.Equal("ADJ_NO:DataBlank", Page.Exceptions(p.Run("ZZEventArgs=RETRIEVE|FIRST")));
      Page.Sql(Page.Headers);
      Assert.Equal("ADJ000001", AdjNo(p.Run("ZZEventArgs=RETRIEVE|FIRST")));
      Assert.Equal("ADJ000002", AdjNo(p.Run("ZZEventArgs=RETRIEVE|NEXT&ADJ_NO=ADJ000001")));
      Assert.Equal("ADJ000003", AdjNo(p.Run("ZZEventArgs=RETRIEVE|LAST")));
      Assert.Equal("ADJ000002", AdjNo(p.Run("ZZEventArgs=RETRIEVE|PREV&ADJ_NO=ADJ000003")));
      Assert.Equal("ADJ000002", AdjNo(p.Run("ZZEventArgs=RETRIEVE|GOTO&ADJ_NO=ADJ000002")));
      Assert.Equal("ADJ000001", AdjNo(p.Run("ZZEventArgs=RETRIEVE|CANCEL&ADJ_NO=ADJ000002")));
      // Moving past either end reports DataEOF or DataBOF instead of wrapping around.
      Assert.Equal("ADJ_NO:DataEOF", Page.Exceptions(p.Run("ZZEventArgs=RETRIEVE|NEXT&ADJ_NO=ADJ000003")));
      Assert.Equal("ADJ_NO:DataBOF", Page.Exceptions(p.Run("ZZEventArgs=RETRIEVE|PREV&ADJ_NO=ADJ000001")));

      // With ZZOrderByAsc not YES the order is descending: FIRST gives the highest number, NEXT
      // goes down and LAST gives the lowest.
      Page.Sql("INSERT INTO ZZSETTING VALUES ('alice', 'ZZOrderByAsc', 'NO')");
      Assert.Equal("ADJ000003", AdjNo(p.Run("ZZEventArgs=RETRIEVE|FIRST")));
      Assert.Equal("ADJ000002", AdjNo(p.Run("ZZEventArgs=RETRIEVE|NEXT&ADJ_NO=ADJ000003")));
      Assert.Equal("ADJ000003", AdjNo(p.Run("ZZEventArgs=RETRIEVE|PREV&ADJ_NO=ADJ000002")));
      Assert.Equal("ADJ000001", AdjNo(p.Run("ZZEventArgs=RETRIEVE|LAST")));
    }

    [Fact]
    public void LookupByOneColumnByAnyColumnAndByAdjNo()
    {
      Page p = new Page(Page.Rights + Page.Headers);
      // ZZWebOption names the column to match; ZZLOOKUP_ANY_COLUMN matches any column, and AO is
      // the second header's transaction code; with no option, ZZLookup is taken as the ADJ_NO.
      Assert.Equal("ADJ000002", AdjNo(p.Run("ZZEventArgs=RETRIEVE|LOOKUP&ZZWebOption=ADJHDTM.REFX_NO&ZZLookup=R2")));
      Assert.Equal("ADJ000002", AdjNo(p.Run("ZZEventArgs=RETRIEVE|LOOKUP&ZZWebOption=ZZLOOKUP_ANY_COLUMN&ZZLookup=AO")));
      Assert.Equal("ADJ000003", AdjNo(p.Run("ZZEventArgs=RETRIEVE|LOOKUP&ZZLookup=ADJ000003")));
    }

    [Fact]
    public void PickupAndActiveTabBringBackTheRecord()
    {
      Page p = new Page(Page.Rights + Page.Headers);
      // PICKUP takes its key as the Base64 of name=value, URL-encoded for the query string.
      string cKey = HttpUtility.UrlEncode(ZZGeneral.Base64Encoder("ADJ_NO=ADJ000002"));
      Assert.Equal("ADJ000002", AdjNo(p.Run("ZZEventArgs=RETRIEVE|PICKUP&ZZEventOpts=" + cKey)));
      p.Run("ZZEventArgs=RETRIEVE|GOTO&ADJ_NO=ADJ000003");
      // ACTIVETAB shows again the record the session last displayed, here the one reached by GOTO.
      Assert.Equal("ADJ000003", AdjNo(p.Run("ZZEventArgs=RETRIEVE|ACTIVETAB")));
      // A key that is not a valid encoded key is reported as a panel Error.
      Assert.Equal("UID08021A:Error", Page.Exceptions(p.Run("ZZEventArgs=RETRIEVE|PICKUP&ZZEventOpts=abc")));
      p.Run("ZZEventArgs=RETRIEVE|LOOKUP&ZZLookup=ADJ000002");
      Assert.Contains("<option value=\"\" selected>", p.Run("ZZEventArgs=RETRIEVE|ACTIVETAB"));
    }

    [Fact]
    public void DefaultFillsFromTheKeptDefaultsAndTheTransactionCode()
    {
      // COMP_CODE comes from ZZDEFAULT; ODTP_CODE and WH_CODE come from the master row of
      // transaction code AI.
      string cPage = new Page(Page.Rights + "INSERT INTO ZZDEFAULT VALUES ('UID08021A', 'COMP_CODE', 'C01');").Run("ZZEventArgs=DEFAULT&TRANS_CODE=AI");
      Assert.Equal("C01 ADJ WH1", Page.Field(cPage, "COMP_CODE") + " " + Page.Field(cPage, "ODTP_CODE") + " " + Page.Field(cPage, "WH_CODE"));
    }

    [Fact]
    public void AddNewTakesTheKeyFileNumberAndSavesAStampedDraft()
    {
      // The key file raises LAST_NO from 41 to 42, giving ADJ plus 000042; the user's
      // SECURITY_CODE1 is stamped on the new header.
      Page p = new Page(Page.Rights + "INSERT INTO ZZKEYFILE VALUES ('C01', 'ADJ', 41); INSERT INTO ZZDATAUTH (USER_ID, TABLE_NAME, SECURITY_CODE1) VALUES ('alice', 'ADJHDTM', 'NORTH');");
      string cPage = p.Run("ZZEventArgs=ADDNEW&TRANS_CODE=AI" + Page.Fields);
      Assert.Equal("ADJ000042 Draft", AdjNo(cPage) + " " + Page.Field(cPage, "ODTP_STATUS"));
      // The saved row carries the draft status, the data-right code, the adding user and the
      // form's date with a zero time part.
      Assert.Equal("Draft NORTH alice 2026-12-01 00:00:00", Page.Sql("SELECT ODTP_STATUS || ' ' || ZSECURITY_CODE1 || ' ' || ZADD_USER || ' ' || TRANS_DATE FROM ADJHDTM WHERE ADJ_NO = 'ADJ000042'"));
      Assert.Equal(42L, Page.Sql("SELECT LAST_NO FROM ZZKEYFILE"));
    }

    [Fact]
    public void UpdateChangesAField()
    {
      Page p = new Page(Page.Rights + Page.Headers);
      // The form posts status C, yet the saved status stays Draft: the update changes the remarks
      // and stamps the changing user but does not take the status from the form.
      p.Run("ZZEventArgs=UPDATE&ADJ_NO=ADJ000001&TRANS_CODE=AI&ODTP_STATUS=C&ADJ_ODTP_RMKS=counted" + Page.Fields);
      Assert.Equal("counted alice Draft", Page.Sql("SELECT ADJ_ODTP_RMKS || ' ' || ZCHG_USER || ' ' || ODTP_STATUS FROM ADJHDTM WHERE ADJ_NO = 'ADJ000001'"));
    }

    [Fact]
    public void DeleteRemovesTheHeaderAndItsLinesThenShowsTheNext()
    {
      Page p = new Page(Page.Rights + Page.Headers);
      Assert.Equal("ADJ000002", AdjNo(p.Run("ZZEventArgs=DELETE&ADJ_NO=ADJ000001")));
      Assert.Equal(0L, Page.Sql("SELECT COUNT(*) FROM ADJHDTM WHERE ADJ_NO = 'ADJ000001'"));
      // Only the deleted header's lines go; the other headers keep theirs.
      Assert.Equal("ADJ000002 ADJ000003", Page.Sql("SELECT group_concat(ADJ_NO, ' ') FROM ADJDTLM"));
    }

    [Fact]
    public void PostSetsStatusCAndWritesOneMovementPerLineBySign()
    {
      Page p = new Page(Page.Rights + Page.Headers);
      string cPage = p.Run("ZZEventArgs=USERDEF|POSTED&ADJ_NO=ADJ000001&TRANS_CODE=AI&ODTP_STATUS=Draft" + Page.Fields);
      // With no exceptions the first part is empty, hence the leading space before the new status
      // C.
      Assert.Equal(" C", Page.Exceptions(cPage) + " " + Page.Field(cPage, "ODTP_STATUS"));
      // The form says AI, yet this header's movement is O: the direction follows the stored
      // transaction code AO, whose sign is C, while AI's sign D gives I.
      p.Run("ZZEventArgs=USERDEF|POSTED&ADJ_NO=ADJ000002&TRANS_CODE=AI" + Page.Fields);
      Assert.Equal("C C", Page.Sql("SELECT group_concat(ODTP_STATUS, ' ') FROM ADJHDTM WHERE ADJ_NO < 'ADJ000003'"));
      // One movement per line, with BAT_NO and BAT_DT taken from the header number and the line
      // number.
      Assert.Equal("ADJ000001/001 ITEM-A I 5,ADJ000001/002 ITEM-B I 3,ADJ000002/001 ITEM-A O 2",
        Page.Sql("SELECT group_concat(BAT_NO || '/' || BAT_DT || ' ' || ITEM_NO || ' ' || TRANS_IO_CODE || ' ' || TRANS_QTY) FROM TRANTBM"));
    }

    [Fact]
    public void SearchFillsTheGridWithTheMatchingRowsAndTheirKeys()
    {
      // Only rebuilds the database; the business logic is then driven without a request.
      new Page(Page.Rights + Page.Headers);
      UID08021AM m = new UID08021AM { Trans = new StreamContext("test.db"), ZZLOGON_ID = "alice" };
      m.Initialize();
      XEventArgs objArgs = new XEventArgs();
      // T1 names a column and V1 its filter value; transaction code AI matches the first and third
      // headers.
      objArgs.Data["T1"] = "ADJHDTM.TRANS_CODE";
      objArgs.Data["V1"] = "AI";
      Wxf objWxf = m.Search(objArgs, new UID08021AE()).Wxf;
      m.Trans.Close();
      // The nine columns come from the stored query's SELECT list, and each row's PK_DATA is the
      // Base64 of its key as name=value.
      Assert.Equal(9, objWxf.Columns.Count);
      Assert.Equal(new[] { "ADJ000001", "ADJ000003" }, objWxf.Rows.Select(r => r["ADJ_NO"]));
      Assert.Equal(ZZGeneral.Base64Encoder("ADJ_NO=ADJ000003"), objWxf.Rows[1]["PK_DATA"]);
    }

    [Fact]
    public void MissingRightsAreRefused()
    {
      // Masters without document rights: every event is refused, and posting needs the UPDATE
      // right.
      Page p = new Page(Page.Master + Page.Headers);
      Assert.Equal("UID08021A:NotAccessRight", Page.Exceptions(p.Run("ZZEventArgs=RETRIEVE|FIRST")));
      Assert.Equal("UID08021A:NotAddnewRight", Page.Exceptions(p.Run("ZZEventArgs=ADDNEW&TRANS_CODE=AI" + Page.Fields)));
      Assert.Equal("UID08021A:NotUpdateRight", Page.Exceptions(p.Run("ZZEventArgs=UPDATE&ADJ_NO=ADJ000001&TRANS_CODE=AI" + Page.Fields)));
      Assert.Equal("UID08021A:NotDeleteRight", Page.Exceptions(p.Run("ZZEventArgs=DELETE&ADJ_NO=ADJ000001")));
      Assert.Equal("UID08021A:NotUpdateRight", Page.Exceptions(p.Run("ZZEventArgs=USERDEF|POSTED&ADJ_NO=ADJ000001")));
      Assert.Equal(3L, Page.Sql("SELECT COUNT(*) FROM ADJHDTM"));
    }

    [Fact]
    public void MissingFieldsAndUnknownCodesAreReported()
    {
      Page p = new Page(Page.Rights);
      // All problems of one request are reported together: first the missing date and reference,
      // then the transaction and warehouse codes not found among the masters.
      Assert.Equal("TRANS_DATE:DataMiss REFX_NO:DataMiss TRANS_CODE:DataNotFd WH_CODE:DataNotFd",
        Page.Exceptions(p.Run("ZZEventArgs=ADDNEW&COMP_CODE=C01&ODTP_CODE=ADJ&TRANS_CODE=ZZ&WH_CODE=WH9")));
      Assert.Equal("ADJ_NO:DataNotFd", Page.Exceptions(p.Run("ZZEventArgs=UPDATE&ADJ_NO=ADJ000009&TRANS_CODE=AI" + Page.Fields)));
      Assert.Equal("ADJ_NO:DataMiss", Page.Exceptions(p.Run("ZZEventArgs=DELETE")));
      Assert.Equal(0L, Page.Sql("SELECT COUNT(*) FROM ADJHDTM"));
    }

    [Fact]
    public void APostedRecordCannotBeUpdatedDeletedOrPostedAgain()
    {
      // ADJ000003 has status C, so update, delete and post are all refused with Posted.
      Page p = new Page(Page.Rights + Page.Headers);
      foreach (string cEvent in new[] { "UPDATE", "DELETE", "USERDEF|POSTED" })
      {
        Assert.Equal("ADJ_NO:Posted", Page.Exceptions(p.Run("ZZEventArgs=" + cEvent + "&ADJ_NO=ADJ000003&TRANS_CODE=AI" + Page.Fields)));
      }
      // Its status, its reference and its single line are unchanged, and no movement was written.
      Assert.Equal("C R3 1", Page.Sql("SELECT ODTP_STATUS || ' ' || REFX_NO || ' ' || (SELECT COUNT(*) FROM ADJDTLM WHERE ADJ_NO = 'ADJ000003') FROM ADJHDTM WHERE ADJ_NO = 'ADJ000003'"));
      Assert.Equal(0L, Page.Sql("SELECT COUNT(*) FROM TRANTBM"));
    }

    [Fact]
    public void DataRightsHideTheRowsOfOtherSecurityCodes()
    {
      // The user may see only NORTH rows, and ADJ000002 is SOUTH.
      Page p = new Page(Page.Rights + Page.Headers + "UPDATE ADJHDTM SET ZSECURITY_CODE1 = CASE ADJ_NO WHEN 'ADJ000002' THEN 'SOUTH' ELSE 'NORTH' END;"
        + "INSERT INTO ZZDATAUTH (USER_ID, TABLE_NAME, SECURITY_CODE1) VALUES ('alice', 'ADJHDTM', 'NORTH');");
      // NEXT skips the hidden header; GOTO on it shows an empty form, and update or post treat it
      // as not found.
      Assert.Equal("ADJ000003", AdjNo(p.Run("ZZEventArgs=RETRIEVE|NEXT&ADJ_NO=ADJ000001")));
      Assert.Equal("", Page.Field(p.Run("ZZEventArgs=RETRIEVE|GOTO&ADJ_NO=ADJ000002"), "REFX_NO"));
      Assert.Equal("ADJ_NO:DataNotFd", Page.Exceptions(p.Run("ZZEventArgs=UPDATE&ADJ_NO=ADJ000002&TRANS_CODE=AO" + Page.Fields)));
      Assert.Equal("ADJ_NO:DataNotFd", Page.Exceptions(p.Run("ZZEventArgs=USERDEF|POSTED&ADJ_NO=ADJ000002")));
    }
  }
}
