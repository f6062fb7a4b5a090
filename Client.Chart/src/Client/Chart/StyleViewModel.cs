/*
 * Decides which style controls of a chart tool editor are shown, based on the type of the tool
 * being edited. MEF exports the view model and fills its imports. Setting ChartManager takes the
 * manager's ToolPropertiesSetter, recomputes visibility from its Type and subscribes to its
 * changes. Each later IsChangingState change recomputes the flags, and disposal unsubscribes.
 */
using System;
using System.Windows;
using System.ComponentModel;

using System.ComponentModel.Composition;

using GarsaVik.Client.ViewModel;
using GarsaVik.Common.NormeRix.Model;

using GarsaVik.Client.ViewModel.Chart;


namespace Client.Chart
{
    [Export(typeof(StyleViewModel))]
    public sealed class StyleViewModel : ViewModelBase
    {
        /// <summary>
        /// Shows the horizontal-line controls until the ChartManager import supplies the real tool
        /// type.
        /// </summary>
        public StyleViewModel()
        {
            SetPropertiesVisibility(InstrumentType.HLine);
        }

        #region VISIBILITY OF PROPERTIES

        //Visibiliy properties
        private bool _color2Visible;
        /// <summary>
        /// The visibility setters raise no change notification. Bindings see new values only after
        /// SetPropertiesVisibility has set every flag and raised one notification for each.
        /// </summary>
        public bool Color2Visible
        {
            get { return _color2Visible; }
            set { _color2Visible = value; }
        }

        private bool _lineStyle1Visible;
        public bool LineStyle1Visible
        {
            get { return _lineStyle1Visible; }
            set { _lineStyle1Visible = value; }
        }


        private bool _lineStyle2Visible;
        public bool LineStyle2Visible
        {
            get { return _lineStyle2Visible; }
            set { _lineStyle2Visible = value; }
        }


        private bool _lineThicknessVisible;
        public bool LineThicknessVisible
        {
            get { return _lineThicknessVisible; }
            set { _lineThicknessVisible = value; }
        }

        private bool _fontPropertiesVisible;
        public bool FontPropertiesVisible
        {
            get { return _fontPropertiesVisible; }
            set { _fontPropertiesVisible = value; }
        }

        private bool _priceTextSymbolVisible;
        public bool PriceTextSymbolVisible
        {
            get { return _priceTextSymbolVisible; }
            set { _priceTextSymbolVisible = value; }
        }


        private bool _trendLineArrowVisible;
        public bool TrendLineArrowVisible
        {
            get { return _trendLineArrowVisible; }
            set { _trendLineArrowVisible = value; }
        }

        private bool _additionalFiboLevelsVisible;
        public bool AdditionalFiboLevelsVisible
        {
            get { return _additionalFiboLevelsVisible; }
            set { _additionalFiboLevelsVisible = value; }
        }


        /// <summary>
        /// The object whose Type drives the flags. Only the ChartManager import replaces it, and it
        /// moves the subscription along with it.
        /// </summary>
        private Common.NormeRix.OutlineHelperClientScope toolPropertiesSetter;
        public Common.NormeRix.OutlineHelperClientScope ToolPropertiesSetter
        {
            get
            {
                return this.toolPropertiesSetter;
            }
            private set
            {
                this.toolPropertiesSetter = value;
            }
        }



        #endregion


        #region IMPORTS

        /// <summary>
        /// Set-only so MEF can inject it. The handler is detached from the previous setter first,
        /// so the old object no longer calls back into this view model. A null manager, or one
        /// without a ToolPropertiesSetter, throws here.
        /// </summary>
        [Import]
        private IChartManager ChartManager
        {
            set
            {
                if (ToolPropertiesSetter != null)
                    ToolPropertiesSetter.PropertyChanged -= ToolPropChanged;

                ToolPropertiesSetter = value.ToolPropertiesSetter;
                SetPropertiesVisibility(this.ToolPropertiesSetter.Type);
                ToolPropertiesSetter.PropertyChanged += ToolPropChanged;
            }
        }
        private IChartViewManager chartViewManager;
        [Import]
        public IChartViewManager ChartViewManager
        {
            get { return chartViewManager; }
            set { chartViewManager = value; }
        }

