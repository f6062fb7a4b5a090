namespace Model
{
    internal sealed class DeviceEditorFunctionType
    {
        /// <summary>
        /// Length of the array.
        /// </summary>
        internal static int FreeComponent(BitmapConverterFunctionType[] value)
        {
            return value.Length;
        }
    }
}
