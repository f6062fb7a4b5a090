using System;
using System.Globalization;
using System.Reflection;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Metadata;

namespace GarsaVik.Model.Programming.Indicators {
	/// <summary>
	/// Оболочка для свойств серии.
	/// </summary>
	[IntellisenseAttribute(false)]
	public sealed class SeriesProperties : Marshallable, ICloneable, IStateful<SeriesState> {
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="propertyFieldInfo">Информация о полях, через которые обёртка обращается к свойствам индикатора.</param>
		public SeriesProperties(MemberInfo propertyFieldInfo) {
			// The member must carry a SeriesAttribute; without one attr is null and the reads
			// below throw NullReferenceException.
			SeriesAttribute attr = propertyFieldInfo.GetCustomAttribute<SeriesAttribute>();
			Key = propertyFieldInfo.Name;
			// With no name in the attribute, the member name doubles as the title.
			Name = attr.Name ?? propertyFieldInfo.Name;
			Width = attr.Width;
			Color = attr.Color;
			DashStyle = attr.DashStyle;
			Style = attr.Style;
			// Set through the property so that the cached Char string is built as well; Changed
			// has no subscribers yet inside the constructor.
			CharCode = attr.CharCode;
			PixelShift = attr.PixelShift;

			// The defaults snapshot is taken only after every value is assigned, so it holds the
			// attribute values. The copy constructor leaves its own DefaultSeriesProperties null,
			// which stops the snapshot chain at one level.
			DefaultSeriesProperties = new SeriesProperties(this);
		}

		/// <summary>
		/// Конструктор копирования.
		/// </summary>
		/// <param name="other">Образец.</param>
		public SeriesProperties(SeriesProperties other) {
			// Copies through the setters so Char is rebuilt. IsLocked, DefaultSeriesProperties and
			// Changed subscribers are not carried over.
			Key = other.Key;
			Name = other.Name;
			Width = other.Width;
			Color = other.Color;
			DashStyle = other.DashStyle;
			Style = other.Style;
			CharCode = other.CharCode;
			PixelShift = other.PixelShift;
		}

		/// <summary>
		/// The defaults here equal the restored state, not the attribute values.
		/// </summary>
		internal SeriesProperties(SeriesState state) {
			((IStateful<SeriesState>)this).SetState(state);
			DefaultSeriesProperties = new SeriesProperties(this);
		}

		/// <summary>
		/// Заголовок серии.
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// Внутренний идентификатор.
		/// </summary>
		public string Key { get; private set; }

		/// <summary>
		/// Цвет.
		/// </summary>
		public Color Color {
			get { return _color; }
			set {
				_color = value;
				OnChanged();
			}
		}

		/// <summary>
		/// Ширина.
		/// </summary>
		public int Width {
			get { return _width; }
			set {
				_width = value;
				OnChanged();
			}
		}

		/// <summary>
		/// <see cref="LineDashStyle">Вид</see> линии.
		/// </summary>
		public LineDashStyle DashStyle {
			get { return _dashStyle; }
			set {
				_dashStyle = value;
				OnChanged();
			}
		}

		/// <summary>
		/// <see cref="SeriesStyle">Стиль</see> отрисовки.
		/// </summary>
		public SeriesStyle Style {
			get { return _style; }
			set {
				_style = value;
				OnChanged();
			}
		}

		/// <summary>
		/// <see cref="CharCode">Код</see> символа для отрисовки серии в стиле <see cref="SeriesStyle.Char"/>.
		/// </summary>
		public CharCode CharCode {
			get { return _charCode; }
			set {
				_charCode = value;
				// Always a one-character string built from the current code.
				_char = new string(Convert.ToChar(_charCode), 1);
				OnChanged();
			}
		}

		/// <summary>
		/// Смещение при отрисовке по вертикали.
		/// </summary>
		public int PixelShift {
			get { return _pixelShift; }
			set {
				_pixelShift = value;
				OnChanged();
			}
		}

		/// <summary>
		/// Символ для отрисовки стиля <see cref="SeriesStyle.Char"/>
		/// </summary>
		public string Char {
			get { return _char; }
		}

		/// <summary>
		/// Заблокированы ли свойства серии для редактирования в GUI.
		/// </summary>
		public bool IsLocked { get; set; }

		/// <summary>
		/// Свойства по умолчанию.
		/// </summary>
		public SeriesProperties DefaultSeriesProperties { get; private set; }

		/// <summary>
		/// Срабатывает при изменении свойств серии.
		/// </summary>
		public event EventHandler Changed;

		private string _char;
		private LineDashStyle _dashStyle;
		private int _width;
		private Color _color;
		private SeriesStyle _style;
		private CharCode _charCode;
		private int _pixelShift;

		private void OnChanged() {
			// A local copy keeps an unsubscribe between the null check and the call from leaving a
			// null delegate.
			var handler = Changed;
			if (handler != null) {
				handler(this, EventArgs.Empty);
			}
		}

		#region Implementation of ICloneable

		/// <summary>
		/// Клонирование свойств.
		/// </summary>
		/// <returns>Клонированный объект.</returns>
		public object Clone() {

			// Cloning goes through the saved state, so the clone gets its own defaults equal to
			// the current values and starts unlocked with no subscribers.
			return new SeriesProperties(((IStateful<SeriesState>)this).GetState());
		}

		#endregion

		#region Implementation of IStateful<SeriesState>

		void IStateful<SeriesState>.SetState(SeriesState state) {
			if (state == null) throw new ArgumentNullException("state");

			// An empty Key in the state keeps the current one.
			if (!String.IsNullOrEmpty(state.Key))
				Key = state.Key;
			// A stored name is applied only when none is set yet, so a name that already exists
			// wins over the state.
			if (!String.IsNullOrEmpty(state.Name) && String.IsNullOrEmpty(Name))
				Name = state.Name;
			// This reverses the "x" formatting in GetState: "1a2b" parses to 0x1A2B = 6699. A null
			// string throws ArgumentNullException and a non-hex string throws FormatException.
			Color = (Color)UInt32.Parse(state.Color, NumberStyles.HexNumber);
			// Width, dash and style go straight to the fields. Color, CharCode and PixelShift each
			// raise Changed through their setters, and the final OnChanged fires once every value
			// is in place.
			_width = state.Width;
			_dashStyle = state.DashStyle;
			_style = state.Style;
			CharCode = state.CharCode;
			PixelShift = state.PixelShift;

			OnChanged();
		}

		SeriesState IStateful<SeriesState>.GetState() {
			// Color is written as lowercase hex with no prefix or padding: 255 becomes "ff".
			return new SeriesState {
				Key = Key,
				Name = Name,
				CharCode = CharCode,
				Color = ((UInt32)Color).ToString("x"),
				DashStyle = DashStyle,
				Style = Style,
				Width = Width,
				PixelShift = PixelShift
			};
		}

		#endregion
	}
}
