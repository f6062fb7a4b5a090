/*
 * Holds one writable static DynamicMethod that stays null until some caller assigns it.
 */
using System.Reflection.Emit;
using System.Security.Principal;

namespace Common.Tools
{
    internal sealed class ImageAttributeClientScope
    {
        internal static System.Reflection.Emit.DynamicMethod versionList;
    }
}
