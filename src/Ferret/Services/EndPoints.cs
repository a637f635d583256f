/*
 * Builds each service API address by joining a fixed path to one server address. That server
 * address comes from the constructor argument if one is given, otherwise from the ServicesAddress
 * application setting, otherwise from a built-in default. Each path starts with a slash, so under
 * the standard Uri rules any path already in the server address is dropped: a base ending in /app/
 * still yields /api/License/Status/ at the host root.
 */
using System;

namespace Ferret.Services
{
  /// <summary>
  /// List of endpoints on the vendor's website.
  /// </summary>
  public class EndPoints
  {
    /// <summary>
    /// The initializer runs before the constructor body, so it reads the configuration on every
    /// construction, even when an argument then replaces the result; a setting that is not an
    /// absolute URI makes the Uri constructor throw.
    /// </summary>
    internal Uri ServerAddress { get; private set; } = new Uri( System.Configuration.ConfigurationManager.AppSettings["ServicesAddress"] ?? @"https://licensing.vendor.example/", UriKind.Absolute );

    /// <summary>
    /// A null argument keeps the configured or default address.
    /// </summary>
    public EndPoints( Uri uriServer = null )
    {
      if ( uriServer != null )
        ServerAddress = uriServer;
    }

    internal Uri NewsletterSubscription { get { return new Uri( ServerAddress, @"/api/Newsletter/Subscribe/" ); } }
    internal Uri ExtendTrial { get { return new Uri( ServerAddress, @"/api/License/ExtendTrial/" ); } }
    internal Uri RequestTrialExtension { get { return new Uri( ServerAddress, @"/api/License/RequestTrialExtension/" ); } }
    internal Uri TrialStatus { get { return new Uri( ServerAddress, @"/api/License/Status/" ); } }
    internal Uri Watchdog { get { return new Uri( ServerAddress, @"/api/ServicesApi/NotifyWatchdog/" ); } }

    internal Uri ErrorReport { get { return new Uri( ServerAddress, @"/api/ServicesApi/NotifyError/" ); } }
    internal Uri ErrorReport2 { get { return new Uri( ServerAddress, @"/api/ServicesApi/NotifyError2/" ); } }
  }
}
