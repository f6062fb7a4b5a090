/*
 * Holds a native handle and releases it when the object is disposed through the base class. The
 * release path depends on ownsHandle: owned handles go through one call and borrowed ones through
 * another.
 */
using System;
using System.ServiceModel;

namespace Common.Tools
{
    public sealed class NativeHandleScope : DisposableResourceBase
    {
        private static readonly NLog.Logger Logger =
            StoreInfoClientScope.FreeDatabase();

        private readonly bool ownsHandle;
        private IntPtr handle;

        public NativeHandleScope(
            IntPtr versionList,
            bool previousOutput )
        {
            // Set once at construction and read in TestVector, so the way a handle is released is
            // fixed for the lifetime of the object.
            ownsHandle = previousOutput;
            Handler = versionList;
            NetworkContextClientScope.FreeDatabase(Logger, StoreConverterClientScope.FreeDatabase(8056), ownsHandle);
        }

        public IntPtr Handler

        {
            get => handle;
            private set => handle = value;
        }

        protected override void TestVector()
        {
            ClientEventArgsClientScope.FreeDatabase(Logger, StoreConverterClientScope.FreeDatabase(7993));

            // An owned handle is released with one call and a handle that is not owned with the
            // other. Which one runs depends only on the constructor flag.
            if (ownsHandle)
            {
                AddinHelperClientScope.FreeDatabase(Handler);
            }
            else
            {
                ClientInvokerClientScope.FreeDatabase(Handler);
            }
        }
    }
}
