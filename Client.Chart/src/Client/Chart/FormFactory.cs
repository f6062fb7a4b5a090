/*
 * Keeps an editable line-style state that is built from one or more LineStyle objects and then
 * written back to them. EnablePath or the first BatchBuildDisk call loads a style, and later
 * BatchBuildDisk calls set to null any field that differs. In that state null means "mixed or
 * unset", and PrintActivity copies only the non-null fields back. Most setters raise
 * PropertyChanged and mark the state non-empty. EnableActivity mutes these events until
 * PublishImage re-enables them and raises one refresh event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.ComponentModel;
using Client.Contracts;
using Common.NormeRix;
using GarsaVik.Common.NormeRix.Model;
using GarsaVik.Model.Programming.Indicators;
using GarsaVik.Client.Chart.Annotations;
using ConditionalAttribute = System.Diagnostics.ConditionalAttribute;
using GarsaVik.Client.Contracts.Chart.Styles;
using Color = System.Windows.Media.Color;


namespace Client.Chart
{
    internal sealed class FormFactory : OutlineHelperClientScope, INotifyPropertyChanged
    {
        /// <summary>
        /// True until a style is loaded or a line property changes. IsEmpty reads this flag
        /// directly, and IsEnabled returns its negation.
        /// </summary>
        bool _isDefault = true;
        
        public FormFactory()
        {
        }

        /// <summary>
        /// Exposes LineThickness as an int. The getter returns null when no thickness is set, and
        /// the setter clamps the value into the enum's 1 to 6 range.
        /// </summary>
        public int? Width 
        { 
          get { return _LineThickness == null ? (int?) null : (int) _LineThickness;  } 

          set
          {
              // Assigning null clears the thickness, which PrintActivity then leaves untouched.
              if (!value.HasValue)
              {
                  LineThickness = null;
                  return;
              }
              // Out-of-range values are clamped, for example 9 becomes 6 and 0 becomes 1. A value
              // of 3 maps to the enum member with numeric value 3.
              if (value > 6 && value.HasValue) LineThickness=(LineThickness)6;
              else if (value <1 && value.HasValue) LineThickness=(LineThickness)1;
              else LineThickness=(LineThickness)Enum.ToObject(typeof(LineThickness),value); 
          } 

        }

        /// <summary>
        /// Null means either nothing has been loaded or the merged styles disagree on this value.
        /// </summary>
        LineDashStyle? _dashStyle1; //不要初始化
        public LineDashStyle? DashStyle1
        {
            get { return _dashStyle1; }
            set
            {
                // The guard stops an unchanged value from raising an event or clearing IsEmpty.
                if (_dashStyle1 != value)
                {
                    _dashStyle1 = value; IsEmpty = false; OnPropertyChanged(new PropertyChangedEventArgs("DashStyle1"));
                }
            }
        }

        LineDashStyle? _dashStyle2; //不要初始化
        public LineDashStyle? DashStyle2
        {
            get { return _dashStyle2; }
            set
            {
                if (_dashStyle2 != value)
                {
                    _dashStyle2 = value; IsEmpty = false; OnPropertyChanged(new PropertyChangedEventArgs("DashStyle2"));
                }
            }
        }

        LineThickness? _LineThickness; //不要初始化
        public LineThickness? LineThickness
        {
            get { return _LineThickness; }
            set
            {
                if (_LineThickness != value)
                {
                    _LineThickness = value; IsEmpty = false; OnPropertyChanged(new PropertyChangedEventArgs("LineThickness"));
                }
            }
        }

        InstrumentType _type;
        /// <summary>
        /// Unlike the line properties, this setter never changes IsEmpty.
        /// </summary>
        public InstrumentType Type
        {
            get { return _type; }
            set
            {
                if (_type == value) return;
                _type = value; OnPropertyChanged(new PropertyChangedEventArgs("Type"));
            }
        }

        /// <summary>
        /// The font properties are plain auto-properties: they raise no events and take no part in
        /// loading, merging or writing back styles.
        /// </summary>
        public string FontFamily { get; set; }

        public double FontSize { get; set; }

        public bool IsBold { get; set; }

        public bool IsItalic { get; set; }

        Color? _color1; //不要初始化
        public Color? Color1
        {
            get{ return _color1;}
            set
            {
                if (_color1 != value)
                {
                    _color1 = value; 
                    IsEmpty = false; 
                    OnPropertyChanged(new PropertyChangedEventArgs("Color1"));
                }
            }
        }

        Color? _color2; //不要初始化
        public Color? Color2
        {
            get { return _color2; }
            set
            {
                if (_color2 != value)
                {
                    _color2 = value;
                    IsEmpty = false;
                    OnPropertyChanged(new PropertyChangedEventArgs("Color2"));
                }
            }
        }

        public bool IsEnabled
        {
            get { return !_isDefault; }
        }

        bool IsEmpty
        {
            get { return _isDefault; }
            set
            {
                if (_isDefault != value)
                {
                    _isDefault = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsEmpty"));
                }
            }
        }

        /// <summary>
        /// While true, OnPropertyChanged drops every notification.
        /// </summary>
        bool _disableEvent;
        /// <summary>
        /// Mutes change events, for example during a batch of BatchBuildDisk calls. Call
        /// PublishImage afterwards.
        /// </summary>
        public void EnableActivity()
        {
            _disableEvent = true;
        }

        public void PublishImage()
        {
            // The empty property name follows the INotifyPropertyChanged convention for "all
            // properties changed", so bound views refresh once.
            _disableEvent = false;
            OnPropertyChanged(new PropertyChangedEventArgs(string.Empty));
        }

        /// <summary>
        /// Clears thickness, first colour and first dash style and marks the state empty. It writes
        /// the backing fields directly, so no events are raised.
        /// </summary>
        public void ToggleVector()
        {
            _LineThickness = null;
            _color1 = null;
            _dashStyle1 = null;
            _isDefault = true;
        }

        /// <summary>
        /// Width goes through its clamping setter, so it can raise an event. The colours and dash
        /// styles go straight into fields without events. The second style is optional.
        /// </summary>
        public void EnablePath(LineStyle style,LineStyle style1)
        {
            Width = style.Width;
            _color1 = style.Color;
            _dashStyle1 = style.DashStyle;
            if (style1 != null)
            {
                _color2 = style1.Color;
                _dashStyle2 = style1.DashStyle;
            }
            _isDefault = false;
        }

        /// <summary>
        /// Does nothing while empty. Otherwise only non-null values are applied, so a field left
        /// null by merging keeps each target style's own value.
        /// </summary>
        public void PrintActivity(LineStyle style, LineStyle style1=null)
        {
            if (!IsEmpty)
            {
                if (Width.HasValue) style.Width = (int) Width;
                if (Color1.HasValue) style.Color = (Color) Color1;
                if (DashStyle1.HasValue) style.DashStyle = (LineDashStyle) DashStyle1;
                if (style1 != null)
                {
                    if (Color2.HasValue) style1.Color = (Color) Color2;
                    if (DashStyle2.HasValue) style1.DashStyle = (LineDashStyle) DashStyle2;
                }
            }
        }

        /// <summary>
        /// Call once per selected style. The first call on an empty state just loads that style.
        /// Each later call keeps a field only if it equals the style's value. For example, widths 2
        /// and 2 stay 2, but widths 2 then 3 leave Width null.
        /// </summary>
        public void BatchBuildDisk(LineStyle style,LineStyle style1= null)
        {
            //多选，
            //单选，检查其他两个元素，来确定一个元素的状态
            if (IsEmpty)
            {
                EnablePath(style,style1);
                return;
            }

            // Clearing Width uses the setter and can raise an event, while the colour and dash
            // fields below are nulled silently.
            if (Width != style.Width || !Width.HasValue) Width = null;
            if (!Color1.HasValue || Color1 != style.Color) _color1 = null;
            if (DashStyle1 != style.DashStyle || !DashStyle1.HasValue) _dashStyle1 = null;

            if (style1 != null)
            {
                if (!Color2.HasValue || Color2 != style1.Color) _color2 = null;
                if (DashStyle2 != style1.DashStyle || !DashStyle2.HasValue) _dashStyle2 = null;
            }
        }
	
        #region property changed support


        /// <summary>
        /// Holds the combined subscriber delegate that the custom add and remove accessors update.
        /// </summary>
        private PropertyChangedEventHandler _propertyChangedHandler;
        // Explicit event definition so that we can control adding and removing
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Uses a lock-free retry loop. It combines the handler into a snapshot and publishes
            // it with CompareExchange, then retries if another thread replaced the delegate in
            // between, so no concurrent subscription is lost.
            add    // equivalent to AddHandler
            {
                PropertyChangedEventHandler handler2;
                PropertyChangedEventHandler handler1 = _propertyChangedHandler;
                do
                {
                    handler2 = handler1;
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler)Delegate.Combine(handler2, value);
                    handler1 = System.Threading.Interlocked.CompareExchange(ref _propertyChangedHandler, handler3, handler2);
                } while (handler1 != handler2);
            }
            // Mirrors the add loop, using Delegate.Remove so that concurrent unsubscriptions don't
            // overwrite each other.
            remove // equivalent to RemoveHandler
            {
                PropertyChangedEventHandler handler2;
                PropertyChangedEventHandler handler1 = _propertyChangedHandler;
                do
                {
                    handler2 = handler1;
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler)Delegate.Remove(handler2, value);
                    handler1 = System.Threading.Interlocked.CompareExchange(ref _propertyChangedHandler, handler3, handler2);
                } while (handler1 != handler2);
            }
        }

        void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // Copying the delegate to a local keeps a concurrent unsubscribe from nulling it
            // between the check and the call.
            PropertyChangedEventHandler handler = _propertyChangedHandler;
            if (handler != null)
            {
                if(!_disableEvent) handler(this, args);
            }
        }

        #endregion
    }
}
