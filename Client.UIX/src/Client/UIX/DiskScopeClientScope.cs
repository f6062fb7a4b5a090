namespace Client.UIX
{
    internal sealed class DiskScopeClientScope
    {
        internal static System.Collections.Generic.List<Client.Contracts.IViewFactory> FreeDatabase()
        {
            return new System.Collections.Generic.List<Client.Contracts.IViewFactory>();
        }
    }
}
