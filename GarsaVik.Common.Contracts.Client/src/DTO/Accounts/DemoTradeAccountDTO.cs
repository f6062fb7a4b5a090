/*
 * Marks a trade account contract as demo, passing an optional timestamp byte array to the shared
 * base.
 */
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.DTO.Accounts
{
    [DataContract]
    public class DemoTradeAccountDTO : BaseTradeAccountDTO
    {
        public DemoTradeAccountDTO(byte[] timestamp) : base(timestamp)
        {
        }

        public DemoTradeAccountDTO()
        {
        }
    }
}
