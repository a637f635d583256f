namespace ZENVAREL.Services;

using System;

/// <summary>
/// Identifies one installation of an application
/// </summary>
public interface IInstallationInfo
{
    string ApplicationId { get; }
    long InstallId { get; }
    DateTimeOffset Installed { get; }
}
