using System;

namespace GarsaVik.DTO
{
	using System.Runtime.Serialization;

	/// <summary>
	/// Сообщает об изменениях в позициях.
	/// Включает в себя как маркетовые, так и отложенные.
	/// </summary>
	[DataContract(IsReference = false)]
	[Serializable]
	public class NotificationPositionsDTO: NotificationBaseDTO
	{
		/// <summary>
		/// Order continues from the base's 1 to 3.
		/// </summary>
		[DataMember(Order=4)]
		public ModificationType Type { get; set; }

        [DataMember(Order = 5)]
        public Guid PositionId { get; set; }

        /// <summary>
        /// A raw Int64 timestamp, with no unit or epoch fixed by this code.
        /// </summary>
        [DataMember(Order = 6)]
        public Int64 Timestamp { get; set; }

		#region DataTypes

		/// <summary>
		/// Тип изменения позиции
		/// </summary>
		public enum ModificationType
		{
			Opened,		//< Для маркетов - открилась, для отложенных - сработала
			Modified,	//< Изменился объем, или trailing stop, или stop loss/take profit
			Closed,		//< Закрылась, или была отменена
			PendingCreated,	//< создана отложенная позиция
			Canceled,		//< отменена отложенная позиция
		}

		#endregion
	}
}
