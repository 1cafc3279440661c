using System.Web.SessionState;

namespace Ixlelin.Framework.UI
{
  public class WebLookup
  {
  }

  public class WebOption
  {
  }

  /// <summary>
  /// A panel of cells (a grid) and its view status.
  /// </summary>
  public class WebCellsPanel
  {
    public string VIEW_STATUS { get; set; } = "";
  }

  /// <summary>
  /// The panels' state, kept in the session across requests.
  /// </summary>
  public class ZZPanels
  {
    private HttpSessionState _Session;

    public ZZPanels(HttpSessionState objSession)
    {
      this._Session = objSession;
    }

    /// <summary>
    /// "" where absent.
    /// </summary>
    public string this[string cPanel, string cKey]
    {
      get { return this._Session["ZZPanels." + cPanel + "." + cKey] as string ?? ""; }
      set { this._Session["ZZPanels." + cPanel + "." + cKey] = value; }
    }

    public string getVContexts(string cPanel, string cKey)
    {
      return this[cPanel, cKey];
    }
  }
}
