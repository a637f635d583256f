/*
 * Reply types for the two error report endpoints; only the second carries data, the newest version
 * string.
 */
using System.Runtime.Serialization;

namespace Ferret.Services.ErrorReporting
{
  public class ErrorReportResponse
  {
    public ErrorReportResponse()
    {
    }
  }

  [DataContract]
  public class ErrorReportResponse2
  {
    [DataMember]
    public string LatestVersion { get; set; }

    public ErrorReportResponse2()
    {
    }
  }
}
