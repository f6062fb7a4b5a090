namespace Common.Tools
{
    internal sealed class PathProviderClientScope
    {
        internal static System.RuntimeTypeHandle FreeComponent()
        {
            return typeof(RestSharp.Method).TypeHandle;
        }
    }
}
