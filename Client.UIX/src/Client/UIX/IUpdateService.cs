using System;
using System.Net;

namespace Client.UIX
{
    /// <summary>
    /// The update service the login window's update check goes through: the web client the
    /// download reports its progress on, the check for a newer version and the download of its
    /// setup.
    /// </summary>
    internal interface IUpdateService
    {
        WebClient CreateWebClient();

        bool? CheckForUpdate(ref string url, ref Version version);

        void OpenQueue(string url, Version version);
    }
}
