namespace Common.Tools
{
    internal sealed class OptionsLoaderClientScope
    {
        internal static System.RuntimeTypeHandle FreeComponent()
        {
            return typeof(GarsaVik.Common.Tools.ChangeTracking.Contract.Trackable).TypeHandle;
        }
    }
}
