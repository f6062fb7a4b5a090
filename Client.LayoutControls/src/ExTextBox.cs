/*
 * Adds placeholder text to a TextBox. NullTextVisible is recomputed after every focus change and
 * text change, and it is true only while Text is null or empty and the box is not focused.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarsaVik.Client.LayoutControls
{
	public class ExTextBox : TextBox
	{
		public static readonly DependencyProperty NullTextProperty;
		public static readonly DependencyProperty NullTextVisibleProperty;
		public static readonly DependencyProperty ToolTipProperty;

		static ExTextBox()
		{
			NullTextProperty = DependencyProperty.Register(
				"NullText",
				typeof(string),
				typeof(ExTextBox),
				new FrameworkPropertyMetadata(null));
			// Defaults to true so the placeholder shows before any focus or text event runs.
			NullTextVisibleProperty = DependencyProperty.Register(
				"NullTextVisible",
				typeof(bool),
				typeof(ExTextBox),
				new FrameworkPropertyMetadata(true));
			// This property is registered on ExTextBox itself, so it is separate from the ToolTip
			// inherited from FrameworkElement.
			ToolTipProperty = DependencyProperty.Register(
				"ToolTip",
				typeof(object),
				typeof(ExTextBox),
				new FrameworkPropertyMetadata(null));
			// Makes WPF look up a default style keyed by ExTextBox instead of using the TextBox
			// style.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ExTextBox), new FrameworkPropertyMetadata(typeof(ExTextBox)));
		}

		public ExTextBox()
		{
		}

		public string NullText
		{
			get { return (string)GetValue(NullTextProperty); }
			set { SetValue(NullTextProperty, value); }
		}

		public bool NullTextVisible
		{
			get { return (bool)GetValue(NullTextVisibleProperty); }
			// The setter is private, so only CheckNullText changes this value.
			private set { SetValue(NullTextVisibleProperty, value); }
		}

		public object ToolTip
		{
			get { return GetValue(ToolTipProperty); }
			set { SetValue(ToolTipProperty, value); }
		}

		protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
		{
			base.OnLostKeyboardFocus(e);
			CheckNullText();
		}

		protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
		{
			base.OnGotKeyboardFocus(e);
			CheckNullText();
		}

		protected override void OnTextChanged(TextChangedEventArgs e)
		{
			base.OnTextChanged(e);
			CheckNullText();
		}

		private void CheckNullText()
		{
			if (String.IsNullOrEmpty(Text))
				NullTextVisible = !IsFocused;
			else
				NullTextVisible = false;
		}
	}
}
