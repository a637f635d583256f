/*
 * Exposes an application-closing event and an exit request that returns a bool.
 */
namespace ZENVAREL.Update;

using System;

public interface IApplicationUpdate
{
    event EventHandler ApplicationClosing;

    bool ExitApplication();
}
