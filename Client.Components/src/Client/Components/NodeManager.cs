/*
 * GetTypeHandle returns the RuntimeTypeHandle of ModelMarketWatch, from which
 * Type.GetTypeFromHandle rebuilds the Type.
 */
using System;
using GarsaVik.Client.Components.Models;

namespace Client.Components
{
    internal sealed class NodeManager
    {
        internal static RuntimeTypeHandle GetTypeHandle()
        {
            return typeof(ModelMarketWatch).TypeHandle;
        }
    }
}
