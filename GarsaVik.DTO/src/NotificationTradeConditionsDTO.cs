using System;

namespace GarsaVik.DTO
{
	using System.Runtime.Serialization;

	/// <summary>
	/// Сообщает об изменениях в торговых условиях для аккаунта/инструмента.
	/// </summary>
	[DataContract(IsReference = false)]
	[Serializable]
	public class NotificationTradeConditionsDTO: NotificationBaseDTO
	{
		/// <summary>
		/// All is the first value, so it is the default when the member is missing.
		/// </summary>
		[DataMember(Order=4)]
		public ModificationType Type { get; set; }
		#region DataTypes
		/// <summary>
		/// Модификации торговых условий.
		/// </summary>
		public enum ModificationType
		{
			All,
			MinStopLossChanged,
			InstrumentsActivationStatusChanged,
		}

		#endregion
	}
}
