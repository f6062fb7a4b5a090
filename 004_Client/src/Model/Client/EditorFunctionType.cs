namespace Model.Client
{
    internal static class EditorFunctionType
    {
        /// <summary>
        /// The colour as one ARGB value, as <see cref="GarsaVik.Model.Common.ToUint"/> gives it.
        /// </summary>
        internal static uint FreeComponent(System.Windows.Media.Color color)
        {
            return GarsaVik.Model.Common.ToUint(color);
        }
    }
}
