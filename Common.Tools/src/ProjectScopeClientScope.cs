namespace Common.Tools
{
    internal sealed class ProjectScopeClientScope
    {
        internal static System.RuntimeTypeHandle FreeComponent()
        {
            return typeof(System.MulticastDelegate).TypeHandle;
        }
    }
}
