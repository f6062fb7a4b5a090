namespace Model.Client
{
    public static class EditorFunctionType
    {
        /// <summary>
        /// The colour as one ARGB value.
        /// </summary>
        public static uint FreeComponent(System.Windows.Media.Color color)
        {
            return (uint)color.A << 24 | (uint)color.R << 16 | (uint)color.G << 8 | color.B;
        }
    }
}
