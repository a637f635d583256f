using System;
using Ferret.Services.ErrorReporting;
using Ferret.Services.Extension;
using Ferret.Services.Newsletter;
using System.Runtime.Serialization;

namespace Ferret.Services
{
  /// <summary>
  /// Base class that passes the application Id as well as a unique installation tag.
  /// </summary>
  [DataContract]
  public class InstallRequest
  {
    /// <summary>
    /// Setters are private, so only the validating constructor or deserialization fills these
    /// values.
    /// </summary>
    [DataMember]
    public string AppId { get; private set; }

    [DataMember]
    public long Token { get; private set; }

    [DataMember]
    public DateTimeOffset Installed { get; private set; }

    /// <summary>
    /// Parameterless constructor for derived types, which skips tag validation.
    /// </summary>
    protected InstallRequest()
    {
    }

    public InstallRequest( string strAppId, long lToken, DateTimeOffset dtoInstalled )
    {
      // Throws when the app id is empty or longer than 30 characters.
      Api.ValidateTag( strAppId );

      AppId = strAppId;
      Token = lToken;
      Installed = dtoInstalled;
    }
  }
}
