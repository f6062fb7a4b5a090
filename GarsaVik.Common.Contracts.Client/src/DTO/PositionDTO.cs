using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Contracts.Client.Global.Trade;

namespace GarsaVik.Common.Contracts.Client.DTO
{
    /// <summary>
    /// Данные позиции. Используется для выдачи списка позиций по иструментам.
    /// </summary>
    [DataContract(IsReference = true)]
    [DebuggerDisplay("{ToString()}")]
    [KnownType(typeof(OrderDTO))]
    // В этом классе нельзя поменять местами поля в Timestamp. см RC-885
    // ReSharper disable once RedundantExtendsListEntry
    public class PositionDTO : IPosition
    {
        #region Поля реализации IDbEntity
        /// <summary>
        /// Идентификатор данных в БД
        /// </summary>
        [DataMember]
        public Guid ID { get; set; }
        /// <summary>
        /// Идентификатор счета, пренадлежащего позиции
        /// </summary>
        [DataMember]
        public Guid AccountID { get; set; }
        /// <summary>
        /// Код версии данных
        /// </summary>
        [DataMember]
        public byte[] Timestamp { get; set; }
        #endregion
        #region Реализация IPosition
        /// <summary>
        /// Маржа
        /// </summary>
        [DataMember]
        public decimal Margin { get; set; }
        /// <summary>
        /// Номер по порядку
        /// </summary>
        [DataMember]
        public int Number { get; set; }
        /// <summary>
        /// Дата открытия
        /// </summary>
        [DataMember]
        public DateTime Created { get; set; }
        /// <summary>
        /// Вид операции (покупка или продажа)
        /// </summary>
        [DataMember]
        public OrderKind Kind { get; set; }
        /// <summary>
        /// Лоты
        /// </summary>
        [DataMember]
        public decimal Lots { get; set; }
        /// <summary>
        /// Инструмент
        /// </summary>
        [DataMember]
        public Guid InstrumentID { get; set; }
        /// <summary>
        /// Цена
        /// </summary>
        [DataMember]
        public decimal Price { get; set; }
        /// <summary>
        /// Уровень остатка лимита (важно для B-позиций)
        /// </summary>
        [DataMember]
        public decimal? StopLoss { get; set; }
        /// <summary>
        /// Уровень взятия профита (важно для B-позиций)
        /// </summary>
        [DataMember]
        public decimal? TakeProfit { get; set; }
        /// <summary>
        /// Коммиссия (списывается при закрытии позиции)
        /// </summary>
        [DataMember]
        public decimal Comission { get; set; }
        /// <summary>
        /// Вечерний своп (обновляется каждый день)
        /// </summary>
        [DataMember]
        public decimal OverNight { get; set; }
        /// <summary>
        /// Комментарий к позиции
        /// </summary>
        [DataMember]
        public string Comment { get; set; }
        /// <summary>
        /// Сумма позиции по итогам на текущий момент
        /// </summary>        
        [DataMember]
        public decimal Total { get; set; }
        /// <summary>
        /// Отображаемые лоты
        /// </summary>
        [DataMember]
        public decimal DisplayLots { get; set; }
        /// <summary>
        /// Тип направления
        /// </summary>
        [DataMember]
        public Direction? Direction { get; set; }
        /// <summary>
        /// Срок действия, может всегда заполнено для микро операций
        /// </summary>
        [DataMember]
        public DateTime? ExpiresAt { get; set; }
        /// <summary>
        /// Номер счета
        /// </summary>
        [DataMember]
        public string AccountNumber { get; set; }
        /// <summary>
        /// Id ордера на открытие
        /// </summary>
        [DataMember]
        public Guid? OpenOrderID { get; set; }
        /// <summary>
        /// Ордера на открытие и закрытие, связанные с этой позицией
        /// </summary>
        [DataMember]
        public OrderDTO[] Orders { get; set; }
        /// <summary>
        /// Уникальный номер для отслеживания позиции
        /// </summary>
        [DataMember]
        public int? MagicNumber { get; set; }
        #endregion
        /// <summary>
        /// Строковое отображение сущности.
        /// </summary>
        /// <returns>Строковое представление сущности.</returns>
        public override string ToString()
        {
            // DebuggerDisplay on this class calls ToString, so the debugger shows only the ID.
            // Anything added here runs on every debugger view and must not throw or have side
            // effects.
            return $"ID: {ID}";
        }
    }
}