        #endregion

        /// <summary>
        /// Resets every flag to false, then turns on only the ones the type uses, so a type with no
        /// case leaves every control hidden. For example, Fibonacci shows Color2, both line styles,
        /// thickness and the extra Fibo levels, while Text shows only the font properties.
        /// </summary>
        private void SetPropertiesVisibility(InstrumentType type)
        {

            //hide all
            Color2Visible = false;
            LineStyle1Visible = false;
            LineStyle2Visible = false;
            LineThicknessVisible = false;
            FontPropertiesVisible = false;
            PriceTextSymbolVisible = false;
            TrendLineArrowVisible = false;
            AdditionalFiboLevelsVisible = false;

            // Ray and HLine get identical flags, and Shapes differs from Fibonacci only by the
            // additional Fibo levels.
            switch (type)
            {
                case InstrumentType.TrendLine:
                    LineStyle1Visible = true;
                    LineThicknessVisible = true;
                    TrendLineArrowVisible = true;
                    break;
                case InstrumentType.Ray:
                    LineStyle1Visible = true;
                    LineThicknessVisible = true;
                    break;
                case InstrumentType.HLine:
                    LineStyle1Visible = true;
                    LineThicknessVisible = true;
                    break;
                case InstrumentType.Symbols:
                    LineStyle1Visible = true;
                    LineThicknessVisible = true;
                    PriceTextSymbolVisible = true;
                    break;
                case InstrumentType.FibonacciLevels:
                    Color2Visible = true;
                    LineStyle1Visible = true;
                    LineThicknessVisible = true;
                    break;
                case InstrumentType.Shapes:
                    Color2Visible = true;
                    LineStyle1Visible = true;
                    LineStyle2Visible = true;
                    LineThicknessVisible = true;
                    break;
                case InstrumentType.Fibonacci:
                    Color2Visible = true;
                    LineStyle1Visible = true;
                    LineStyle2Visible = true;
                    LineThicknessVisible = true;
                    AdditionalFiboLevelsVisible = true;
                    break;
                case InstrumentType.Text:
                    FontPropertiesVisible = true;
                    break;

                case InstrumentType.Line:
                    LineThicknessVisible = true;
                    break;
                case InstrumentType.PriceSymbol:
                    LineThicknessVisible = true;
                    PriceTextSymbolVisible = true;
                    break;
            }

            //update all
            OnPropertyChanged("Color2Visible");
            OnPropertyChanged("LineStyle1Visible");
            OnPropertyChanged("LineStyle2Visible");
            OnPropertyChanged("LineThicknessVisible");
            OnPropertyChanged("FontPropertiesVisible");
            OnPropertyChanged("PriceTextSymbolVisible");
            OnPropertyChanged("TrendLineArrowVisible");
            OnPropertyChanged("AdditionalFiboLevelsVisible");
        }

        /// <summary>
        /// Only the IsChangingState notification triggers a recompute. The sender is ignored, and
        /// the type is read from the current ToolPropertiesSetter.
        /// </summary>
        void ToolPropChanged(object sender, PropertyChangedEventArgs e)
        {
            if ("IsChangingState" == e.PropertyName)
            {
                SetPropertiesVisibility(this.ToolPropertiesSetter.Type);
            }
        }

        /// <summary>
        /// Detaches from the setter before base disposal, so a setter that outlives this view model
        /// neither keeps it reachable nor calls back into it.
        /// </summary>
        protected override void OnDispose()
        {
            if (ToolPropertiesSetter != null)
                ToolPropertiesSetter.PropertyChanged -= ToolPropChanged;

            base.OnDispose();
        }
    }
}
