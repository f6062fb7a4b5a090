using System;
using System.Runtime.Serialization;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Input
{
    /// <summary>
    /// Класс учета данных по входящему пакету на закрытие позиций
    /// </summary>
    [DataContract]
    public class ClosePositionsInputDTO
    {
        /// <summary>
        /// Типы позиций. Могут скомбинированы
        /// </summary>
        [Flags]
        public enum PositionsType
        {
            /// <summary>
            /// Отложенные 
            /// </summary>
            Pending = 0x0001,
            /// <summary>
            /// Положительные 
            /// </summary>
            AllPositive = 0x0002,
            /// <summary>
            /// Отрицательные 
            /// </summary>
            AllNegative = 0x0004
        };

        /// <summary>
        /// Массив идентификаторов открытых позиций, требующих закрытия. Если в массиве имеются несуществующие Id позиций, закрытие будет выполняться лишь на тех идентификаторах позиций, которые являются валидными.
        /// </summary>
        [DataMember(Order = 1, Name = "positionIds")]
        public Guid[] PositionIds { get; set; }
        
        /// <summary>
        /// Комметарий к заявке на закрытие
        /// </summary>
        [DataMember(Order = 2, Name = "comment")]
        public String Comment { get; set; }
        
        /// <summary>
        /// Идентификатор торговой стратегии
        /// </summary>
        [DataMember(Order = 3, Name = "strategyId")]
        public Guid? StrategyId { get; set; }
        
        /// <summary>
        /// Идентификатор сессии торговой стратегии
        /// </summary>
        [DataMember(Order = 4, Name = "strategySessionId")]
        public Guid? StrategySessionId { get; set; }
        
        /// <summary>
        /// Тип закрываемых позиций. 
        /// 1 = Pending 
        /// 2 = Положительные
        /// 4 = Отрицательные
        /// Могут быть скомбинированы - 3 == Pending + Положительные. Если не установлен, учет не производиться
        /// </summary>
        [DataMember(Order = 5, Name = "positionsType")]
        public PositionsType TypeOfPositions { get; set; }

        /// <summary>
        /// Идентификатор транзакции
        /// </summary>
        [DataMember(Order = 6, Name = "transactionId")]
        public Guid TransactionId { get; set; }
    }
}
