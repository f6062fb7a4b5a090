/*
 * GetTypeHandle returns the RuntimeTypeHandle of ModelPositionWatch; Type.GetTypeFromHandle can
 * recover the Type from it.
 */
using System;
using GarsaVik.Client.Components.Models;

namespace Client.Components
{
    internal sealed class OptionsEventArgs
    {
        internal static RuntimeTypeHandle GetTypeHandle()
        {
            return typeof(ModelPositionWatch).TypeHandle;
        }
    }
}
