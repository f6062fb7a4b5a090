/*
 * Holds the view settings of a chart, and each setter stores its value and then raises
 * OnPropertyChanged with the property's name. The copy constructor fills an instance from an
 * IChartViewProperties through those setters, so each copied value also raises a notification.
 * ShowIPammStoploss and ShowAskBidPrice are not copied and keep their field defaults.
 */
using Client.Contracts;
using GarsaVik.Client.Contracts.Chart;
using GarsaVik.Model.Client.Chart;

namespace Client.Chart
{
    public sealed class XmlFileEventArgs : MethodTable
    {
        /// <summary>
        /// Leaves every field at its initializer: caption "Chart", EndShift, ShowPositions and
        /// ShowPositionsHistory true, EndMarkerPos 0.9, grid style 0, everything else zero, false
        /// or null.
        /// </summary>
        public XmlFileEventArgs()
        {
        }

        /// <summary>
        /// Assignments go through the overridden setters, so every copied property raises its own
        /// notification.
        /// </summary>
        public XmlFileEventArgs(IChartViewProperties val)
        {
            Caption = val.Caption;
            ScaleX = val.ScaleX;
            ScaleY = val.ScaleY;
            ShiftX = val.ShiftX;
            ShiftY = val.ShiftY;
            ScaleInitialized = val.ScaleInitialized;
            Autoscale = val.Autoscale;
            Autoscroll = val.Autoscroll;
            EndShift = val.EndShift;
            ShowPositions = val.ShowPositions;
            ShowPositionsHistory = val.ShowPositionsHistory;

            ShowVolumes = val.ShowVolumes;
            ShowDays = val.ShowDays;
            EndMarkerPos = val.EndMarkerPos;
            GridStyle = val.GridStyle;
            RatesDrawStyle = val.RatesDrawStyle;
            // Arrays are reference types, so this instance shares the source's heights array
            // rather than a copy.
            SectionsRelativeHeights = val.SectionsRelativeHeights;

            ShowTradeSystemsPositions = val.ShowTradeSystemsPositions;
            ShowTradeSystemsManagement = val.ShowTradeSystemsManagement;
        }

        #region IChart

        /// <summary>
        /// Stays "Chart" until a caption is set or copied.
        /// </summary>
        private string _caption = "Chart";

        public override string Caption
        {
            get { return _caption; }
            set
            {
                _caption = value;
                OnPropertyChanged("Caption");
            }
        }

        /// <summary>
        /// The scale and shift values default to 0 until set or copied.
        /// </summary>
        private double _scaleX;

        public override double ScaleX
        {
            get { return _scaleX; }
            set
            {
                _scaleX = value;
                OnPropertyChanged("ScaleX");
            }
        }

        private double _scaleY;

        public override double ScaleY
        {
            get { return _scaleY; }
            set
            {
                _scaleY = value;
                OnPropertyChanged("ScaleY");
            }
        }

        private double _shiftX;

        public override double ShiftX
        {
            get { return _shiftX; }
            set
            {
                _shiftX = value;
                OnPropertyChanged("ShiftX");
            }
        }

        private double _shiftY;

        public override double ShiftY
        {
            get { return _shiftY; }
            set
            {
                _shiftY = value;
                OnPropertyChanged("ShiftY");
            }
        }

        /// <summary>
        /// False by default, so a new instance reports its scale as not yet initialized.
        /// </summary>
        private bool _scaleInitialized;

        public override bool ScaleInitialized
        {
            get { return _scaleInitialized; }
            set
            {
                _scaleInitialized = value;
                OnPropertyChanged("ScaleInitialized");
            }
        }

        private bool _autoscale;

        public override bool Autoscale
        {
            get { return _autoscale; }
            set
            {
                _autoscale = value;
                OnPropertyChanged("Autoscale");
            }
        }

        private bool _autoscroll;

        public override bool Autoscroll
        {
            get { return _autoscroll; }
            set
            {
                _autoscroll = value;
                OnPropertyChanged("Autoscroll");
            }
        }

