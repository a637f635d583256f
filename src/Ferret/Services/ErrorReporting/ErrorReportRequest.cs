/*
 * Error report payloads serialized with DataContractSerializer; both request types inherit the app
 * id, token and install date from InstallRequest, whose constructor validates the app id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ferret.Services.ErrorReporting
{
  /// <summary>
  /// KnownType lets the serializer accept an ErrorReportRequest2 instance wherever this base type
  /// is declared.
  /// </summary>
  [DataContract, KnownType( typeof( ErrorReportRequest2 ) )]
  public class ErrorReportRequest : InstallRequest
  {
    [DataMember]
    public string ErrorMessage { get; private set; }

    /// <summary>
    /// If non-empty, allows the user to receive notifications/feedback.
    /// </summary>
    [DataMember]
    public string UserEmail { get; set; }

    [DataMember]
    public string UserComment { get; set; }

    [DataMember]
    public List<FileReport> Files { get; private set; }

    /// <summary>
    /// Leaves ErrorMessage and Files null, unlike the public constructor.
    /// </summary>
    protected ErrorReportRequest()
    {
    }

    public ErrorReportRequest( string strAppId, long lToken, DateTimeOffset dtoInstalled, string strErrorMessage )
      : base( strAppId, lToken, dtoInstalled )
    {
      // A null or empty message is rejected with ArgumentNullException.
      if ( string.IsNullOrEmpty( strErrorMessage ) )
        throw new ArgumentNullException( nameof( strErrorMessage ) );

      ErrorMessage = strErrorMessage;
      // Files has a private setter, so callers attach attachments by adding to this initially
      // empty list.
      Files = new List<FileReport>();
    }
  }

  [DataContract]
  public class ErrorReportRequest2 : ErrorReportRequest
  {
    [DataMember]
    public string Version { get; set; }

    /// <summary>
    /// The version string is stored unchecked and may be null.
    /// </summary>
    public ErrorReportRequest2( string strAppId, long lToken, DateTimeOffset dtoInstalled, string strErrorMessage, string strVersion )
      : base( strAppId, lToken, dtoInstalled, strErrorMessage )
    {
      Version = strVersion;
    }
  }
}
