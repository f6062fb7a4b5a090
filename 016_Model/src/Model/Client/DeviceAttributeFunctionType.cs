namespace Model.Client
{
    /// <summary>
    /// The instruments processor: the instruments of the terminal, by id.
    /// </summary>
    public interface DeviceAttributeFunctionType
    {
        IReadOnlyKeyedList<AddinManagerFunctionType> TestPartition { get; }
    }
}
