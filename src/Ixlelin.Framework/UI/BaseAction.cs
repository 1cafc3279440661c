using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
  /// <summary>
  /// Base of a panel's action, and the handler that ASP.NET calls: a request runs OnInit, Process and Render.
  /// </summary>
  public abstract class BaseAction : IHttpHandler, IRequiresSessionState
  {
    public StreamContext Trans { get; set; }
    public string DbName { get; set; } = "";
    /// <summary>
    /// the event: RETRIEVE|code, DEFAULT, ADDNEW, UPDATE, DELETE or USERDEF|code; empty on a first visit.
    /// </summary>
    public string ZZEventArgs { get; set; } = "";
    public string ZZVIEW_STATUS_CODE { get; set; } = "";

    public bool IsReusable
    {
      get { return false; }
    }

    public void ProcessRequest(HttpContext objHttpContext)
    {
      objHttpContext.Response.ContentType = "text/html";
      OnInit(objHttpContext);
      Process();
      HtmlTextWriter objTextWriter = new HtmlTextWriter(objHttpContext.Response.Output);
      Render(objTextWriter);
      objTextWriter.Flush();
    }

    public abstract void OnInit(HttpContext objHttpContext);

    public abstract void Render(HtmlTextWriter objTextWriter);

    /// <summary>
    /// calls the On... method that ZZEventArgs names.
    /// </summary>
    public virtual void Process()
    {
      string[] cArgs = (this.ZZEventArgs ?? "").Split('|');
      string cCode = cArgs.Length > 1 ? cArgs[1] : "";
      switch (cArgs[0])
      {
        case "RETRIEVE":
          OnRetrieve(cCode);
          break;
        case "DEFAULT":
          OnDefault();
          break;
        case "ADDNEW":
          OnAddNew();
          break;
        case "UPDATE":
          OnUpdate();
          break;
        case "DELETE":
          OnDelete();
          break;
        case "USERDEF":
          OnUserDef(cArgs[0], cCode);
          break;
      }
    }

    public virtual void OnRetrieve(string cDefined_Code)
    {
    }

    public virtual void OnDefault()
    {
    }

    public virtual void OnAddNew()
    {
    }

    public virtual void OnUpdate()
    {
    }

    public virtual void OnDelete()
    {
    }

    public virtual void OnUserDef(string cAction_Code, string cDefined_Code)
    {
    }
  }
}
