/*
 * A component that runs an application update by checking for it, downloading it and applying it.
 * Events report progress for the check stage and for each download stage, from start through
 * received bytes to success, failure or cancellation. UpdateSnapshot and UpdateState expose the
 * update data and state, and Log supplies an NLog logger.
 */
namespace ZENVAREL.Update;

using System;
using System.ComponentModel;
using System.Threading.Tasks;
using NLog;

public interface IApplicationUpdateManager : IComponent, IDisposable
{
    event EventHandler ReadyForUpdateCheck;

    event EventHandler StartingUpdateCheck;

    event EventHandler<UpdateCheckCompleteEventArgs> UpdateCheckComplete;

    event EventHandler<UpdateArgs> ReadyToDownload;

    event EventHandler<UpdateArgs> ReadyToUpdate;

    event EventHandler<DownloadArgs> BeginDownload;

    event EventHandler<DownloadArgs> ResponseReceived;

    event EventHandler<DownloadArgs> BytesReceived;

    event EventHandler<DownloadArgs> DownloadSucceeded;

    event EventHandler<UpdateErrorArgs> DownloadFailed;

    event EventHandler<DownloadArgs> DownloadCancelled;

    Task BeginCheck(IUpdateLicenseInfo UpdateLicense = null, bool bAutomatic = true, int nLogLevel = 0);

    Task StartDownload();

    void CancelDownload();

    void RemoveUpdate();

    void StartUpdate(bool bManual);

    UpdateData UpdateSnapshot { get; }
    UpdateData.EState UpdateState { get; }
    string Scope { get; set; }

    Logger Log { get; }
}
