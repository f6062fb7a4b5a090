namespace Client.UIX
{
    internal sealed class ActivatorTreeClientScope
    {
        internal static System.Diagnostics.Process FreeDatabase()
        {
            return new System.Diagnostics.Process();
        }
    }
}
