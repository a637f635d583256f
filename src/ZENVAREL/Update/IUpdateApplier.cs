/*
 * Applies a downloaded update from its path, given the downloaded version.
 */
namespace ZENVAREL.Update;

using System;

public interface IUpdateApplier
{
    void ApplyUpdate(string strDownloadPath, Version DownloadedVersion);
}
