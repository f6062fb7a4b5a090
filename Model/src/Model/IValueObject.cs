namespace Model
{
    /// <summary>
    /// Marks a value object: a tick, an order's details, a leverage tier, a bar or a period.
    /// </summary>
    public interface IValueObject
    {
    }
}
