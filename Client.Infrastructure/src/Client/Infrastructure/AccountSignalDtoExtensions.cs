using GarsaVik.DTO;
using GarsaVik.Model.Client.Signals;
using GarsaVik.Model.Trade;
using Model.Client;

namespace Client.Infrastructure
{
	/// <summary>
	/// Extension methods that convert the login server's account and signal DTOs into client models.
	/// </summary>
	internal static class AccountSignalDtoExtensions
	{
		/// <summary>
		/// Both enums number the account types alike.
		/// </summary>
		public static AccountCategory ToAccountCategory(this AccountTypeAMC accountType)
		{
			return (AccountCategory)accountType;
		}

		public static bool IsDealer(this AccountInfoShortOutputDTO account)
		{
			return (account.AdditionalRoles & AccountAdditionalRoles.Dealer) == AccountAdditionalRoles.Dealer;
		}

		public static bool IsDealer(this AccountInfoOutputDTO account)
		{
			return (account.AdditionalRoles & AccountAdditionalRoles.Dealer) == AccountAdditionalRoles.Dealer;
		}

		public static SoundSignal ToSoundSignal(this SignalBaseDTO signal)
		{
			var sound = (SignalSoundDTO)signal;
			return new SoundSignal(sound.Id, sound.AccountID, sound.InstrumentID, (SignalCondition)sound.ConditionType, sound.Price,
				sound.ServerTime, (GarsaVik.Model.Client.Signals.SoundType)(int)sound.TypeOfSound, sound.MaximumRepetition, sound.Timeout);
		}

		public static SmsSignal ToSmsSignal(this SignalBaseDTO signal)
		{
			var sms = (SignalSmsDTO)signal;
			return new SmsSignal(sms.Id, sms.AccountID, sms.InstrumentID, (SignalCondition)sms.ConditionType, sms.Price,
				sms.ServerTime, sms.Description, sms.PhoneNumber);
		}

		public static EmailSignal ShowResource(this SignalBaseDTO signal)
		{
			var email = (SignalEmailDTO)signal;
			return new EmailSignal(email.Id, email.AccountID, email.InstrumentID, (SignalCondition)email.ConditionType, email.Price,
				email.ServerTime, email.Description, email.EmailAddress);
		}

		/// <summary>
		/// Converts a signal of any kind by its runtime type.
		/// </summary>
		public static Signal FreeDatabase(this SignalBaseDTO signal)
		{
			if (signal is SignalSoundDTO)
				return signal.ToSoundSignal();
			if (signal is SignalSmsDTO)
				return signal.ToSmsSignal();
			return signal.ShowResource();
		}
	}
}
