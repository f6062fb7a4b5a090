using System;

namespace GarsaVik.Client.GFX.Tools
{
    internal static class Disposer
    {
        /// <summary>
        /// Disposes the object, if any, and clears the reference.
        /// </summary>
        internal static void RemoveAndDispose<T>(ref T obj) where T : class, IDisposable
        {
            SharpDX.Utilities.Dispose(ref obj);
        }
    }
}
