using System;
using System.ComponentModel.Composition;
using System.Threading.Tasks;

namespace Model.Client
{
    /// <summary>
    /// The user manager: logs the user on through the login service and holds the profile the
    /// login server returns; the server's time is the time of the last tick.
    /// </summary>
    [Export(typeof(IUserManager))]
    public sealed class UserManagerService : IUserManager
    {
        private readonly IClientLoginService loginService;
        private readonly IInstrumentsProcessor instrumentsProcessor;
        private UserProfile profile;

        public UserManagerService(IEventManager eventManager, IClientLoginService loginService, IInstrumentsProcessor instrumentsProcessor)
        {
            this.loginService = loginService;
            this.instrumentsProcessor = instrumentsProcessor;
        }

        public string Fio => profile == null ? null : string.Join(" ", profile.Name, profile.SecondName).Trim();

        public string UserName { get; private set; }

        public string UserId => profile == null ? null : profile.UserId;

        /// <summary>
        /// Whether a user is logged on, so that support reaches the user by the report's user id.
        /// </summary>
        public bool IsUserLoggedOn => profile != null;

        /// <summary>
        /// Before the first tick, the local UTC time.
        /// </summary>
        public DateTime GetServerTime()
        {
            var lastTick = instrumentsProcessor.LastTickTime;
            return lastTick == DateTime.MinValue ? DateTime.UtcNow : lastTick;
        }

        /// <summary>
        /// Logs the user on; a failed logon faults the task and keeps the previous user.
        /// </summary>
        public async Task LogOnUser(string userName, string password)
        {
            profile = await loginService.LoginUserExt(userName, password);
            UserName = userName;
        }
    }
}
