/*
 * Returns open positions and account information in one data contract; the array goes out under
 * the singular name position.
 */
namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output
{
    using System.Runtime.Serialization;

    using GarsaVik.DTO;

    /// <summary>
    /// Both members stay null until set, and nothing here checks that they are filled.
    /// </summary>
    [DataContract]
    public class ResponsePositionsOpenOutputDTO
    {
        /// <summary>
        /// Открытые позиции
        /// </summary>
        [DataMember(Name = "position", Order = 1)]
        public PositionOutputDTO[] Position { get; set; }

        /// <summary>
        /// Информация о счете
        /// </summary>
        [DataMember(Name = "accountInfo", Order = 2)]
        public AccountInfoOutputDTO AccountInfo { get; set; }
    }
}
