/*
 * GetTypeHandle returns the RuntimeTypeHandle of SignalCondition, from which
 * Type.GetTypeFromHandle rebuilds the Type.
 */
using System;
using GarsaVik.Model.Client.Signals;

namespace Client.Components
{
    internal sealed class TreeNodeInfo
    {
        internal static RuntimeTypeHandle GetTypeHandle()
        {
            return typeof(SignalCondition).TypeHandle;
        }
    }
}
