namespace Model
{
    internal sealed class AddinEditorFunctionType
    {
        /// <summary>
        /// A direct cast. A null value passes through as null, and other types throw.
        /// </summary>
        internal static BitmapConverterFunctionType FreeComponent(object value)
        {
            return (BitmapConverterFunctionType)value;
        }
    }
}
