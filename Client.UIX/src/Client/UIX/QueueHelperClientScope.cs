namespace Client.UIX
{
    internal sealed class QueueHelperClientScope
    {
        internal static System.Collections.Generic.List<GarsaVik.Client.Contracts.IViewState> FreeDatabase()
        {
            return new System.Collections.Generic.List<GarsaVik.Client.Contracts.IViewState>();
        }
    }
}
