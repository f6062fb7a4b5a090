using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using Client.Contracts;
using Model;
using GarsaVik.Client.Contracts.UserSetting.Model;
using GarsaVik.Client.UIX.Properties;
using GarsaVik.Model.Client.Login.Enums;
using GarsaVik.Model.Client.Trade.Events;
using NLog;

using System.Timers;
using System.Media;

namespace Client.UIX
{
	/// <summary>
	/// Plays notification sounds in response to aggregator events, each only if the user has
	/// enabled it.
	/// </summary>
	internal sealed class NotificationSoundPlayer : IDisposable
	{
		private static readonly Logger logger = LogManager.GetCurrentClassLogger();

		private readonly object syncRoot;
		private readonly Model.IEventManager eventAggregator;

		private IEnumerable<SoundItem> soundItems;
		/// <summary>
		/// Starts as Connected, so the Connect sound plays only when a non-disconnected status
		/// follows a Disconnected one.
		/// </summary>
		private ConnectionStatus connectionStatus = ConnectionStatus.Connected;
		private readonly Timer marginCallTimer;
		private bool accountInfoReceived;
		private SoundPlayer SoundPlayer { get; set; }

		[Import]
		private IUserSettingsProvider UserSettings
		{
			set
			{
				// Set through MEF composition; PlaySound reads the enabled flags from these items.
				soundItems = value.ResolveAddin.SoundItems;
			}
		}

		public NotificationSoundPlayer(Model.IEventManager aggregator)
		{
			syncRoot = new object();

			eventAggregator = aggregator;
			SoundPlayer = new SoundPlayer();
			
			Subscribe();
			// Interval is 1000 ms. The timer stays stopped until a margin call is reported.
			marginCallTimer = new Timer(TimeSpan.FromSeconds(1).TotalMilliseconds);
			marginCallTimer.Elapsed += OnMarginCallTimerElapsed;
		}

		private void PlaySound(SoundsUser sound)
		{
			// Picks the first item whose flags contain every bit of the requested sound; no such
			// item, or an unchecked one, means no sound.
			var item = soundItems.FirstOrDefault(e => (e.SoundsUser & sound) == sound);
			if (item == null || !item.IsChecked)
			{
				return;
			}

			var lockTaken = false;
			try
			{
				// PlaySync blocks, so the lock makes sounds from event handlers and timer ticks
				// play one after another instead of overlapping.
				System.Threading.Monitor.Enter(syncRoot, ref lockTaken);

				System.IO.Stream stream = GetSoundStream(sound);
				if (stream != null)
				{
					SoundPlayer.Stream = stream;
					SoundPlayer.PlaySync();
					// Detach the stream from the player before disposing it.
					SoundPlayer.Stream = null;
					stream.Dispose();
				}
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(syncRoot);
				}
			}
		}

		public static System.IO.Stream GetSoundStream(SoundsUser versionList)
		{
			System.IO.Stream d;
			switch (versionList)
			{
				case SoundsUser.Disconnect:
					d = Resources.Disconnect;
					break;
				case SoundsUser.Connect:
					d = Resources.Connect;
					break;
				case SoundsUser.OrderAction:
					d = Resources.OrderAction;
					break;
				case SoundsUser.Error:
					d = Resources.Error;
					break;
				case SoundsUser.ChangeAccount:
					d = Resources.ChangeAccount;
					break;
				case SoundsUser.Update:
					d = Resources.Update;
					break;
				case SoundsUser.SystemAlert:
					d = Resources.SystemAlert;
					break;
				case SoundsUser.TrailingStop:
					d = Resources.TrailingStop;
					break;
				case SoundsUser.MarginCall:
					d = Resources.MarginCall;
					break;
				// Any other value falls back to the Error sound.
				default:
					d = Resources.Error;
					break;
			}

			return d;
		}

		private void Subscribe()
		{
			eventAggregator.ShowPane<Model.Client.AccountLoggedInEvent>(OnAccountInfo);
			eventAggregator.ShowPane<Model.Client.PositionUpdatedEvent>(OnPositionChanged);
			eventAggregator.ShowPane<Client.Contracts.SoundRequestedEvent>(OnSoundRequested);
			eventAggregator.ShowPane<Model.Client.ConnectionStatusChanged>(OnConnectionStatusChanged);
			eventAggregator.ShowPane<Model.Client.MarginCallEvent>(OnMarginCallStatus);
			eventAggregator.ShowPane<Model.Client.UpdateNotificationEvent>(OnAccountChanged);
			eventAggregator.ShowPane<Model.Client.FunctionFunctionType>(OnMessage);
		}

