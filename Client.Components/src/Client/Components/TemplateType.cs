/*
 * GetTypeHandle returns the RuntimeTypeHandle of ModelProgrammingErrors, from which
 * Type.GetTypeFromHandle rebuilds the Type.
 */
using System;
using GarsaVik.Client.Components.Models.Programming;

namespace Client.Components
{
    internal sealed class TemplateType
    {
        internal static RuntimeTypeHandle GetTypeHandle()
        {
            return typeof(ModelProgrammingErrors).TypeHandle;
        }
    }
}
