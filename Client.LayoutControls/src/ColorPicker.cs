/*
 * Implements a drop-down colour picker on top of ComboBox, filling its template grid with one
 * toggle button per cell of a 7 by 8 hex palette. SelectedColor is held in classic-palette terms.
 * The buttons and the control's own brushes show the cell at the same position in the current
 * theme's palette, mapped through ConvertColor. Hovering a button previews its colour and a click
 * commits it. Leaving a button or right-clicking restores the colour saved when the drop-down
 * opened. ColorOpacity sets the alpha of the shown and stored colour, and the two properties
 * update each other through their change callbacks.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using GarsaVik.Client.LayoutControls.Tools.Theme;

namespace GarsaVik.Client.LayoutControls
{
    /// <summary>
    /// OnApplyTemplate looks up PART_ColorsGrid, which receives the generated buttons, and
    /// PART_Color, whose background is read on hover; if either is missing it returns before
    /// building any button.
    /// </summary>
    [TemplatePart(Name = "PART_ColorsGrid", Type = typeof(Grid))]
    [TemplatePart(Name = "PART_Color", Type = typeof(ToggleButton))]
    [TemplatePart(Name = "PART_TextBoxOpacity", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_SliderOpacity", Type = typeof(Slider))]

    public class ColorPicker : ComboBox
    {
        /// <summary>
        /// Each entry is parsed as a hex colour after a '#' prefix: six digits give an opaque
        /// colour and eight include alpha. Cells at the same row and column in both palettes count
        /// as the same colour when converting between schemes. Several cells repeat one value, so a
        /// conversion stops at the first such cell in row-major order.
        /// </summary>
        public static readonly string[,] ClassicPalette = new[,]
        {
            { "FFE4BDBC", "FFF2DDDC", "FFEBF1DE", "FFE5E0EC", "FFDBEEF3", "FFF2DBDB", "FFFDEADA", "FFFFFFFF" },
            { "C05350", "F2B64B", "C3D69B", "B3A2C7", "92CDDC", "E5B8B6", "FBD6b3", "FFFFFF" },
            { "AE0700", "E09200", "9BBB58", "8166B0", "30AAC3", "D4817A", "F0B98D", "C0C0C0" },
            { "5F2322", "8A6735", "5D7334", "52345F", "2B6371", "763131", "7A5738", "303030" },
            { "FFFFFFFF", "ca8c43", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF" },
            { "FFFFFFFF", "91be76", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF" },
            { "FFFFFFFF", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF" }
        };

        /// <summary>
        /// Must keep ClassicPalette's 7 by 8 shape, because ConvertColor walks the current
        /// palette's bounds and reads ClassicPalette at the same indices.
        /// </summary>
        public static readonly string[,] WhitePalette = new[,]
        {
            { "FFE4BDBC", "FF333333", "FFEBF1DE", "FFE5E0EC", "FFDBEEF3", "FFF2DBDB", "FFFDEADA", "FFFFFFFF" },
            { "C05350", "F2B64B", "C3D69B", "B3A2C7", "92CDDC", "E5B8B6", "FBD6b3", "FFFFFF" },
            { "AE0700", "E09200", "9BBB58", "8166B0", "f8e0e1", "D4817A", "F0B98D", "C0C0C0" },
            { "5F2322", "8a6c93", "5D7334", "52345F", "2B6371", "763131", "7A5738", "303030" },
            { "FFFFFFFF", "ca8c43", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF" },
            { "FFFFFFFF", "91be76", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF" },
            { "FFFFFFFF", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF" }
        };

        /// <summary>
        /// Colour last read from PART_Color on hover or from a clicked button; on click the current
        /// opacity is applied to it.
        /// </summary>
        private System.Windows.Media.Color _lastColor;
        private ToggleButton _colorSelectedButton;
        private Grid _colorsGrid;
        /// <summary>
        /// Set after a right-click restore so the next button MouseLeave does not overwrite the
        /// restored colour; that MouseLeave clears it again.
        /// </summary>
        private bool _skipMouseLeave;
        /// <summary>
        /// Scheme-space colour captured when the drop-down opens and replaced by a click;
        /// MouseLeave falls back to it after a hover preview, and a right click restores it.
        /// </summary>
        private Color? _savedColor;
        /// <summary>
        /// One-shot flag from SetSelectedColor while the drop-down is open;
        /// ColorPropertyChangedCallback then skips re-marking and repainting once, so a hover
        /// preview does not move the check mark.
        /// </summary>
        private bool _suppressColorChanged;
        private ThemeManager.ColorSchemeName _colorScheme;

        static ColorPicker()
        {
            SelectedColorProperty = DependencyProperty.Register(
            "SelectedColor", typeof(System.Windows.Media.Color?), typeof(ColorPicker),
            new PropertyMetadata(ColorPropertyChangedCallback));

            // Opacity is a percentage, default 100, turned into alpha by multiplying by 2.55.
            ColorOpacityProperty = DependencyProperty.Register(
            "ColorOpacity", typeof(double), typeof(ColorPicker),
            new PropertyMetadata(100.0, ColorOpacityPropertyChangedCallback));


            // Makes the control look up a default style keyed by its own type instead of
            // ComboBox's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorPicker), new FrameworkPropertyMetadata(typeof(ColorPicker)));
        }

        public ColorPicker()
        {
            // External subscriptions wait for Loaded and are removed on Unloaded.
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        public Color? SelectedColor
        {
            get { return (Color?)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        private double ColorOpacity
        {
            get { return (double)GetValue(ColorOpacityProperty); }
            set { SetValue(ColorOpacityProperty, value); }
        }

        private static readonly DependencyProperty SelectedColorProperty, ColorOpacityProperty;

        /// <summary>
        /// Always reads ClassicPalette, whatever scheme is active; GetPaletteColor below follows
        /// the current scheme.
        /// </summary>
        private Color GetClassicColor(int row, int column)
        { return (Color)ColorConverter.ConvertFromString("#" + ClassicPalette[row, column]); }

        private Color GetPaletteColor(int row, int column)
        { return (Color) ColorConverter.ConvertFromString("#" + Palette[row, column]); }

        private string[,] Palette
        {
            get
            {
                // The White scheme selects WhitePalette; every other scheme falls back to
                // ClassicPalette.
                switch (_colorScheme)
                {
                    case ThemeManager.ColorSchemeName.White:  return WhitePalette;
                    default:return ClassicPalette;
                }
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _colorsGrid = (Grid)GetTemplateChild("PART_ColorsGrid");
            _colorSelectedButton = (ToggleButton)GetTemplateChild("PART_Color");

            if (_colorsGrid == null || _colorSelectedButton == null) return;
            // The scheme must be read before BuildColorButtons, because Palette depends on it.
            _colorScheme = ThemeManager.CurrentColorScheme;
            BuildColorButtons();

            if (SelectedColor != null)
            {
                var color = SelectedColor.Value;
                // Alpha 255 gives 100 and alpha 128 gives about 50.2. Setting this runs
                // ApplyOpacity through the property callback, which rewrites SelectedColor with
                // the rounded alpha.
                ColorOpacity = color.A / 2.55;
            }

            if (SelectedColor != null)
            {     
                // SelectedColor is in classic terms, so it is converted to the scheme's colour
                // before matching button backgrounds.
                MarkSelectedColor(ToSchemeColor(SelectedColor));
                UpdateAppearance(ToSchemeColor(SelectedColor));
            }
        }

        private void ThemeManagerOnColorSchemeChanged(object sender, EventArgs e)
        {
            // The palette and buttons are rebuilt only when the scheme actually changed.
            if (_colorScheme != ThemeManager.CurrentColorScheme)
            {
                _colorScheme = ThemeManager.CurrentColorScheme;
                BuildColorButtons();
                if (SelectedColor != null)
                {
                    MarkSelectedColor(ToSchemeColor(SelectedColor));
                    UpdateAppearance(ToSchemeColor(SelectedColor));
                }
            }
        }

        private void OnDropDownOpened(object sender, EventArgs args)
        {
            // Snapshot of the colour before any hover preview, used to undo the preview.
            _savedColor = ToSchemeColor(SelectedColor);
        }

        private void OnPreviewMouseDown(object sender, MouseButtonEventArgs args)
        {
            // Only the right button undoes the preview and closes the drop-down; if no colour was
            // saved, it just closes.
            if (args.ChangedButton == MouseButton.Right)
            {
                if (_savedColor != null)
                {
                    MarkColorButton(_savedColor.Value);
                    SetSelectedColor(_savedColor.Value);
                    UpdateAppearance(_savedColor);
                    // Restoring also changes the appearance under the pointer, so the coming
                    // MouseLeave must not apply _savedColor again after it is cleared.
                    _skipMouseLeave = true;
                    _savedColor = null;
                }
                IsDropDownOpen = false;
            }
        }

        private void MarkSelectedColor(System.Windows.Media.Color? color)
        {
            if (_colorsGrid == null || color == null) return;
            MarkColorButton(color.Value);
        }

        private void MarkColorButton(System.Windows.Media.Color color)
        {
            // Every child is cast to ToggleButton with a SolidColorBrush background, as
            // BuildColorButtons creates them. All buttons whose RGB matches are checked, so
            // repeated palette values check several buttons.
            foreach (ToggleButton button in _colorsGrid.Children)
            {
                button.IsChecked = false;
                if (WithoutAlpha(((SolidColorBrush) button.Background).Color) ==
                    WithoutAlpha(color))
                {
                    button.IsChecked = true;
                }
            }
        }

        private void OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!IsDropDownOpen) return;
            // Each wheel notch moves opacity by 1, up to 100 and down to 20, and only while the
            // drop-down is open.
            if (e.Delta > 0)
                if (ColorOpacity < 100)
                    ColorOpacity = ColorOpacity + 1;
            if (e.Delta < 0)
                if (ColorOpacity > 20)
                    ColorOpacity = ColorOpacity - 1;
            // Marking the event handled stops the wheel from reaching the ComboBox's own handling.
            e.Handled = true;
        }

        private void ApplyOpacity()
        {
            if (SelectedColor == null) return;
            var selected = SelectedColor.Value;
            // Clamping assigns ColorOpacity again, which re-enters this method through the
            // property callback with the clamped value.
            if (ColorOpacity < 20) ColorOpacity = 20;
            if (ColorOpacity > 100) ColorOpacity = 100;
            // For example, opacity 50 gives 127.5, and Convert.ToByte rounds half to even, giving
            // alpha 128.
            var withOpacity = System.Windows.Media.Color.FromArgb(
                Convert.ToByte(ColorOpacity * 2.55),
                selected.R,
                selected.G,
                selected.B);
            // The result is null when the colour matches no cell of a non-classic palette;
            // SelectedColor is then left unchanged.
            var schemeColor = ToSchemeColor(withOpacity);
            UpdateAppearance(schemeColor);
            if (schemeColor != null)
                SetSelectedColor(schemeColor.Value);
            // Keeps the restore colour at the new opacity, so a later MouseLeave or right click
            // does not bring back the old alpha.
            if (_savedColor != null)
            {
                var saved = _savedColor.Value;
                _savedColor = System.Windows.Media.Color.FromArgb(
                    Convert.ToByte(ColorOpacity * 2.55),
                    saved.R,
                    saved.G,
                    saved.B);
            }
        }

        private void BuildColorButtons()
        {
            // Handlers are detached before the old buttons are dropped, so they no longer call
            // into this control.
            if (_colorsGrid.Children.Count != 0)
            {
                foreach (
                    var button in
                        Enumerable.Cast<ButtonBase>(_colorsGrid.Children))
                {
                    button.Click -= ColorItemOnClick;
                    button.MouseEnter -= ColorItemOnMouseEnter;
                    button.MouseLeave -= ColorItemOnMouseLeave;
                }
                _colorsGrid.Children.Clear();
                _colorsGrid.RowDefinitions.Clear();
                _colorsGrid.ColumnDefinitions.Clear();
            }

            for (var column = 0; column < Palette.GetLength(1); column++)
            {
                _colorsGrid.ColumnDefinitions.Add(new ColumnDefinition());
            }

            for (var row = 0; row < Palette.GetLength(0); row++)
            {
                _colorsGrid.RowDefinitions.Add(new RowDefinition
                {
                    Height = GridLength.Auto
                });
            }
            // FindResource throws if either style key cannot be resolved from this control.
            var buttonStyle = (Style)FindResource("CheckboxToggleButtonFixedRed");
            var fourthRowStyle = (Style)FindResource("CheckboxToggleButtonFixed");

            for (var row = 0; row < Palette.GetLength(0); row++)
            {
                for (var column = 0; column < Palette.GetLength(1); column++)
                {
                    var button = new ToggleButton
                    {
                        Background = new SolidColorBrush(GetPaletteColor(row, column)),
                        Style = buttonStyle
                    };
                    button.Click += ColorItemOnClick;
                    button.MouseEnter += ColorItemOnMouseEnter;
                    button.MouseLeave += ColorItemOnMouseLeave;

                    // Row index 3, the fourth row, uses the alternate style.
                    if (row == 3)
                    {
                        button.Style = fourthRowStyle;
                    }
                    Grid.SetColumn(button, column);
                    Grid.SetRow(button, row);
                    _colorsGrid.Children.Add(button);
                }
            }
        }

        private void SetSelectedColor(System.Windows.Media.Color color)
        {
            // Scheme colours are stored back in classic terms; a colour matching no cell becomes
            // null.
            var classicColor = ToClassicColor(color);
            // The flag is set only when the value will change, because an unchanged value raises
            // no callback to clear it.
            if (IsDropDownOpen && classicColor != SelectedColor)
            {
                _suppressColorChanged = true;
            }
            SelectedColor = classicColor;
        }

        private void UpdateAppearance(Color? color)
        {
            if (color != null)
            {
                var value = color.Value;
                // The foreground shows the colour fully opaque, or is cleared when the colour is
                // fully transparent.
                Foreground = value.A == 0 ? null : new SolidColorBrush(WithoutAlpha(value));
                Background = new SolidColorBrush(value);
                // May re-enter ApplyOpacity if the alpha-derived percentage differs, for example
                // 50 becoming about 50.2.
                ColorOpacity = value.A / 2.55;
            }
            else
            {
                Foreground = null;
                Background = null;
            }
        }

        /// <summary>
        /// Finds the cell in the source palette whose colour equals the input's RGB and returns the
        /// target palette's colour at that cell with the input's alpha. In the White scheme,
        /// ClassicPalette[0,1] with alpha 128 becomes WhitePalette[0,1]'s RGB with alpha 128.
        /// </summary>
        private Color? ConvertColor(Color? color, bool toClassic = false)
        {
            // In the Classic scheme both directions return the input unchanged, including colours
            // not in the palette.
            if (_colorScheme == ThemeManager.ColorSchemeName.Classic) return color;
            if (color != null)
            {
                var selectedColor = color.Value;
                for (int row = 0, rowCount = Palette.GetLength(0); row < rowCount; row++)
                {
                    for (int column = 0, columnCount = Palette.GetLength(1);
                        column < columnCount;
                        column++)
                    {
                        var source = toClassic ? GetPaletteColor(row, column) : GetClassicColor(row, column);
                        // WithoutAlpha yields alpha 255, so only cells that parse with alpha 255
                        // can match, and the input's own alpha is ignored.
                        if (source == WithoutAlpha(selectedColor))
                        {
                            var target = GetPaletteColor(row, column);
                            if (toClassic )
                            {
                                target = GetClassicColor(row, column);
                            }

                            return System.Windows.Media.Color.FromArgb((byte)(selectedColor.A), target.R, target.G, target.B);
                        }
                    }
                }
            }
            // A null input, or a colour in no cell, gives null.
            return null;
        }

        private Color? ToSchemeColor(Color? color) { return ConvertColor(color); }

        private Color? ToClassicColor(Color? color) { return ConvertColor(color, true); }

        /// <summary>
        /// Forces alpha to 255 so that equality compares only RGB.
        /// </summary>
        private static Color WithoutAlpha(Color color)
        {
            return Color.FromRgb(color.R, color.G, color.B);
        }

        private static void ColorPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var picker = (ColorPicker)obj;
            if (!picker._suppressColorChanged)
            {
                // Skipped once after a hover preview; external changes to SelectedColor re-mark
                // and repaint normally.
                picker.MarkSelectedColor(picker.ToSchemeColor((Color?)args.NewValue));
                picker.UpdateAppearance(picker.ToSchemeColor((Color?)args.NewValue));
            }
            else
            {
                picker._suppressColorChanged = false;
            }
        }

        private void ColorItemOnMouseEnter(object sender, MouseEventArgs mouseEventArgs)
        {
            var btn = (ToggleButton)sender;
            if (btn == null) return;
            // Records the colour currently shown on PART_Color.
            if (_colorSelectedButton.Background != null)
                _lastColor = ((SolidColorBrush)_colorSelectedButton.Background).Color;
            var ret = ((SolidColorBrush)btn.Background).Color;
            // The hovered cell takes the current opacity instead of its palette alpha.
            ret.A = Convert.ToByte(ColorOpacity * 2.55);
            UpdateAppearance(ret);
            // The drop-down is open while hovering, so this sets the suppress flag and the checked
            // button stays where it was.
            SetSelectedColor(ret);
        }

        private void ColorItemOnMouseLeave(object sender, MouseEventArgs mouseEventArgs)
        {
            var btn = (ToggleButton)sender;
            if (btn == null) return;
            if (_skipMouseLeave )
            {
                _skipMouseLeave = false;
                return;
            }
            // Undoes the hover preview with the colour saved on opening or on the last click.
            UpdateAppearance(_savedColor);
            if (_savedColor != null)
                SetSelectedColor(_savedColor.Value);
            else
                SelectedColor = null;
        }

        private void ColorItemOnClick(object sender, RoutedEventArgs routedEventArgs)
        {
            var btn = (ToggleButton)sender;
            if (btn == null) return;
            _lastColor = ((SolidColorBrush)btn.Background).Color;
            _lastColor.A = Convert.ToByte(ColorOpacity * 2.55);
            UpdateAppearance(_lastColor);
            SetSelectedColor(_lastColor);
            // Saving the clicked colour makes the MouseLeave that follows keep it instead of
            // reverting.
            _savedColor = _lastColor;  
            foreach (ToggleButton tempBtn in _colorsGrid.Children)
            {
                if (tempBtn != btn && tempBtn.IsChecked == true)
                {
                    tempBtn.IsChecked = false;
                }
            }
            // Clears any flag left by SetSelectedColor, so the next outside change to
            // SelectedColor is applied.
            _suppressColorChanged = false;
            IsDropDownOpen = false;
            // The click has already toggled the button; forcing it on keeps it checked even when
            // an already checked button is clicked again.
            btn.IsChecked = true;
        }

        /// <summary>
        /// Every opacity change reapplies alpha to SelectedColor and the appearance.
        /// </summary>
        private static void ColorOpacityPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            ((ColorPicker)obj).ApplyOpacity();
        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // ThemeManager's event is static and keeps a reference to each subscriber, so it is
            // paired with removal in OnUnloaded.
            ThemeManager.ColorSchemeChanged += ThemeManagerOnColorSchemeChanged;
            DropDownOpened += OnDropDownOpened;
            PreviewMouseWheel += OnPreviewMouseWheel;
            PreviewMouseRightButtonDown += OnPreviewMouseDown;
        }

        private void OnUnloaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // Mirrors OnLoaded, so reloading the control does not attach the handlers twice.
            ThemeManager.ColorSchemeChanged -= ThemeManagerOnColorSchemeChanged;
            DropDownOpened -= OnDropDownOpened;
            PreviewMouseWheel -= OnPreviewMouseWheel;
            PreviewMouseRightButtonDown -= OnPreviewMouseDown;
        }
    }
}
