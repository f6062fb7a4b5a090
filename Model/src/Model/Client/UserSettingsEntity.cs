namespace Model.Client
{
    /// <summary>
    /// The entity of the user settings repository; the MEF host makes one with the event manager,
    /// the login service and the repository factory.
    /// </summary>
    public class UserSettingsEntity : IAggregateRoot
    {
        public UserSettingsEntity(IEventManager eventManager, IClientLoginService loginService, ConditionAttributeFunctionType repositoryFactory)
        {
        }
    }
}
