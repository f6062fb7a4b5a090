using System.Collections.Generic;
using System.Threading.Tasks;

namespace Model.Client
{
    /// <summary>
    /// The trade accounts, their closed positions, money transfers and trailing stops kept in the
    /// client database.
    /// </summary>
    public interface IClientTradeAccountRepository : MethodOptionsFunctionType<ClientAccount>, PageResolverFunctionType<ClientAccount>
    {
        Task PrintToolbox(IEnumerable<UserTradeAccount> accounts);

        Task ReplacePciture(IEnumerable<UserTradeAccount> accounts);
    }
}
