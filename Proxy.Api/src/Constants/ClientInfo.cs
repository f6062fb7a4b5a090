namespace Proxy.Api.Constants
{
    using System;

    /// <summary>
    /// Identifies this run of the client application to the services.
    /// </summary>
    public static class ClientInfo
    {
        public static readonly string AppGuid = Guid.NewGuid().ToString();
    }
}