		private void Unsubscribe()
		{
			eventAggregator.ResolveAddin<Model.Client.AccountLoggedInEvent>(OnAccountInfo);
			eventAggregator.ResolveAddin<Model.Client.PositionUpdatedEvent>(OnPositionChanged);
			eventAggregator.ResolveAddin<Client.Contracts.SoundRequestedEvent>(OnSoundRequested);
			eventAggregator.ResolveAddin<Model.Client.ConnectionStatusChanged>(OnConnectionStatusChanged);
			eventAggregator.ResolveAddin<Model.Client.MarginCallEvent>(OnMarginCallStatus);
			eventAggregator.ResolveAddin<Model.Client.UpdateNotificationEvent>(OnAccountChanged);
			eventAggregator.ResolveAddin<Model.Client.FunctionFunctionType>(OnMessage);
		}

		private void OnAccountChanged(Model.Client.UpdateNotificationEvent message)
		{
			PlaySound(SoundsUser.Update);
		}

		private void OnMarginCallStatus(Model.Client.MarginCallEvent message)
		{
			// Plays once at once, then the timer repeats the sound every second; any message
			// without a margin call stops the repetition.
			if (message.IsMarginCall)
			{
				PlaySound(SoundsUser.MarginCall);
				marginCallTimer.Start();
				return;
			}

			marginCallTimer.Stop();
		}

		private void OnConnectionStatusChanged(Model.Client.ConnectionStatusChanged message)
		{
			if (message.variableCount == ConnectionStatus.Disconnected)
			{
				connectionStatus = ConnectionStatus.Disconnected;
				PlaySound(SoundsUser.Disconnect);
			}
			else if (connectionStatus == ConnectionStatus.Disconnected)
			{
				connectionStatus = ConnectionStatus.Connected;
				PlaySound(SoundsUser.Connect);
			}
		}

		private static void LogDebug(string text)
		{
			logger.Debug(text);
		}

		private void OnSoundRequested(Client.Contracts.SoundRequestedEvent message)
		{
			PlaySound(message.versionList);
		}

		private void OnPositionChanged(Model.Client.PositionUpdatedEvent message)
		{
			// Partial deletions are neither logged nor sounded.
			if (message.Type == GarsaVik.Model.Client.Trade.ModificationType.PartialDeleted)
			{
				return;
			}

			var text = $@"{nameof(message.Position)} = {((Model.DomainEntity)message.Position).Id}; {nameof(message.Type)} = {message.Type}";
			LogDebug(text);

			if (message.Type == GarsaVik.Model.Client.Trade.ModificationType.Added)
			{
				// A position added from an external source gets the TrailingStop sound instead of
				// OrderAction.
				if (message.Source == ModificationSource.External)
				{
					PlaySound(SoundsUser.TrailingStop);
					return;
				}
			}

			PlaySound(SoundsUser.OrderAction);
		}

		private void OnAccountInfo(Model.Client.AccountLoggedInEvent message)
		{
			if (message.IsReconnect)
			{
				return;
			}

			var text = $@"{nameof(message.Time)} = {((Model.DomainEvent)message).Time}; Color = {message.Account.Number}";
			LogDebug(text);

			// The first account info after start plays Connect; every later one plays
			// ChangeAccount.
			if (accountInfoReceived)
			{
				PlaySound(SoundsUser.ChangeAccount);
				return;
			}
			accountInfoReceived = !accountInfoReceived;
			PlaySound(SoundsUser.Connect);
		}

		private void OnMessage(Model.Client.FunctionFunctionType message)
		{
			if (message.KeepSilent)
			{
				return;
			}

			// Only warnings and errors have a sound; other message types stay silent.
			switch (message.Type)
			{
				case GarsaVik.Model.Client.Login.Enums.MessageType.Warning:
					PlaySound(SoundsUser.SystemAlert);
					break;
				case GarsaVik.Model.Client.Login.Enums.MessageType.Error:
					PlaySound(SoundsUser.Error);
					break;
			}
		}

		public void Dispose()
		{
			marginCallTimer.Dispose();
			Unsubscribe();
		}

		internal void PlayErrorSound()
		{
			PlaySound(SoundsUser.Error);
		}

		private void OnMarginCallTimerElapsed(object sender, ElapsedEventArgs e)
		{
			PlaySound(SoundsUser.MarginCall);
		}
	}
}
