/*
 * Plays a preview of the chosen sound type and closes its host window on apply or close. A click
 * copies the stream from SoundHelper for the selected SoundType into a uniquely named temp file
 * and plays it with a new MediaPlayer. A second click, the end of the media, or the parent window
 * closing calls Close and then StopPlaying, which drops the player and deletes the file. A
 * non-null MediaPlayer is the shared "playing" state that all of these paths check.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Client.Components;
using GarsaVik.Client.LayoutControls;
using GarsaVik.Common.UI;
using GarsaVik.Common.UI.Windows;
using GarsaVik.Model.Client;
using GarsaVik.Model.Client.Login.Enums;
using GarsaVik.Model.Client.Signals;

namespace GarsaVik.Client.Components.Views.Popups
{
	public partial class SignalEditorView : UserControl
	{
		/// <summary>
		/// Temp file of the current preview. StopPlaying deletes it when playback ends.
		/// </summary>
		private string _soundFilePath;

		private System.Windows.Media.MediaPlayer _mediaPlayer;

		public SignalEditorView(object resolver)
		{
			DataContext = resolver;
			Name = AssistantManager.FreeDatabase(20057);
			InitializeComponent();
			Loaded += OnLoaded;
		}

		/// <summary>
		/// Null when nothing is playing. ButtonBase_OnClick uses this to decide between starting
		/// and stopping.
		/// </summary>
		private System.Windows.Media.MediaPlayer MediaPlayer
		{
			get { return _mediaPlayer; }
			set { _mediaPlayer = value; }
		}

		private void OnLoaded(object sender, System.Windows.RoutedEventArgs routedEventArgs)
		{
			var window = this.FindParent<Window>();
			if (window != null)
			{
				// Lets playback stop and the temp file be removed when the window is closed
				// mid-preview.
				window.Closed += OnParentWindowClosed;
			}
			// Unsubscribes so that a later Loaded does not attach a second Closed handler.
			Loaded -= OnLoaded;
		}

		private void OnParentWindowClosed(object sender, System.EventArgs e)
		{
			if (MediaPlayer != null)
			{
				MediaPlayer.Close();
				StopPlaying();
			}
		}

		private void ButtonBase_OnClick(object sender, System.Windows.RoutedEventArgs e)
		{
			// The play button toggles, so a click during playback only stops it.
			if (MediaPlayer != null)
			{
				MediaPlayer.Close();
				StopPlaying();
				return;
			}

			var stream = SoundHelper.GetSoundStream((SoundType) CmbxSoundType.SelectedItem);

			// A fresh Guid in each name means a new preview does not reuse the file of an earlier
			// one.
			_soundFilePath = Path.Combine(Path.GetTempPath(), string.Format(AssistantManager.FreeDatabase(24666), Guid.NewGuid()));

			if (File.Exists(_soundFilePath))
			{
				try
				{
					File.Delete(_soundFilePath);
				}
				catch (Exception)
				{
					MessageBoxWindow.Show(AssistantManager.FreeDatabase(24681), MessageType.Warning, false);
					return;
				}
			}
			try
			{
				using (var fs = File.Create(_soundFilePath))
				{
					stream.CopyTo(fs);
				}
			}
			catch (Exception)
			{
				MessageBoxWindow.Show(AssistantManager.FreeDatabase(24730), MessageType.Warning, false);
				return;
			}

			MediaPlayer = new MediaPlayer();
			MediaPlayer.Open(new Uri(_soundFilePath));
			MediaPlayer.MediaEnded += MediaPlayerOnMediaEnded;
			MediaPlayer.Play();
			// The Tag flag marks the button as playing. StopPlaying resets it to false.
			PlayBtn.Tag = true;
		}

		private void MediaPlayerOnMediaEnded(object sender, System.EventArgs eventArgs)
		{
			MediaPlayer.Close();
			StopPlaying();
		}

		/// <summary>
		/// Needs a non-null MediaPlayer, because Stop is called on it directly. Every caller either
		/// checks for null first or runs only after playback has started.
		/// </summary>
		private void StopPlaying()
		{
            MediaPlayer.Stop();
			MediaPlayer = null;

			File.Delete(_soundFilePath);
			PlayBtn.Tag = false;
		}

		private void OnClickApplyButton(object sender, System.Windows.RoutedEventArgs e)
		{
			var window = this.FindParent<Window>() as BaseWindow;
			if (window != null)
			{
				// Sets Result before closing, so the opener can tell Apply apart from the plain
				// close in OnCloseClick.
				window.Result = true;
				window.Close();
			}
		}

		private void OnCloseClick(object sender, System.Windows.RoutedEventArgs e)
		{
			var window = this.FindParent<Window>();
			if (window != null)
			{
				window.Close();
			}
		}
	}
}
