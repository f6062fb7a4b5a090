/*
 * Code-behind for a settings tab. It copies a license agreement into a panel as plain text the
 * first time that panel becomes visible, passes theme screenshot clicks to the view model, opens
 * external links, and previews sounds. For a preview, each stream from SoundHelper is written to a
 * temp mp3 file and its path is queued. A fresh MediaPlayer then plays the queued files one after
 * another, with MediaEnded chaining to the next. StopPlayback dequeues and deletes the file that
 * just finished. Clicking the button of the sound that is playing stops it; clicking another
 * button stops the current sound and starts the new one.
 */
namespace GarsaVik.Client.UIX.SettingsTab
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using GarsaVik.Client.Contracts.UserSetting.Model;
    using GarsaVik.Client.LayoutControls;
    using GarsaVik.Client.UIX.States.ViewModels;
    using GarsaVik.Model.Client.Login.Enums;
    public partial class SettingsTab
    {
        public SettingsTab()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set after the blocks have been copied, so later visibility changes do not append the
        /// license again. It is set only when the view model was found, so a failed lookup is
        /// retried on the next change.
        /// </summary>
        private bool _licenseLoaded;

        /// <summary>
        /// The sound item whose button started playback. StopPlayback and PlayNext dereference it,
        /// so it must be assigned before anything plays.
        /// </summary>
        private global::Client.UIX.SoundItemViewModel _currentSound;

        /// <summary>
        /// Title of the sound that is playing, or null when idle. It is compared with a button's
        /// Tag to detect a second click on the same sound.
        /// </summary>
        private string _playingTitle;

        /// <summary>
        /// Temp file paths in play order; the head is the file currently in use.
        /// </summary>
        private readonly Queue<string> _soundFiles = new Queue<string>();

        /// <summary>
        /// Non-null while a preview is playing; ButtonBase_OnClick checks it to decide whether to
        /// stop first.
        /// </summary>
        private MediaPlayer MediaPlayer { get; set; }


        private void LicenseContainerIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (_licenseLoaded)
            {
                return;
            }

            // The sender must be a StackPanel; the cast throws otherwise.
            StackPanel sp = (StackPanel)sender;


            ViewModelMainWindow model =
                Helper.FindParent(sp) as ViewModelMainWindow;

            if (model != null)
            {
                FlowDocument document = model.SettingsTabViewModel.LicenseAgreement;

                // Only Paragraph and Table blocks are converted; any other block type is skipped.
                foreach (Block block in document.Blocks)
                {
                    Paragraph paragraph = block as Paragraph;
                    if (paragraph != null)
                    {
                        TextBlock tb = new TextBlock()
                                           {
                                               Margin = new Thickness(10, 0, 10, 0)
                                           };
                        paragraph.TextIndent = 0;
                        // Only the text is kept, so formatting is lost; the trailing LineBreak
                        // adds spacing between blocks.
                        TextRange text = new TextRange(paragraph.ContentStart, paragraph.ContentEnd);
                        tb.Inlines.Add(new Run(text.Text));
                        tb.Inlines.Add(new LineBreak());
                        sp.Children.Add(tb);
                        continue;
                    }

                    Table table = block as Table;
                    if (table != null)
                    {
                        // Each table becomes one grey box holding one TextBlock per cell, with
                        // every cell stacked vertically whatever its row or column.
                        Border border = new Border()
                                            {
                                                Background = new SolidColorBrush(Color.FromRgb(229, 229, 229)),
                                                Margin = new Thickness(0, 10, 0, 10)
                                            };
                        StackPanel panel = new StackPanel();
                        border.Child = panel;

                        foreach (TableRowGroup rowGroup in table.RowGroups)
                        {
                            foreach (TableRow row in rowGroup.Rows)
                            {
                                foreach (TableCell cell in row.Cells)
                                {
                                    TextBlock tb = new TextBlock()
                                                       {
                                                           Margin = new Thickness(10, 0, 10, 0)
                                                       };
                                    TextRange text = new TextRange(cell.ContentStart, cell.ContentEnd);
                                    tb.Inlines.Add(new Run(text.Text));
                                    tb.Inlines.Add(new LineBreak());
                                    panel.Children.Add(tb);
                                }
                            }
                        }

                        sp.Children.Add(border);
                    }
                }

                _licenseLoaded = true;
            }
        }


        private void ScreenshotClassic_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ViewModelMainWindow model =
                Helper.FindParent(this) as ViewModelMainWindow;

            if (model != null)
            {
                // Nothing happens if no ViewModelMainWindow ancestor is found.
                model.SettingsTabViewModel.IsClassicSelected = true;
            }
        }

        private void ScreenshotWhite_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ViewModelMainWindow model =
                Helper.FindParent(this) as ViewModelMainWindow;

            if (model != null)
            {
                model.SettingsTabViewModel.IsWhiteSelected = true;
            }
        }


        private void ExternalLink_OnClick(object sender, RoutedEventArgs e)
        {
            var link = (Hyperlink)sender;

            // Opens the URI through the shell, for example in the default browser for an http
            // link.
            Process.Start(link.NavigateUri.ToString());
        }


        private void StopPlayback()
        {
            // Requires a current sound and a non-empty queue; Dequeue throws on an empty queue.
            _currentSound.IsPlayingNow = false;
            _playingTitle = null;

            string playedFile = _soundFiles.Dequeue();

            if (File.Exists(playedFile))
            {
                // The file is deleted on a background task, so exceptions from the delete are not
                // seen here.
                Task.Factory.StartNew(() => File.Delete(playedFile));
            }

            if (MediaPlayer != null)
            {
                // Unsubscribing before Close keeps a closed player from calling back into this
                // handler.
                MediaPlayer.MediaEnded -= MediaPlayerOnMediaEnded;
                MediaPlayer.Close();
            }

            this.MediaPlayer = null;
        }

        void MediaPlayerOnMediaEnded(object sender, EventArgs eventArgs)
        {
            StopPlayback();

            // Moves on to the next queued file, so General and Role streams play back to back.
            if (_soundFiles.Count > 0)
            {
                PlayNext();
            }

        }

        private void SaveSoundFiles(IEnumerable<Stream> streams)
        {
            // Drops the previous paths; their files are not deleted here.
            _soundFiles.Clear();

            foreach (Stream stream in streams)
            {
                // A new GUID names each file inside an Assets/sounds folder under the temp
                // directory.
                string fileName = Path.Combine(Path.GetTempPath(), string.Format("Assets/sounds/{0}.mp3", (object)Guid.NewGuid()));

                _soundFiles.Enqueue(fileName);

                if (File.Exists(fileName))
                {
                    try
                    {
                        File.Delete(fileName);
                    }
                    catch (Exception)
                    {
                        global::Common.UI.MessageBox.Show("Не удалось удалить временный файл звука.", MessageType.Error, false);
                        _soundFiles.Dequeue();
                        // The remaining streams are not saved after the first failure.
                        break;
                    }
                }

                try
                {
                    // Creates the sounds folder; this does nothing if it already exists.
                    Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                    using (Stream file = File.Create(fileName))
                    {
                        stream.CopyTo(file);
                    }
                }
                catch (Exception)
                {
                    global::Common.UI.MessageBox.Show("Не удалось сохранить файл звука.", MessageType.Error, false);
                    _soundFiles.Dequeue();
                    break;
                }
            }

        }

        /// <summary>
        /// Plays the file at the head of the queue without removing it, so the head is always the
        /// file in use until StopPlayback dequeues it. Peek throws if the queue is empty, so the
        /// callers play only when a file is queued.
        /// </summary>
        private void PlayNext()
        {
            string fileName = _soundFiles.Peek();

            // Each file gets its own player, which StopPlayback closes and releases.
            MediaPlayer = new MediaPlayer();

            MediaPlayer.Open(new Uri(fileName));

            // Subscribing here lets the end of the file trigger StopPlayback and then the next
            // file.
            MediaPlayer.MediaEnded += MediaPlayerOnMediaEnded;

            MediaPlayer.Play();
            _currentSound.IsPlayingNow = true;
            _playingTitle = _currentSound.Title;
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // Unlike the other handlers, this cast throws if the ancestor is not a
            // ViewModelMainWindow.
            var model = ((ViewModelMainWindow)Helper.FindParent(this)).SettingsTabViewModel;

            // Union merges both lists and drops duplicates by default equality.
            var list = model.Sounds1.ToList().Union(model.Sounds2).ToList();


            // The button's Tag holds the title of the sound it previews.
            string h = (string)((AdvancedButton)sender).Tag;

            if (MediaPlayer != null)
            {
                // Captured before StopPlayback clears _playingTitle.
                bool isSameSound = this._playingTitle == h;

                this.MediaPlayer.Stop();

                this.StopPlayback();

                if (isSameSound)
                {
                    return;
                }
            }



            // First throws if no sound has this title.
            _currentSound = list.First(s => s.Title == h);


            List<Stream> sounds = new List<Stream>();

            // When both flags are set, General streams are queued before Role streams. Any other
            // value is passed to SoundHelper as it is, for example General alone yields only
            // General streams.
            if ((_currentSound.SoundsUser & SoundsUser.General) == SoundsUser.General
                && (_currentSound.SoundsUser & SoundsUser.Role) == SoundsUser.Role)
            {
                sounds.AddRange(SoundHelper.GetSoundStreams(SoundsUser.General));
                sounds.AddRange(SoundHelper.GetSoundStreams(SoundsUser.Role));
            }
            else
            {
                sounds.AddRange(SoundHelper.GetSoundStreams(_currentSound.SoundsUser));
            }


            SaveSoundFiles(sounds);

            // Plays only if at least one file was saved, since PlayNext's Peek would throw on an
            // empty queue.
            if (_soundFiles.Count > 0)
            {
                PlayNext();
            }
        }
    }
}
