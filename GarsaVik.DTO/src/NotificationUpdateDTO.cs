using System.Runtime.Serialization;
using System;

namespace GarsaVik.DTO
{
	/// <summary>
	/// Сообщает о необходимости обновления пррложения.
	/// </summary>
	[DataContract(IsReference = false)]
	[Serializable]
	public sealed class NotificationUpdateDTO: NotificationBaseDTO
	{
        /// <summary>
        /// An unset Type defaults to Critical, the enum's zero value, so reordering the members
        /// would change that default.
        /// </summary>
        [DataMember(Order = 4)]
		public UpdateType Type { get; set; }
		public enum UpdateType
		{
			Critical,
			Trivial
		}
	}
}
