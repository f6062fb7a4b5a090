/*
 * A templated control that switches among three visual states. While Loading, it can run a
 * dispatcher timer that updates TextEllipsis on every tick, clearing it when a helper's count on
 * the text reaches three. The timer exists only if IsEllipsisEnabled is true at the moment Loading
 * is entered. Moving to Loaded, or disposing, stops the timer, unhooks its tick handler and
 * empties TextEllipsis. Title, FillColor and TextEllipsis are dependency properties for the
 * template to bind, while FormattedTitle is recomputed from Title on each read.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Common.NormeRix;

namespace GarsaVik.Common.NormeRix.NormeRix.ProgressiveLoader
{
    [TemplateVisualState(GroupName = "LoadingStates", Name = "Loaded")]
    [TemplateVisualState(GroupName = "LoadingStates", Name = "NotLoaded")]
    [TemplateVisualState(GroupName = "LoadingStates", Name = "Loading")]
    public class ProgressiveLoaderItem : Control, IDisposable
    {
        #region Fields

        /// <summary>
        /// Compared each tick with a helper result on TextEllipsis; when they are equal, the text
        /// is cleared and the cycle starts again from empty.
        /// </summary>
        private const int DotsCountInEllipsis = 3;
        /// <summary>
        /// Null until Loading first starts an animation, and StopEllipsisAnimation tests it for
        /// null. Once set, the field is never cleared, even after the timer stops.
        /// </summary>
        private DispatcherTimer ellipsisTimer;
        public static readonly DependencyProperty TitleProperty = ReferenceSerializerClientScope.FreeDatabase(BitmapOptionsClientScope.FreeDatabase(282), DirectoryCollectionClientScope.FreeDatabase(BookmarkLayoutClientScope.FreeComponent()),
                                                                                                              DirectoryCollectionClientScope.FreeDatabase(DomainCollectionClientScope.FreeComponent()), ProcessOptionsClientScope.FreeDatabase(BitmapOptionsClientScope.FreeDatabase(293)));

        public static readonly DependencyProperty FillColorProperty = ReferenceSerializerClientScope.FreeDatabase(BitmapOptionsClientScope.FreeDatabase(336), DirectoryCollectionClientScope.FreeDatabase(AssistantDesignerClientScope.FreeComponent()),
                                                                                                                DirectoryCollectionClientScope.FreeDatabase(DomainCollectionClientScope.FreeComponent()), OptionsTokenClientScope.FreeDatabase(LineFactoryClientScope.versionList));

        public static readonly DependencyProperty TextEllipsisProperty = ReferenceSerializerClientScope.FreeDatabase(BitmapOptionsClientScope.FreeDatabase(355), DirectoryCollectionClientScope.FreeDatabase(BookmarkLayoutClientScope.FreeComponent()),
                                                                                                                    DirectoryCollectionClientScope.FreeDatabase(DomainCollectionClientScope.FreeComponent()), ContextEventArgsClientScope.FreeDatabase(""));

        /// <summary>
        /// A plain field read only when Loading starts, so turning it off later does not stop a
        /// timer that is already running.
        /// </summary>
        private bool isEllipsisEnabled;

        #endregion Fields

        #region Constructors

        static ProgressiveLoaderItem()
        {
            ContextTableClientScope.FreeDatabase(DefaultStyleKeyProperty, DirectoryCollectionClientScope.FreeDatabase(DomainCollectionClientScope.FreeComponent()),
                                 ProcessOptionsClientScope.FreeDatabase(DirectoryCollectionClientScope.FreeDatabase(DomainCollectionClientScope.FreeComponent())));
        }

        #endregion Constructors

        #region Properties

        public string Title
        {
            get
            {
                return (string)PluginTableClientScope.FreeDatabase(this, TitleProperty);
            }
            set
            {
                EditorOptionsClientScope.FreeDatabase(this, TitleProperty, value);
            }
        }

        public string FormattedTitle
        {
            get
            {
                // Recomputed from Title on every read and not backed by a dependency property, so
                // this class raises no change notification for it when Title changes.
                return ImageLoaderClientScope.FreeDatabase(Title);
            }
        }

        public Brush FillColor
        {
            get
            {
                return (Brush)PluginTableClientScope.FreeDatabase(this, FillColorProperty);
            }
            set
            {
                EditorOptionsClientScope.FreeDatabase(this, FillColorProperty, value);
            }
        }

        public string TextEllipsis
        {
            get
            {
                return (string)PluginTableClientScope.FreeDatabase(this, TextEllipsisProperty);
            }
            set
            {
                EditorOptionsClientScope.FreeDatabase(this, TextEllipsisProperty, value);
            }
        }

        public bool IsEllipsisEnabled
        {
            get
            {
                return isEllipsisEnabled;
            }
            set
            {
                isEllipsisEnabled = value;
            }
        }

        #endregion Properties

        #region Methods

        public void SetLoadingState(State state, bool useTransitions)
        {
            // Starts from a stored value. Any State outside the three cases keeps it, and a null
            // name skips the visual-state change.
            string stateName = BitmapLoaderClientScope.versionList;

            switch (state)
            {
                case State.NotLoaded:
                    // NotLoaded changes only the visual state, so a running timer keeps ticking.
                    stateName = BitmapOptionsClientScope.FreeDatabase(235);
                    break;

                case State.Loading:
                    stateName = BitmapOptionsClientScope.FreeDatabase(254);
                    // Each move into Loading stops the earlier timer and starts a new one, which
                    // the field keeps.
                    StartEllipsisAnimation();
                    break;

                case State.Loaded:
                    stateName = BitmapOptionsClientScope.FreeDatabase(269);
                    // Loaded stops the timer before the visual state changes.
                    CompleteLoading();
                    break;
            }

            if (stateName != null)
            {
				IconSerializerClientScope.FreeDatabase(this, stateName, useTransitions);
            }
        }

        private void StartEllipsisAnimation()
        {
            // With the flag off, Loading still changes the visual state, but no timer starts and
            // any earlier timer is left as it was.
            if (!IsEllipsisEnabled)
            {
                return;
            }

            var newThis = this;
            StopEllipsisAnimation();
            DispatcherTimer timer = WindowOptionsClientScope.FreeDatabase();
            MenuItemStreamClientScope.FreeDatabase(timer, ReferenceTreeClientScope.FreeDatabase(0.2));
            newThis.ellipsisTimer = timer;
            // The handler is attached through the field after the field is set, and
            // StopEllipsisAnimation detaches it through the same field, so both refer to one
            // timer.
            XmlFileInvokerClientScope.FreeDatabase(ellipsisTimer, new EventHandler(TimerOnTick));
            DialogAttributeClientScope.FreeDatabase(ellipsisTimer);
        }

        private void CompleteLoading()
        {
            StopEllipsisAnimation();
        }

        private void StopEllipsisAnimation()
        {
            if (ellipsisTimer != null)
            {
                // The timer is stopped, unhooked and the text cleared only when this check on it
                // passes; the field still holds the stopped timer afterwards.
                if (DockingPaneContextClientScope.FreeDatabase(ellipsisTimer))
                {
                    DiskEventArgsClientScope.FreeDatabase(ellipsisTimer);
                    DriveStreamClientScope.FreeDatabase(ellipsisTimer, new EventHandler(TimerOnTick));
                    TextEllipsis = "";
                }
            }
        }

        private void TimerOnTick(object sender, EventArgs eventArgs)
        {
            // When the helper's count on the text equals DotsCountInEllipsis, the text resets to
            // empty; otherwise another helper combines a '.' with the current text.
            if (PartitionScopeClientScope.FreeDatabase(TextEllipsis) == DotsCountInEllipsis)
            {
                TextEllipsis = "";
            }
            else
            {
                TextEllipsis = ActionLoaderClientScope.FreeDatabase(TextEllipsis, (object)'.');
            }
        }

        /// <summary>
        /// Disposing only stops the ellipsis timer and leaves the visual state unchanged.
        /// </summary>
        public void Dispose()
        {
            StopEllipsisAnimation();
        }

        #endregion Methods

        #region Enums

        /// <summary>
        /// Values passed to SetLoadingState. Loading may start the timer, Loaded stops it, and
        /// NotLoaded leaves it alone.
        /// </summary>
        public enum State { NotLoaded, Loading, Loaded }

        #endregion Enums
    }
}
