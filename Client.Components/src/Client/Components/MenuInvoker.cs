/*
 * GetTypeHandle returns the RuntimeTypeHandle of MarketClosedException, from which
 * Type.GetTypeFromHandle rebuilds the Type.
 */
using System;
using Model.Client;

namespace Client.Components
{
    internal sealed class MenuInvoker
    {
        internal static RuntimeTypeHandle GetTypeHandle()
        {
            return typeof(MarketClosedException).TypeHandle;
        }
    }
}
