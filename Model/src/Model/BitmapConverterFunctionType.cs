namespace Model
{
    /// <summary>
    /// A trade or deal, the same type as <see cref="IOrder"/>.
    /// </summary>
    public interface BitmapConverterFunctionType : IOrder
    {
    }
}
