namespace Ixlelin.Framework
{
  /// <summary>
  /// A panel's captions.
  /// </summary>
  public class ZZCaptions
  {
  }
}
