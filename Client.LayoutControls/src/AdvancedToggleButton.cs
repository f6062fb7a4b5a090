/*
 * A toggle button whose template holds two Decorator slots, PART_ContentDefault and
 * PART_ContentActive, which receive the ContentDefault and ContentActive property values as their
 * single child. Property changes go through static callbacks to
 * SetContentDefault/SetContentActive. Those methods either place the value in the decorator or,
 * before the template is applied, cache it for OnApplyTemplate to deliver. OnClick and OnChecked
 * share the _isToggling flag so that Click is raised once, whether the button is checked by a
 * click or by setting IsChecked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace GarsaVik.Client.LayoutControls {
    [TemplatePart( Name = "PART_ContentDefault", Type = typeof( Decorator ) )]
    [TemplatePart( Name = "PART_ContentActive", Type = typeof( Decorator ) )]
    public class AdvancedToggleButton : ToggleButton {
        /// <summary>
        /// Template decorators found by OnApplyTemplate; they stay null until then, or if the
        /// template lacks the named part.
        /// </summary>
        private Decorator _contentDefault;
        private Decorator _contentActive;
        /// <summary>
        /// True only while OnClick runs base.OnClick, so OnChecked can tell a click-driven check
        /// from any other.
        /// </summary>
        private bool _isToggling;

        #region Cached values for Apply Template

        /// <summary>
        /// Values set before the decorators exist; OnApplyTemplate hands them over and then clears
        /// them.
        /// </summary>
        private object _contentDefaultValue;
        private object _contentActiveValue;

        #endregion //Cached values for Apply Template

        #region Dependency Properties

        /// <summary>
        /// Changes reach SetContentDefault through ContentDefaultPropertyChangedCallback, so the
        /// value ends up as the PART_ContentDefault child.
        /// </summary>
        public static readonly DependencyProperty ContentDefaultProperty =
            DependencyProperty.Register( "ContentDefault", typeof( object ), typeof( AdvancedToggleButton ),
                new PropertyMetadata( null, ContentDefaultPropertyChangedCallback ) );

        public static readonly DependencyProperty ContentActiveProperty =
            DependencyProperty.Register( "ContentActive", typeof( object ), typeof( AdvancedToggleButton ),
                new PropertyMetadata( null, ContentActivePropertyChangedCallback ) );

        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register( "CornerRadius", typeof( CornerRadius ), typeof( AdvancedToggleButton ),
                new UIPropertyMetadata( new CornerRadius() ) );

        public static readonly DependencyProperty OuterBorderThicknessProperty =
            DependencyProperty.Register( "OuterBorderThickness", typeof( Thickness ), typeof( AdvancedToggleButton ),
                new UIPropertyMetadata( new Thickness() ) );

        public static readonly DependencyProperty OuterCornerRadiusProperty =
            DependencyProperty.Register( "OuterCornerRadius", typeof( CornerRadius ), typeof( AdvancedToggleButton ),
                new UIPropertyMetadata( new CornerRadius() ) );

        #endregion //Dependency Properties
        #region Constructors

        static AdvancedToggleButton() {
            // Points the default style key at this type so WPF looks up a theme style keyed by
            // AdvancedToggleButton for the template.
            DefaultStyleKeyProperty.OverrideMetadata(
                           typeof( AdvancedToggleButton ),
                            new FrameworkPropertyMetadata( typeof( AdvancedToggleButton ) ) );
        }

        public AdvancedToggleButton() { }

        #endregion //Constructors

        #region Public Properties

        public object ContentDefault {
            get { return GetValue( ContentDefaultProperty ); }
            set { SetValue( ContentDefaultProperty, value ); }
        }

        public object ContentActive {
            get { return GetValue( ContentActiveProperty ); }
            set { SetValue( ContentActiveProperty, value ); }
        }

        public CornerRadius CornerRadius {
            get { return (CornerRadius)GetValue( CornerRadiusProperty ); }
            set { SetValue( CornerRadiusProperty, value ); }
        }

        public Thickness OuterBorderThickness {
            get { return (Thickness)GetValue( OuterBorderThicknessProperty ); }
            set { SetValue( OuterBorderThicknessProperty, value ); }
        }

        public CornerRadius OuterCornerRadius {
            get { return (CornerRadius)GetValue( OuterCornerRadiusProperty ); }
            set { SetValue( OuterCornerRadiusProperty, value ); }
        }

        #endregion //Public Properties

        #region Overrides

        public override void OnApplyTemplate() {
            base.OnApplyTemplate();

            //Do not create any WPF commandings in this method - it is called
            //during design time too

            _contentDefault = (Decorator)GetTemplateChild( "PART_ContentDefault" );
            // A missing part gives null, not an error, and later content is then cached instead of
            // shown; a part of another type makes the cast throw.
            _contentActive = (Decorator)GetTemplateChild( "PART_ContentActive" );

            // A null cache means nothing is pending, so a cached null is never pushed and the
            // decorator keeps whatever child the template gave it.
            if ( _contentDefaultValue != null ) {
                SetContentDefault( _contentDefaultValue );
                _contentDefaultValue = null;
            }

            if ( _contentActiveValue != null ) {
                SetContentActive( _contentActiveValue );
                _contentActiveValue = null;
            }
        }

        #endregion //Overrides

        #region Private Methods

        /// <summary>
        /// Puts the value into the default decorator as its only child, replacing any earlier one.
        /// A value that is not a UIElement makes the cast throw. With no decorator yet, the value
        /// waits in the cache for OnApplyTemplate.
        /// </summary>
        private void SetContentDefault( object value ) {
            // single visual
            if ( _contentDefault != null ) {
                _contentDefault.Child = (UIElement)value;
            }
                // delay (private)
            else {
                _contentDefaultValue = value;
            }
        }

        private void SetContentActive( object value ) {
            // single visual
            if ( _contentActive != null ) {
                _contentActive.Child = (UIElement)value;
            }
                // delay (private)
            else {
                _contentActiveValue = value;
            }
        }

        #endregion //Private Methods

        #region Protected Methods

        /// <summary>
        /// ToggleButton's click path raises Click itself, so when _isToggling is set this returns
        /// early. A check from code, such as setting IsChecked = true, has no click, so Click is
        /// raised here; unchecking from code raises no Click.
        /// </summary>
        protected override void OnChecked( RoutedEventArgs e ) {
            base.OnChecked( e );
            if ( _isToggling ) {
                return;
            }
            var re = new RoutedEventArgs( ClickEvent, this );
            RaiseEvent( re );
        }

        /// <summary>
        /// The try/finally resets the flag even if a Click handler throws; otherwise every later
        /// check from code would skip the Click event.
        /// </summary>
        protected override void OnClick() {
            _isToggling = true;
            try {
                base.OnClick();
            }
            finally {
                _isToggling = false;
            }
        }

        #endregion //Protected Methods

        #region Event Callbacks

        #region DependencyProperty

        /// <summary>
        /// The 'as' cast ignores objects of other types; for this control the new value goes
        /// through the same place-or-cache path as in OnApplyTemplate.
        /// </summary>
        private static void ContentDefaultPropertyChangedCallback( DependencyObject obj, DependencyPropertyChangedEventArgs args ) {
            var advancedToggleButton = obj as AdvancedToggleButton;
            if ( advancedToggleButton == null ) {
                return;
            }

            advancedToggleButton.SetContentDefault( args.NewValue );
        }

        private static void ContentActivePropertyChangedCallback( DependencyObject obj, DependencyPropertyChangedEventArgs args ) {
            var advancedToggleButton = obj as AdvancedToggleButton;
            if ( advancedToggleButton == null ) {
                return;
            }

            advancedToggleButton.SetContentActive( args.NewValue );
        }

        #endregion //DependencyProperty

        #endregion //Event Callbacks
    }
}
