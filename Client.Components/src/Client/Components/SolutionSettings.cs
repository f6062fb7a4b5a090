/*
 * GetTypeHandle returns the RuntimeTypeHandle of the byte array type, byte[].
 */
using System;

namespace Client.Components
{
    internal sealed class SolutionSettings
    {
        internal static RuntimeTypeHandle GetTypeHandle()
        {
            return typeof(byte[]).TypeHandle;
        }
    }
}
