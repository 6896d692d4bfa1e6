namespace TorbeRo.WalrusClient.Walrus {
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using System.Reflection;
  using System.Web;

  /// <summary>
  /// Represents a single log record from the distribution log file.
  /// </summary>
  [Obfuscation()]
  public class DistributionLogRecord : TorbeRo.Client.Log.BaseLogRecord {
    private DateTime _time = DateTime.MinValue;
    private string _xEdgeLocation = null;
    private long _scBytes = 0;
    private string _cIp = null;
    private string _csMethod = null;
    private string _csHost = null;
    private string _csUriStem = null;
    private int _scStatus = 0;
    private string _csReferer = null;
    private string _csUserAgent = null;

    /// <summary>
    /// Gets time of the request
    /// </summary>
    public override DateTime Time {
      get { return _time; }
    }

    /// <summary>
    /// Gets edge location that responded to the request.
    /// </summary>
    public string Location {
      get { return _xEdgeLocation; }
    }

    /// <summary>
    /// Gets bytes sent from server.
    /// </summary>
    public long Bytes {
      get { return _scBytes; }
    }

    /// <summary>
    /// Gets client's IP address
    /// </summary>
    public string IP {
      get { return _cIp; }
    }

    /// <summary>
    /// Gets HTTP method of request
    /// </summary>
    public string Method {
      get { return _csMethod; }
    }

    /// <summary>
    /// Gets domain name of the server
    /// </summary>
    public string Host {
      get { return _csHost; }
    }

    /// <summary>
    /// Gets requested URI
    /// </summary>
    public string RequestURI {
      get { return _csUriStem; }
    }

    /// <summary>
    /// Gets Status of HTTP request
    /// </summary>
    public int HTTPStatus {
      get { return _scStatus; }
    }

    /// <summary>
    /// Gets url of page that refers to the requested URI. 
    /// </summary>
    public string Referrer {
      get { return _csReferer; }
    }

    /// <summary>
    /// Gets clients's agent string
    /// </summary>
    public string UserAgent {
      get { return _csUserAgent; }
    }

    /// <summary>
    /// Returns DistributionLogRecord object from tab-delimited string.
    /// Values to parse read according to fields parameter.
    /// </summary>
    /// <param name="value">Input line</param>
    /// <param name="fields">Fields mapping, order matters</param>
    /// <returns>DistributionLogRecord object</returns>
    public static DistributionLogRecord Parse(
      string value, IEnumerable<DistributionLogFieldType> fields) {
      // Cursor shared by every ReadNextField call, so each field in the list consumes the next
      // column in turn.
      int index = 0;
      DistributionLogRecord result = new DistributionLogRecord();
      string date = null;
      string timeMs = null;
      // Each entry in fields consumes exactly one column, so the list must match the line's column
      // order; a missing entry shifts every later value.
      foreach (DistributionLogFieldType field in fields) {
        switch (field) {
          case DistributionLogFieldType.Date:
            date = ReadNextField(value, ref index);
            break;
          case DistributionLogFieldType.Time:
            timeMs = ReadNextField(value, ref index);
            break;
          case DistributionLogFieldType.XEdgeLocation:
            result._xEdgeLocation = ReadNextField(value, ref index);
            break;
          case DistributionLogFieldType.ScBytes:
            // Convert.ToInt64 throws FormatException on a non-numeric column; an empty column
            // yields an empty string, which also throws, while a null never reaches here because
            // ReadNextField never returns null.
            result._scBytes = Convert.ToInt64(ReadNextField(value, ref index));
            break;
          case DistributionLogFieldType.CIP:
            result._cIp = ReadNextField(value, ref index);
            break;
          case DistributionLogFieldType.CsMethod:
            result._csMethod = ReadNextField(value, ref index);
            break;
          case DistributionLogFieldType.CsHost:
            result._csHost = ReadNextField(value, ref index);
            break;
          case DistributionLogFieldType.CsUriStem:
            // Path, referrer and agent are URL-decoded; a '+' in them becomes a space.
            result._csUriStem = HttpUtility.UrlDecode(ReadNextField(value, ref index));
            break;
          case DistributionLogFieldType.ScSattus:
            result._scStatus = Convert.ToInt32(ReadNextField(value, ref index));
            break;
          case DistributionLogFieldType.CsReferer:
            result._csReferer = HttpUtility.UrlDecode(ReadNextField(value, ref index));
            break;
          case DistributionLogFieldType.CsUserAgent:
            result._csUserAgent = HttpUtility.UrlDecode(ReadNextField(value, ref index));
            break;
          case DistributionLogFieldType.Unknown:
          default:
            // Unmapped columns are still read so the cursor stays aligned with the columns that
            // follow.
            string tmp = ReadNextField(value, ref index);
            break;
        }
      }

      // Date and time arrive as separate columns and are joined here; a line whose fields omit
      // either one fails parsing and leaves Time at MinValue.
      bool success = DateTime.TryParseExact(
        date + " " + timeMs, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture,
        DateTimeStyles.AssumeUniversal, out result._time);

      // A bad or missing timestamp never throws; MinValue marks it instead.
      if (!success) {
        result._time = DateTime.MinValue;
      }

      return result;
    }

    /// <summary>
    /// Reads next column from tab-delimited input string starting from index position
    /// </summary>
    /// <param name="value">String to read from</param>
    /// <param name="index">Index of char to start read from</param>
    private static string ReadNextField(string value, ref int index) {
      string result = null;
      // Any whitespace separates columns, not only tabs, so a value holding a space splits into
      // two columns.
      while (index < value.Length && char.IsWhiteSpace(value[index])) {
        index++;
      }

      int start = index;
      while (index < value.Length && !char.IsWhiteSpace(value[index])) {
        index++;
      }
      // Past the end of the line this returns an empty string, never null, so surplus fields yield
      // empty values.
      result = value.Substring(start, index - start);
      return result;
    }

  }
}
