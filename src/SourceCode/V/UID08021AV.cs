/*
 * Serves the Adjust Inventory page: OnInit captures the request, the session and the DbName
 * setting, setValue copies posted fields into Entity, getValue stores the adjustment number, stage
 * and view status in the session, and Render writes the HTML form. OnInit has to run before the
 * others, because Read needs _Request and getValue needs ZZPanels. Each submit button posts its
 * event as ZZEventArgs, for example "RETRIEVE|NEXT", in the form that BaseAction.Process splits on
 * '|'. The hidden fields send the view status and stage back, so the next OnInit reads them again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Configuration;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.UI;

namespace Ixlelin.UserPanel
{
  /// <summary>
  /// The view of panel UID08021A, Adjust Inventory: reads the request, keeps the panel's state and renders the page.
  /// </summary>
  public class UID08021AV
  {
    private const string UID_CODE = "UID08021A";
    private HttpRequest _Request;

    public UID08021AE Entity { get; set; } = new UID08021AE();
    public List<LogisticException> Exceptions { get; set; } = new List<LogisticException>();
    public string DbName { get; private set; } = "";
    public string ZZLOGON_ID { get; private set; } = "";
    public string ZZLiveBlock { get; set; } = "";
    public ZZPanels ZZPanels { get; private set; }
    public string ZZEventArgs { get; set; } = "";
    public string ZZEventOpts { get; set; } = "";
    public string ZZEventStage { get; set; } = "";
    public string ZZEventStatus { get; set; } = "";
    public string ZZWebOption { get; set; } = "";
    public string ZZLookup { get; set; } = "";
    public string ZZVIEW_STATUS_CODE { get; set; } = "";
    public string ZZVIEW_STAGEU_CODE { get; set; } = "";

    public void OnInit(HttpContext objHttpContext)
    {
      // kept for Read and for the form action that Render writes.
      this._Request = objHttpContext.Request;
      this.ZZEventArgs = Read("ZZEventArgs");
      this.ZZEventOpts = Read("ZZEventOpts");
      this.ZZEventStage = Read("ZZEventStage");
      this.ZZEventStatus = Read("ZZEventStatus");
      this.ZZWebOption = Read("ZZWebOption");
      this.ZZLookup = Read("ZZLookup");
      this.ZZVIEW_STATUS_CODE = Read("ZZVIEW_STATUS_CODE");
      this.ZZVIEW_STAGEU_CODE = Read("ZZVIEW_STAGEU_CODE");
      // AppSettings gives null for a missing key, not the "" that Read gives for a missing field.
      this.DbName = ConfigurationManager.AppSettings["DbName"];
      // a session without a logon id gives "".
      this.ZZLOGON_ID = objHttpContext.Session["ZZLOGON_ID"] as string ?? "";
      this.ZZPanels = new ZZPanels(objHttpContext.Session);
    }

    /// <summary>
    /// puts the posted fields into Entity.
    /// </summary>
    public void setValue()
    {
      DateTime dTRANS_DATE;
      this.Entity.ADJ_NO = Read("ADJ_NO");
      this.Entity.COMP_CODE = Read("COMP_CODE");
      this.Entity.ODTP_STATUS = Read("ODTP_STATUS");
      this.Entity.TRANS_CODE = Read("TRANS_CODE");
      this.Entity.WH_CODE = Read("WH_CODE");
      // a missing or unparsable date leaves dTRANS_DATE at default(DateTime), which Render then
      // shows as an empty field.
      DateTime.TryParse(Read("TRANS_DATE"), CultureInfo.InvariantCulture, DateTimeStyles.None, out dTRANS_DATE);
      this.Entity.TRANS_DATE = dTRANS_DATE;
      this.Entity.ODTP_CODE = Read("ODTP_CODE");
      this.Entity.REFX_NO = Read("REFX_NO");
      this.Entity.ADJ_ODTP_RMKS = Read("ADJ_ODTP_RMKS");
    }

    /// <summary>
    /// readies Entity for the page and keeps the panel's state, which ACTIVETAB brings back.
    /// </summary>
    public void getValue()
    {
      // ZZPanels builds the session key from the panel and the key, here
      // "ZZPanels.UID08021A.XADJ_NO".
      this.ZZPanels[UID_CODE, "XADJ_NO"] = this.Entity.ADJ_NO;
      this.ZZPanels[UID_CODE, "stage"] = this.ZZVIEW_STAGEU_CODE;
      this.ZZPanels[UID_CODE, "view_status"] = this.ZZVIEW_STATUS_CODE;
    }

    public void Render(HtmlTextWriter objTextWriter)
    {
      UID08021AE e = this.Entity;
      // yyyy-MM-dd is the value format a date input takes and posts, so the date survives the
      // round trip through setValue.
      string cDate = e.TRANS_DATE == default(DateTime) ? "" : e.TRANS_DATE.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
      objTextWriter.Write("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>Adjust Inventory</title></head><body>\n<h1>Adjust Inventory (" + UID_CODE + ")</h1>\n");
      // the form posts back to the same path, so the next request reaches this page again.
      objTextWriter.Write("<p>User: " + Encode(this.ZZLOGON_ID) + " <a href=\"SignIn.aspx\">sign in</a></p>\n<form method=\"post\" action=\"" + Encode(this._Request.Path) + "\">\n<table>\n");
      Field(objTextWriter, "ADJ_NO", "Adjustment No", e.ADJ_NO, "text");
      Field(objTextWriter, "COMP_CODE", "Company", e.COMP_CODE, "text");
      // the type argument closes its own quote, which gives type="text" readonly="readonly" in the
      // markup.
      Field(objTextWriter, "ODTP_STATUS", "Status", e.ODTP_STATUS, "text\" readonly=\"readonly");
      Field(objTextWriter, "TRANS_CODE", "Transaction Code", e.TRANS_CODE, "text");
      Field(objTextWriter, "WH_CODE", "Warehouse", e.WH_CODE, "text");
      Field(objTextWriter, "TRANS_DATE", "Transaction Date", cDate, "date");
      Field(objTextWriter, "ODTP_CODE", "Order Type", e.ODTP_CODE, "text");
      Field(objTextWriter, "REFX_NO", "Reference No", e.REFX_NO, "text");
      Field(objTextWriter, "ADJ_ODTP_RMKS", "Remarks", e.ADJ_ODTP_RMKS, "text");
      objTextWriter.Write("</table>\n");
      Hidden(objTextWriter, "ZZVIEW_STATUS_CODE", this.ZZVIEW_STATUS_CODE);
      Hidden(objTextWriter, "ZZVIEW_STAGEU_CODE", this.ZZVIEW_STAGEU_CODE);
      Hidden(objTextWriter, "ZZEventStatus", this.ZZEventStatus);
      Hidden(objTextWriter, "ZZEventStage", this.ZZEventStage);
      objTextWriter.Write("<p>");
      // every button is named ZZEventArgs, so only the clicked button's value is posted and
      // becomes the event.
      Button(objTextWriter, "RETRIEVE|FIRST", "First");
      Button(objTextWriter, "RETRIEVE|PREV", "Previous");
      Button(objTextWriter, "RETRIEVE|NEXT", "Next");
      Button(objTextWriter, "RETRIEVE|LAST", "Last");
      Button(objTextWriter, "RETRIEVE|CANCEL", "Cancel");
      Button(objTextWriter, "RETRIEVE|GOTO", "Go to Adjustment No");
      objTextWriter.Write("</p>\n<p><select name=\"ZZWebOption\">");
      foreach (string cOption in new[] { "", "ADJHDTM.COMP_CODE", "ADJHDTM.ODTP_STATUS", "ADJHDTM.TRANS_CODE", "ADJHDTM.WH_CODE", "ADJHDTM.ODTP_CODE", "ADJHDTM.REFX_NO", "ADJHDTM.ADJ_ODTP_RMKS", "ZZLOOKUP_ANY_COLUMN" })
      {
        // an empty value shows as ADJ_NO and ZZLOOKUP_ANY_COLUMN shows as "any column"; the option
        // matching the posted ZZWebOption is marked selected, so the choice persists across posts.
        objTextWriter.Write("<option value=\"" + cOption + "\"" + (cOption == this.ZZWebOption ? " selected" : "") + ">" + (cOption == "" ? "ADJ_NO" : cOption == "ZZLOOKUP_ANY_COLUMN" ? "any column" : cOption) + "</option>");
      }
      objTextWriter.Write("</select> <input name=\"ZZLookup\" value=\"" + Encode(this.ZZLookup) + "\"> ");
      Button(objTextWriter, "RETRIEVE|LOOKUP", "Lookup");
      objTextWriter.Write("</p>\n<p>");
      Button(objTextWriter, "DEFAULT", "Default");
      Button(objTextWriter, "ADDNEW", "Add New");
      Button(objTextWriter, "UPDATE", "Update");
      Button(objTextWriter, "DELETE", "Delete");
      Button(objTextWriter, "USERDEF|POSTED", "Post");
      // %7C is the URL encoding of '|', so both links send ZZEventArgs such as RETRIEVE|PICKUP,
      // and PK_DATA goes URL-encoded in ZZEventOpts.
      objTextWriter.Write("</p>\n</form>\n<p><a href=\"?ZZEventArgs=RETRIEVE%7CPICKUP&amp;ZZEventOpts=" + HttpUtility.UrlEncode(e.PK_DATA) + "\">Link to this adjustment</a> <a href=\"?ZZEventArgs=RETRIEVE%7CACTIVETAB\">Back to the tab</a></p>\n");
      objTextWriter.Write("<table id=\"exceptions\"><tr><th>Name</th><th>Logistic</th><th>Refx</th></tr>\n");
      // with no exceptions added, the table has only its header row.
      foreach (LogisticException objException in this.Exceptions)
      {
        objTextWriter.Write("<tr><td>" + Encode(objException.Name) + "</td><td>" + Encode(objException.Logistic) + "</td><td>" + Encode(objException.Refx) + "</td></tr>\n");
      }
      objTextWriter.Write("</table>\n</body></html>\n");
    }

    private string Read(string cName)
    {
      // the HttpRequest indexer looks through the query string, form, cookies and server variables
      // in turn; a name found nowhere gives "".
      return this._Request[cName] ?? "";
    }

    private static string Encode(string cText)
    {
      // encodes characters such as quotes, & and <, so values can sit inside double-quoted
      // attributes and text.
      return HttpUtility.HtmlAttributeEncode(cText);
    }

    private static void Field(HtmlTextWriter objTextWriter, string cName, string cCaption, string cValue, string cType)
    {
      // the label's for and the input's id both use cName, which ties the caption to its input;
      // the caption is written as given.
      objTextWriter.Write("<tr><td><label for=\"" + cName + "\">" + cCaption + "</label></td><td><input type=\"" + cType + "\" id=\"" + cName + "\" name=\"" + cName + "\" value=\"" + Encode(cValue) + "\"></td></tr>\n");
    }

    private static void Hidden(HtmlTextWriter objTextWriter, string cName, string cValue)
    {
      objTextWriter.Write("<input type=\"hidden\" name=\"" + cName + "\" value=\"" + Encode(cValue) + "\">\n");
    }

    private static void Button(HtmlTextWriter objTextWriter, string cEvent, string cCaption)
    {
      objTextWriter.Write("<button type=\"submit\" name=\"ZZEventArgs\" value=\"" + cEvent + "\">" + cCaption + "</button> ");
    }
  }
}
