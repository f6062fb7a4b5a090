namespace GarsaVik.Client.Interface.Events
{
    /// <summary>
    /// What the user did with a program.
    /// </summary>
    public enum UserActionType
    {
        RemoveProgram
    }

    /// <summary>
    /// A program is to be unloaded from where it runs, because of what the user did.
    /// </summary>
    public sealed class UnloadStrategyEvent : global::Model.DomainEvent
    {
        public UnloadStrategyEvent(UserActionType action)
        {
            Action = action;
        }

        public UserActionType Action { get; }
    }
}
