/*
 * Defines price alert signals for an instrument as data contracts in the "signals" namespace. An
 * abstract base holds the shared fields, and email and SMS variants add a description and a
 * destination. Orders run from 1 to 8 in the base and from 9 to 10 in each subclass, so derived
 * members follow the base ones. Each class hides GetType with new.
 */
namespace GarsaVik.Common.Contracts.Client.DTO.Signals
{
    using global::System;
    using global::System.Diagnostics;
    using global::System.Runtime.Serialization;

    [DataContract(Namespace = "signals", Name = "signalbase", IsReference = false)]
    [KnownType(typeof(SignalSoundDTO))]
    [KnownType(typeof(SignalSmsDTO))]
    [KnownType(typeof(SignalEmailDTO))]
    [KnownType(typeof(SoundType))]
    [DebuggerDisplay("{ID}")]
	public abstract class SignalBaseDTO
	{
		[DataMember(Order = 1)]
		public byte[] Timestamp { get; set; }

		[DataMember(Order = 2)]
		public Guid ID { get; set; }

		[DataMember(Order = 3)]
		public Guid UserID { get; set; }

		/// <summary>
		/// With IsRequired set, deserialization fails if InstrumentID, ConditionType or Price is
		/// absent from the payload.
		/// </summary>
		[DataMember(Order = 4, IsRequired = true)]
		public Guid InstrumentID { get; set; }

		[DataMember(Order = 5, IsRequired = true)]
		public int ConditionType { get; set; }

		[DataMember(Order = 6)]
		public DateTime ServerTime { get; set; }

		[DataMember(Order = 7, IsRequired = true)]
		public decimal Price { get; set; }

		/// <summary>
		/// Defaults to true only for instances made with new. The data contract serializer skips
		/// field initializers, so after deserialization a missing IsActual element leaves the value
		/// false.
		/// </summary>
		private bool _isActual = true;

		[DataMember(Order = 8)]
		public bool IsActual
		{
			get
			{
				return this._isActual;
			}
			set
			{
				this._isActual = value;
			}
		}

		/// <summary>
		/// This hides object.GetType rather than overriding it. It returns typeof(SignalBaseDTO)
		/// only when called through a SignalBaseDTO-typed reference, and a call through object
		/// still yields the runtime type.
		/// </summary>
		public new Type GetType()
		{
			return typeof(SignalBaseDTO);
		}
	}

	[DataContract(Namespace = "signals", Name = "signalemail", IsReference = false)]
    [DebuggerDisplay("{ID}")]
	public class SignalEmailDTO : SignalBaseDTO
	{
		[DataMember(Order = 9, IsRequired = true)]
		public string Description { get; set; }

		[DataMember(Order = 10, IsRequired = true)]
		public string EmailAddress { get; set; }

		/// <summary>
		/// Called through a SignalEmailDTO reference this returns SignalEmailDTO, but through a
		/// SignalBaseDTO reference the base version runs.
		/// </summary>
		public new Type GetType()
		{
			return typeof(SignalEmailDTO);
		}
	}

	[DataContract(Namespace = "signals", Name = "signalsms", IsReference = false)]
    [DebuggerDisplay("{ID}")]
	public class SignalSmsDTO : SignalBaseDTO
	{
		[DataMember(Order = 9, IsRequired = true)]
		public string Description { get; set; }

		[DataMember(Order = 10, IsRequired = true)]
		public string PhoneNumber { get; set; }

		/// <summary>
		/// Same hiding rule as the email variant: the result depends on the static type of the
		/// reference used.
		/// </summary>
		public new Type GetType()
		{
			return typeof(SignalSmsDTO);
		}
	}
}
