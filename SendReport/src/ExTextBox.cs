/*
 * TextBox with a NullText placeholder and a NullTextVisible flag that only this class sets. The
 * flag is recomputed on focus gain, focus loss and every text change. It is true only while the
 * text is empty or whitespace and the box lacks keyboard focus, and it starts as true before any
 * of those events.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SendReport
{
	public class ExTextBox : TextBox
	{
		#region Dependency

		public static readonly DependencyProperty NullTextProperty = DependencyProperty.Register("NullText",
			typeof(string), typeof(ExTextBox), new PropertyMetadata(null));

		public string NullText
		{
			get { return (string)GetValue(NullTextProperty); }
			set { SetValue(NullTextProperty, value); }
		}

		public static readonly DependencyProperty NullTextVisibleProperty = DependencyProperty.Register("NullTextVisible",	typeof(bool),
			typeof(ExTextBox), new PropertyMetadata(true));

		public bool NullTextVisible
		{
			get { return (bool)GetValue(NullTextVisibleProperty); }
			private set { SetValue(NullTextVisibleProperty, value); }
		}

		/// <summary>
		/// Registered on ExTextBox under the same name, so this property is separate from the
		/// inherited ToolTip and hides it.
		/// </summary>
		public static readonly DependencyProperty ToolTipProperty = DependencyProperty.Register("ToolTip",
			typeof(object), typeof(ExTextBox), new PropertyMetadata(null));

		public object ToolTip
		{
			get { return GetValue(ToolTipProperty); }
			set { SetValue(ToolTipProperty, value); }
		}

		#endregion

		static ExTextBox()
		{
			// Makes the control look up its default style under its own type instead of TextBox's.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ExTextBox),
				new FrameworkPropertyMetadata(typeof(ExTextBox)));
		}

		#region Events

		protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
		{
			base.OnLostKeyboardFocus(e);

			ChangeNullTextVisible();
		}

		protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
		{
			base.OnGotKeyboardFocus(e);

			ChangeNullTextVisible();
		}

		protected override void OnTextChanged(TextChangedEventArgs e)
		{
			base.OnTextChanged(e);

			ChangeNullTextVisible();
		}

		#endregion

		#region Methods

		private void ChangeNullTextVisible()
		{
			if (string.IsNullOrWhiteSpace(Text))
				NullTextVisible = !IsKeyboardFocused;
			else
				NullTextVisible = false;
		}

		#endregion
	}
}
