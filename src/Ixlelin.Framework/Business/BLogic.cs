using System.Collections.Specialized;
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
  /// <summary>
  /// Base of a panel's business logic.
  /// </summary>
  public class BLogic
  {
    public StreamContext Trans { get; set; }
    public string ZZLiveBlock { get; set; } = "";
    public string ZZLOGON_ID { get; set; } = "";
  }

  /// <summary>
  /// What an event asks of the business logic.
  /// </summary>
  public class XEventArgs
  {
    public string UDEF_CODE { get; set; } = "";
    public string Events { get; set; } = "";
    public string STATUS_CODE { get; set; } = "";
    public string Sender { get; set; } = "";
    /// <summary>
    /// rows to a page.
    /// </summary>
    public int Top { get; set; } = 10;
    /// <summary>
    /// name to value; a missing name reads as null.
    /// </summary>
    public NameValueCollection Data { get; } = new NameValueCollection();
  }
}
