using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Model.Client
{
    /// <summary>
    /// The login service: the user and the trade account sessions, and the error reports.
    /// </summary>
    public interface IClientLoginService
    {
        Task<UserProfile> LoginUserExt(string userName, string hashedPassword);

        Task LoginUser(string userName, string hashedPassword);

        Task LogoutUser();

        Task<IList<UserTradeAccount>> GetAccountsForCurrentUser();

        Task<TradeAccount> LoginTradeAccount(Guid accountId);

        Task<int> GetAllSystemUsers();

        Task<Tuple<Guid, bool>> SendErrorReport(string message, Exception exception);

        Task SendErrorLog(string message, Exception exception);

        Task SendFile(Guid id, string[] pathToFile);
    }
}
