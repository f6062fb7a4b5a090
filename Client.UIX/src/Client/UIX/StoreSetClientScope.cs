namespace Client.UIX
{
    internal sealed class StoreSetClientScope
    {
        internal static System.Windows.Media.RotateTransform FreeDatabase(double versionList)
        {
            return new System.Windows.Media.RotateTransform(versionList);
        }
    }
}
