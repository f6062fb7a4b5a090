namespace Common.Tools
{
    internal sealed class ControlFactoryClientScope
    {
        internal static System.EventHandler<System.EventArgs> FreeComponent(System.Delegate versionList)
        {
            return (System.EventHandler<System.EventArgs>)versionList;
        }
    }
}
