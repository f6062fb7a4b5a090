/*
 * Marks a trade account contract as real, passing an optional timestamp byte array to the shared
 * base.
 */
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.DTO.Accounts
{
    [DataContract]
    public class RealTradeAccountDTO : BaseTradeAccountDTO
    {
        public RealTradeAccountDTO(byte[] timestamp) : base(timestamp)
        {
        }

        public RealTradeAccountDTO()
        {
        }
    }
}
