/*
 * Holds small helpers shared by panels: ZZTrace writes trace lines to standard error, ZZGeneral
 * turns text into base64 of its UTF-8 bytes, XConvert formats dates, and Spliter parses a
 * separated list of name=value pairs into a lookup. Spliter needs Split called after its
 * separators and DecodeBase64 are set, and before any value is read by name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Dot.StreamObject;

namespace Ixlelin.Framework.Util
{
  /// <summary>
  /// The trace: Debug writes while IXLELIN_DEBUG_LOG is on, Error always, to the standard error.
  /// </summary>
  public static class ZZTrace
  {
    /// <summary>
    /// false until set, so Debug writes nothing by default.
    /// </summary>
    public static bool IXLELIN_DEBUG_LOG;

    public static void Debug(string cFile, string cText)
    {
      if (IXLELIN_DEBUG_LOG) Console.Error.WriteLine(cFile + ": " + cText);
    }

    public static void Error(string cFile, Exception objException)
    {
      // the exception's ToString carries its type, message and stack trace.
      Console.Error.WriteLine(cFile + ": " + objException);
    }
  }

  public static class ZZGeneral
  {
    public static string Base64Encoder(string cText)
    {
      return Convert.ToBase64String(Encoding.UTF8.GetBytes(cText));
    }
  }

  public class XConvert
  {
    public string ZZLiveBlock { get; set; } = "";
    public StreamContext Trans { get; set; }

    /// <summary>
    /// "" for the default date.
    /// </summary>
    public string ToDateTimeString(DateTime dValue)
    {
      // invariant culture with HH keeps the same 24-hour pattern on any server culture.
      return dValue == default(DateTime) ? "" : dValue.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
    }
  }

  /// <summary>
  /// Splits "name=value|name=value" (each pair base64 where DecodeBase64) into its values.
  /// </summary>
  public class Spliter
  {
    private string _Text;
    private Dictionary<string, string> _Values = new Dictionary<string, string>();

    public Spliter(string cText)
    {
      this._Text = cText ?? "";
    }

    public char Separator { get; set; } = '|';
    public char Separatorb { get; set; } = '=';
    public bool DecodeBase64 { get; set; }

    public void Split()
    {
      this._Values.Clear();
      // each call rebuilds the values from _Text; a part without '=', or one that starts with it,
      // is dropped, and a repeated name keeps its last value, so "A=1|B=x=y" gives A "1" and B
      // "x=y" because only the first '=' splits.
      foreach (string cPart in this._Text.Split(this.Separator))
      {
        // a part that is not valid base64 throws FormatException, which ends the whole Split.
        string cPair = this.DecodeBase64 ? Encoding.UTF8.GetString(Convert.FromBase64String(cPart)) : cPart;
        int i = cPair.IndexOf(this.Separatorb);
        if (i > 0) this._Values[cPair.Substring(0, i)] = cPair.Substring(i + 1);
      }
    }

    /// <summary>
    /// "" where absent.
    /// </summary>
    public string this[string cName]
    {
      get { string cValue; return this._Values.TryGetValue(cName, out cValue) ? cValue : ""; }
    }
  }
}
