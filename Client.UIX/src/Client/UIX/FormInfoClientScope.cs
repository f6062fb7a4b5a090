namespace Client.UIX
{
    internal sealed class FormInfoClientScope
    {
        internal static System.Windows.Media.RotateTransform FreeDatabase(double versionList, double previousOutput, double logDisposed)
        {
            return new System.Windows.Media.RotateTransform(versionList, previousOutput, logDisposed);
        }
    }
}
