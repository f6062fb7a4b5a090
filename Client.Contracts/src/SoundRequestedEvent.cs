using Client.Contracts.Model;
using GarsaVik.Client.Contracts.UserSetting.Model;
using Model;
namespace Client.Contracts
{
    /// <summary>
    /// Carries the user this scope was created for.
    /// </summary>
    public sealed class SoundRequestedEvent : DomainEvent
    {
public readonly SoundsUser User;
public SoundsUser versionList { get { return User; } }
public SoundRequestedEvent(SoundsUser user)
{
 this.User = user;
}
}
}
