/*
 * GetTypeHandle returns the RuntimeTypeHandle of ModelIndicators, from which
 * Type.GetTypeFromHandle rebuilds the Type.
 */
using System;
using GarsaVik.Client.Components.Models;

namespace Client.Components
{
    internal sealed class GroupEditor
    {
        internal static RuntimeTypeHandle GetTypeHandle()
        {
            return typeof(ModelIndicators).TypeHandle;
        }
    }
}
