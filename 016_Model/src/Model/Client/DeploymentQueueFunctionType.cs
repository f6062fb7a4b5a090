namespace Model.Client
{
    /// <summary>
    /// Processor of the trade account's position history.
    /// </summary>
    public interface DeploymentQueueFunctionType
    {
    }
}
