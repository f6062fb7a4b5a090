/*
 * GetTypeHandle returns the RuntimeTypeHandle of SoundType, from which Type.GetTypeFromHandle
 * rebuilds the Type.
 */
using System;
using GarsaVik.Model.Client.Signals;

namespace Client.Components
{
    internal sealed class OutlineTable
    {
        internal static RuntimeTypeHandle GetTypeHandle()
        {
            return typeof(SoundType).TypeHandle;
        }
    }
}