        /// <summary>
        /// EndShift, ShowPositions and ShowPositionsHistory are the only flags that start true.
        /// </summary>
        private bool _endShift = true;

        public override bool EndShift
        {
            get { return _endShift; }
            set
            {
                _endShift = value;
                OnPropertyChanged("EndShift");
            }
        }

        private bool _showPositions = true;

        public override bool ShowPositions
        {
            get { return _showPositions; }
            set
            {
                _showPositions = value;
                OnPropertyChanged("ShowPositions");
            }
        }

        private bool _showPositionsHistory = true;

        public override bool ShowPositionsHistory
        {
            get { return _showPositionsHistory; }
            set
            {
                _showPositionsHistory = value;
                OnPropertyChanged("ShowPositionsHistory");
            }
        }

        /// <summary>
        /// Not copied by the copy constructor, so it starts false there too.
        /// </summary>
        private bool _showIPammStoploss;

        public override bool ShowIPammStoploss
        {
            get { return _showIPammStoploss; }
            set
            {
                _showIPammStoploss = value;
                OnPropertyChanged("ShowIPammStoploss");
            }
        }

        private bool _showTradeSystemsPositions;

        public override bool ShowTradeSystemsPositions
        {
            get { return _showTradeSystemsPositions; }
            set
            {
                _showTradeSystemsPositions = value;
                OnPropertyChanged("ShowTradeSystemsPositions");
            }
        }

        /// <summary>
        /// The field name differs from the property, but the notification uses the property name
        /// ShowTradeSystemsManagement.
        /// </summary>
        private bool _trailingSystemManagement;

        public override bool ShowTradeSystemsManagement
        {
            get { return _trailingSystemManagement; }
            set
            {
                _trailingSystemManagement = value;
                OnPropertyChanged("ShowTradeSystemsManagement");
            }
        }

        /// <summary>
        /// Not copied by the copy constructor, so it starts false there too.
        /// </summary>
        private bool _showAskBidPrice;

        public override bool ShowAskBidPrice
        {
            get { return _showAskBidPrice; }
            set
            {
                _showAskBidPrice = value;
                OnPropertyChanged("ShowAskBidPrice");
            }
        }

        /// <summary>
        /// Raises "ShowVolumes", the property name, not the field name.
        /// </summary>
        private bool volumes;

        public override bool ShowVolumes
        {
            get { return volumes; }
            set
            {
                volumes = value;
                OnPropertyChanged("ShowVolumes");
            }
        }

        private bool _showDays;

        public override bool ShowDays
        {
            get { return _showDays; }
            set
            {
                _showDays = value;
                OnPropertyChanged("ShowDays");
            }
        }

        /// <summary>
        /// Defaults to 0.9 until set or copied.
        /// </summary>
        private double _endMarkerPos = 0.9;

        public override double EndMarkerPos
        {
            get { return _endMarkerPos; }
            set
            {
                _endMarkerPos = value;
                OnPropertyChanged("EndMarkerPos");
            }
        }

        /// <summary>
        /// Grid style 0 by default.
        /// </summary>
        private int _gridType = 0x0;

        public override int GridStyle
        {
            get { return _gridType; }
            set
            {
                _gridType = value;
                OnPropertyChanged("GridStyle");
            }
        }

        /// <summary>
        /// Starts at the enum's default value until set or copied.
        /// </summary>
        private RatesDrawStyle _ratesDrawStyle;

        public override RatesDrawStyle RatesDrawStyle
        {
            get { return _ratesDrawStyle; }
            set
            {
                _ratesDrawStyle = value;
                OnPropertyChanged("RatesDrawStyle");
            }
        }

        /// <summary>
        /// Null by default; the setter stores the array reference, so changing its elements in
        /// place raises no notification.
        /// </summary>
        private double[] _sectionsRelativeHeights;

        public override double[] SectionsRelativeHeights
        {
            get { return _sectionsRelativeHeights; }
            set
            {
                _sectionsRelativeHeights = value;
                OnPropertyChanged("SectionsRelativeHeights");
            }
        }

        #endregion IChart
    }
}
