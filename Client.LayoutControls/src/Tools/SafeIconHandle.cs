/*
 * Owning wrapper for a Win32 icon handle that destroys the icon when the handle is released. Zero
 * and -1 count as invalid, so those values are never passed to DestroyIcon.
 */
using System.Security.Permissions;

using Microsoft.Win32.SafeHandles;

using GarsaVik.Client.LayoutControls.Libraries;

namespace GarsaVik.Client.LayoutControls.Tools
{
    [
        SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)
    ]
    public class SafeIconHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public SafeIconHandle() : base(ownsHandle: true) { }

        public SafeIconHandle(System.IntPtr handle) : base(ownsHandle: true)
        {
            SetHandle(handle);
        }

        protected override bool ReleaseHandle()
        {
            // A false result from DestroyIcon is returned as is and signals a failed release to
            // the SafeHandle machinery.
            var res = NativeMethods.DestroyIcon(handle);

            return res;
        }
    }
}
