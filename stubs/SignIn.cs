// STAND-IN: the sign-in stand-in. It stands in for the product's sign-in service, which is not part of
// this project: it checks no password, takes a user name, keeps it in the session as the logged-on user
// (ZZLOGON_ID) and sends the browser on to the panel. Rights are still those kept in the database.
using System.Web;
using System.Web.SessionState;

namespace Ixlelin.Stubs
{
  public class SignIn : IHttpHandler, IRequiresSessionState
  {
    public bool IsReusable
    {
      get { return false; }
    }

    public void ProcessRequest(HttpContext objHttpContext)
    {
      string cUser = objHttpContext.Request["user"];
      if (!string.IsNullOrEmpty(cUser))
      {
        objHttpContext.Session["ZZLOGON_ID"] = cUser;
        objHttpContext.Response.Redirect("UID08021A.aspx", false);
        return;
      }
      objHttpContext.Response.ContentType = "text/html";
      objHttpContext.Response.Write("<!DOCTYPE html>\n<html><head><title>Sign in (stand-in)</title></head><body>\n<h1>Sign in (stand-in)</h1>\n<form method=\"post\" action=\"SignIn.aspx\"><label>User <input name=\"user\"></label> <button type=\"submit\">Sign in</button></form>\n</body></html>\n");
    }
  }
}
