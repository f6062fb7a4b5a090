/*
 * Builds a print preview of the active chart and prints it. The constructor fills the printer,
 * scale and orientation lists, picks the default printer and sets landscape orientation, which
 * runs SetMargins, and only then sets _intialized; before that, every UpdateImage call returns at
 * once. The ruler setters turn ruler positions into margins on the shared PageSettings, and those
 * margins shrink the printable area used to size the chart screenshot. UpdateImage and
 * UpdateImageAsync compose that screenshot with a header into a bitmap that is kept for
 * PrintChartAsDocument and shown as a BitmapImage.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using GarsaVik.Client.LayoutControls.Tools;
using Common.UI;
using GarsaVik.Model.Client;
using GarsaVik.Model.Client.Log;
using Model.Client;
using NLog;
using Bitmap = System.Drawing.Bitmap;

#endregion

namespace GarsaVik.Client.ViewModel.Chart
{
    /// <summary>
    /// View model for the chart print preview: owns one PrinterSettings instance that the copy
    /// count and printer choice write into, and one PageSettings for the ruler margins and
    /// orientation, and rebuilds the preview bitmap that is later printed.
    /// </summary>
    public class ChartPreviewVm : ViewModelBase
    {
        #region Constants

        public const String WindowTitle = "PrintPreviewChart";
        /// <summary>
        /// Subtracted from the printable height after DPI scaling through
        /// CommonHelper.GetSizeRelativeToDpiX, both for the screenshot height and for
        /// PreviewImageHeight.
        /// </summary>
        public const Int32 ImageOffset = 25;
        /// <summary>
        /// Fallback paper width and height, used by OriginPrintableWidth and OriginPrintableHeight
        /// when the printer settings are not valid.
        /// </summary>
        private const Int32 DeafaultPrintableAreaWidth = 693;
        private const Int32 DeafaultPrintableAreaHeight = 1035;
        private const Int32 RulerMinimum = 0;
        /// <summary>
        /// Ruler lengths for landscape; SetMargins swaps them in portrait, giving a horizontal
        /// range of 21 and a vertical range of 29.7.
        /// </summary>
        private const Double HRulerMaximum = 29.7;
        private const Double VRulerMaximum = 21;
        private const Double HRulerInitialRightValue = 26.5;
        private const Double VRulerInitialBottomValue = 19;
        private const Double InitialTopAndLeftValue = 2;
        /// <summary>
        /// Widens each line slider past both ends of its ruler, so LineSliderMin is -0.08 and
        /// HLineSliderMax is 29.78 in landscape.
        /// </summary>
        private const Double SliderHalfWidth = 0.08;
        /// <summary>
        /// Smallest allowed gap, in ruler units, between the left and right margins and between the
        /// bottom and top margins; the ruler setters clamp to it.
        /// </summary>
        private const Int32 MinimalWidth = 9;
        private const Int32 MinimalHeight = 3;
        /// <summary>
        /// Added to the left, right and bottom page margins after conversion from ruler units; the
        /// top margin does not get it.
        /// </summary>
        private const Int32 SliderOffset = 5;

        #endregion

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        #region Fields

        private readonly PrinterHelper _printerHelper = new PrinterHelper();
        /// <summary>
        /// The one PrinterSettings instance used in this class: the printer choice and the copy
        /// count are written here, and it goes to the print call.
        /// </summary>
        private readonly PrinterSettings _printerSettings = new PrinterSettings();
        // DefaultPageSettings hands out a new PageSettings on each read, so the page settings are
        // held here once and given to the print.
        private readonly PageSettings _pageSettings;
        private readonly String _header;

        private ObservableCollection<String> _aviablePrinterDrivers;
        private String _selectedPrinterDrivers;
        private Boolean _isEnabledControls;
        private readonly IChartView _chartView;
        private ChartPrintScaleEnum _selectedSCale;
        private ICommand _showPrintSettingsCommand;
        private readonly ISystemLog _systemLog;
        /// <summary>
        /// Set as the last step of a successful constructor; property setters that run UpdateImage
        /// earlier in the constructor therefore do nothing.
        /// </summary>
        private readonly Boolean _intialized;
        private BitmapImage _previewImage;
        /// <summary>
        /// Copy of the last composed preview; PrintChartAsDocument prints this bitmap.
        /// </summary>
        private Bitmap _image;
        private Double _hRulerLeftMargin;
        /// <summary>
        /// Starting values that SetMargins replaces once the constructor sets the orientation.
        /// </summary>
        private Double _hRulerRightMargin = 23;
        private Double _vRulerBottomMargin;
        private Double _vRulerTopMargin = 17;
        private ICommand _updateImageCommand;
        /// <summary>
        /// Paper size read at construction, with width and height swapped for landscape; PageSize
        /// picks one by orientation, and the tick values and image composition use it.
        /// </summary>
        private readonly PaperSize _landscapeSize;
        private readonly PaperSize _portraitSize;
        private Double _hRulerMinValue;
        private Double _hRulerMaxValue;
        private Double _vRulerMinValue;
        private Double _vRulerMaxValue;
        private Int32 _minValue;
        private Boolean _isShowProgressRing;
        private Boolean _isControlsEnbaled;

        #endregion

        public ChartPreviewVm(IChartViewManager chartViewManager, IChartView chartView, 
			ISystemLog systemLog, IUserManager userProcessor, 
			String tradeSystemHeader)
        {
            // Zero margins at the start, so the ruler setters alone decide the page margins.
            _pageSettings = new PageSettings(_printerSettings);
            _pageSettings.Margins = new Margins(0, 0, 0, 0);
            _systemLog = systemLog;

            // Colons in the chart name become underscores, so "A:B" gives "A_B".
            var chartName = chartViewManager.ChartManager.ActiveChart.Name.Replace(':', '_');
            // With a null or empty tradeSystemHeader the chart name stands alone; otherwise it
            // becomes "header_chart".
            var fullChartName = String.IsNullOrEmpty(tradeSystemHeader)
                ? chartName
                : String.Format("{0}_{1}", tradeSystemHeader, chartName);

            // Header text passed to ChartPreviewImage.GenerateImage: a fixed title, the chart
            // name, today's date in short format and a time formatted as HH:mm.
            _header = String.Format("{0} {1} {2} {3}", 
                "garsaVik Marketplace", fullChartName, DateTime.Today.ToString("d"),
                userProcessor.SortSolution().ToString("HH:mm"));

            ViewManager = chartViewManager;

            // The active chart view is read before and assigned back after, so whichever view was
            // active on entry stays active.
            var backupView = chartViewManager.ActiveChartView;
            _chartView = chartView;

            chartViewManager.ActiveChartView = backupView;


            ChartPrintScaleArray = new ReadOnlyObservableCollection<ChartPrintScaleEnum>(
                new ObservableCollection<ChartPrintScaleEnum>(
                    Enum.GetValues(typeof(ChartPrintScaleEnum)).Cast<ChartPrintScaleEnum>()));

            ChartPrintOrientationArray = new ReadOnlyObservableCollection<ChartPrintOrientationEnum>(
                new ObservableCollection<ChartPrintOrientationEnum>(
                    Enum.GetValues(typeof(ChartPrintOrientationEnum)).Cast<ChartPrintOrientationEnum>()));

            // When no printer is found even after InstallPrinter, the constructor returns early:
            // commands, paper sizes and orientation stay unset, _intialized stays false, and
            // neither image method does anything.
            AviablePrinterDrivers = PrinterHelper.GetAviablePrinterDrivers();
            if (AviablePrinterDrivers.Count == 0)
            {
                InstallPrinter();
                if (AviablePrinterDrivers.Count == 0)
                {
                    return;
                }
            }

            // This setter also writes the printer name and calls UpdateImage, which returns here
            // because _intialized is still false.
            SelectedPrinterDrivers = PrinterHelper.GetDefaultPrinter();
            IsEnabledControls = new PrinterSettings().IsValid;

            SelectedSCale = ChartPrintScaleEnum.OneTwoOne;
            ShowPrintSettingsCommand = new DelegateCommand(ShowPrinterDriverSettings);
            UpdateImageCommand = new DelegateCommand(UpdateImage);
            _printerSettings.PrinterName = SelectedPrinterDrivers;
            // With a paper size of 827 by 1169, portrait keeps 827 by 1169 and landscape gets 1169
            // by 827.
            _portraitSize = new PaperSize(
                "landscape", 
                _pageSettings.PaperSize.Width, 
                _pageSettings.PaperSize.Height);

            _landscapeSize = new PaperSize(
                "portrait", 
                _pageSettings.PaperSize.Height, 
                _pageSettings.PaperSize.Width);

            // Must follow the paper sizes: SetMargins runs inside this setter, and its margin
            // setters read PageSize through the tick values.
            SelectedOrientattion = ChartPrintOrientationEnum.Landscape;
            HRulerMinValue = VRulerMinValue = RulerMinimum;
            _intialized = true;
            // The view starts with the progress ring shown and controls disabled; UpdateImageAsync
            // clears both when it finishes.
            IsShowProgressRing = true;
            IsEnabledControls = false;
            OnPropertyChanged("IsDisablePrintButon");
        }

        public IChartViewManager ViewManager { get; set; }

        public ICommand ShowPrintSettingsCommand
        {
            get { return _showPrintSettingsCommand; }
            set
            {
                _showPrintSettingsCommand = value;
                OnPropertyChanged("ShowPrintSettingsCommand");
            }
        }

        public ICommand UpdateImageCommand
        {
            get { return _updateImageCommand; }
            set
            {
                _updateImageCommand = value;
                OnPropertyChanged("UpdateImageCommand");
            }
        }

        public ObservableCollection<String> AviablePrinterDrivers
        {
            get { return _aviablePrinterDrivers; }
            private set
            {
                _aviablePrinterDrivers = value;
                OnPropertyChanged("AviablePrinterDrivers");
            }
        }

        public String SelectedPrinterDrivers
        {
            get { return _selectedPrinterDrivers; }
            // Writes the printer name into the shared PrinterSettings, so the next print goes to
            // that printer, then rebuilds the preview synchronously.
            set
            {
                _selectedPrinterDrivers = value;
                _printerSettings.PrinterName = value;
                UpdateImage();
                OnPropertyChanged("SelectedPrinterDrivers");
            }
        }

        public ReadOnlyObservableCollection<ChartPrintScaleEnum> ChartPrintScaleArray
        {
            get; private set; }

        public ReadOnlyObservableCollection<ChartPrintOrientationEnum> ChartPrintOrientationArray
        {
            get; private set; }

        public ChartPrintScaleEnum SelectedSCale
        {
            get { return _selectedSCale; }
            set
            {
                _selectedSCale = value;
                UpdateImage();
                OnPropertyChanged("SelectedSCale");
            }
        }

        /// <summary>
        /// Orientation comes only from the shared PageSettings, so changes made in the printer
        /// dialog also show up here.
        /// </summary>
        private Boolean IsLandscape
        {
            get { return _printerSettings != null && _pageSettings.Landscape; }
        }

        public ChartPrintOrientationEnum SelectedOrientattion
        {
            get
            {
                return IsLandscape
                           ? ChartPrintOrientationEnum.Landscape
                           : ChartPrintOrientationEnum.Portrait;
            }
            // Resets the rulers for the new orientation before rebuilding the image, and raises
            // the slider maximums because they depend on orientation.
            set
            {
                _pageSettings.Landscape = value == ChartPrintOrientationEnum.Landscape;
                SetMargins();

                UpdateImage();
                OnPropertyChanged("SelectedOrientattion");
                OnPropertyChanged("HLineSliderMax");
                OnPropertyChanged("VLineSliderMax");
            }
        }

        /// <summary>
        /// Ruler ranges are set first because the right and top margin setters read HRulerMaxValue
        /// and VRulerMaxValue. Left and bottom are set before right and top, and each setter clamps
        /// against the other side's current value. In landscape this gives a range of 29.7 by 21
        /// and margins of 2, 26.5, 2 and 19. In portrait it gives a range of 21 by 29.7 with right
        /// 19 and top 27.7.
        /// </summary>
        private void SetMargins()
        {
            HRulerMaxValue = IsLandscape ? HRulerMaximum : VRulerMaximum;
            VRulerMaxValue = IsLandscape ? VRulerMaximum : HRulerMaximum;

            HRulerLeftMargin = VRulerBottomMargin = InitialTopAndLeftValue;
            VRulerTopMargin = IsLandscape ? VRulerInitialBottomValue : 27.7;
            HRulerRightMargin = IsLandscape ? HRulerInitialRightValue : VRulerInitialBottomValue;
        }

        public BitmapImage PreviewImage
        {
            get { return _previewImage; }
            set
            {
                _previewImage = value;
                OnPropertyChanged("PreviewImage");
            }
        }

        public Int16 CopiesNumber
        {
            get { return _printerSettings.Copies; }
            // A value below 1 raises MinValueCopies to 1; otherwise it drops back to 0. The value
            // is stored either way, and 0 copies disables the print button through
            // IsEnabledPrintButon.
            set
            {
                IsEnabledControls = true;
                MinValueCopies = 0;
                if (value < 1)
                {
                    MinValueCopies = 1;
                }
                
                _printerSettings.Copies = value;
                OnPropertyChanged("CopiesNumber");
                OnPropertyChanged("IsDisablePrintButon");
            }
        }

        public System.Printing.PrintTicket DefaultPrintTicket { get; set; }

        public Boolean IsEnabledControls
        {
            get { return _isEnabledControls; }
            set
            {
                _isEnabledControls = value;
                OnPropertyChanged("IsEnabledControls");
            }
        }

        /// <summary>
        /// True only when controls are enabled and at least one copy is set.
        /// </summary>
        public Boolean IsEnabledPrintButon
        {
            get { return  _isEnabledControls && CopiesNumber > 0; }
        }

        /// <summary>
        /// The IsEnabledControls setter does not raise this property, so each place that changes
        /// the flag raises it by hand.
        /// </summary>
        public Boolean IsDisablePrintButon
        {
            get { return !_isEnabledControls; }
        }
        
        public Int32 MinValueCopies
        {
            get { return _minValue;}
            set
            {
                if (_minValue == value)
                {
                    return;
                }
                    
                _minValue = value;                
                OnPropertyChanged("MinValueCopies");
            }
        }

        /// <summary>
        /// Paper width from the shared page settings, or 693 when the printer settings are not
        /// valid.
        /// </summary>
        private Single OriginPrintableWidth
        {
            get 
            {
                return !_printerSettings.IsValid
                           ? DeafaultPrintableAreaWidth
                           : _pageSettings.PaperSize.Width;
            }
        }

        private Single OriginPrintableHeight
        {
            get 
            {
                return !_printerSettings.IsValid
                           ? DeafaultPrintableAreaHeight
                           : _pageSettings.PaperSize.Height;
            }
        }

        /// <summary>
        /// In landscape the paper height acts as the width; the left and right page margins are
        /// then subtracted. With the fallback sizes in landscape, this is 1035 minus both margins.
        /// </summary>
        private Single PrintableWidth
        {
            get
            {
                Single printableWidth = SelectedOrientattion == ChartPrintOrientationEnum.Portrait
                                    ? OriginPrintableWidth
                                    : OriginPrintableHeight;

                return printableWidth - PageMargins.Left - PageMargins.Right;
            }
        }

        private Single PrintableHeight
        {
            get
            {
                Single printableWidth = SelectedOrientattion == ChartPrintOrientationEnum.Portrait
                              ? OriginPrintableHeight
                              : OriginPrintableWidth;

                return printableWidth - PageMargins.Top - PageMargins.Bottom;
            }
        }

        private PaperSize PageSize
        {
            get { return IsLandscape ? _landscapeSize : _portraitSize; }
        }

        private Margins PageMargins
        {
            get { return _pageSettings.Margins; }
        }

        public Single PreviewImageWidth
        {
            get {return PrintableWidth;}
        }

        /// <summary>
        /// Same height that UpdateImage asks the chart view for.
        /// </summary>
        public Single PreviewImageHeight
        {
            get { return PrintableHeight - CommonHelper.GetSizeRelativeToDpiX(ImageOffset); }
        }

        public Double HRulerLeftMargin
        {
            get { return _hRulerLeftMargin;}
            set
            {
                // Keeps right - (left + 1) at 9 or more: with right at 26.5, asking for 20 gives
                // 5.5, so left becomes 17.5.
                if (HRulerRightMargin - (value + 1) < MinimalWidth)
                {
                    value = HRulerRightMargin - MinimalWidth;
                }
                
                _hRulerLeftMargin = value;
                // Margins is changed in place on the held PageSettings. With a page width of 1169,
                // the tick is floor(1169 / 29.7) = 39, so left 2 gives 2 * 39 + 5 = 83.
                PageMargins.Left = (Int32)(value * HorizontalTickValue) + SliderOffset;

                OnPropertyChanged("HRulerLeftMargin");
            }
        }

        public Double HRulerRightMargin
        {
            get { return _hRulerRightMargin;}
            set
            {
                // Raised to left + 9 when value - 1 - left is below 9.
                if (value - 1 - HRulerLeftMargin < MinimalWidth)
                {
                    value = HRulerLeftMargin + MinimalWidth;
                }
                
                _hRulerRightMargin = value;
                // Measured back from the end of the ruler: right 26.5 with tick 39 gives (29.7 -
                // 26.5) * 39 = 124.8, truncated to 124, plus 5 makes 129.
                PageMargins.Right = (Int32)((HRulerMaxValue - value) * HorizontalTickValue) + SliderOffset;

                OnPropertyChanged("HRulerRightMargin");
            }
        }

        public Double VRulerBottomMargin
        {
            get { return _vRulerBottomMargin;}
            set
            {
                // Keeps top - (bottom + 1) at 3 or more; otherwise bottom becomes top - 3.
                if (VRulerTopMargin - (value + 1) < MinimalHeight)
                {
                    value = VRulerTopMargin - MinimalHeight;
                }
                
                _vRulerBottomMargin = value;
                PageMargins.Bottom = (Int32)(value * VerticalTickValue) + SliderOffset;

                OnPropertyChanged("VRulerBottomMargin");
            }
        }

        public Double VRulerTopMargin
        {
            get { return _vRulerTopMargin;}
            set
            {
                // Raised to bottom + 3 when value - 1 - bottom is below 3.
                if (value - 1 - VRulerBottomMargin < MinimalHeight)
                {
                    value = VRulerBottomMargin + MinimalHeight;
                }
                
                _vRulerTopMargin = value;
                // Measured back from the end of the vertical ruler, with no slider offset: with a
                // page height of 827, the tick is floor(827 / 21) = 39, and top 19 gives (21 - 19)
                // * 39 = 78.
                PageMargins.Top =  (Int32)((VRulerMaxValue - value) * VerticalTickValue);

                OnPropertyChanged("VRulerTopMargin");
            }
        }


        public Double HRulerMinValue
        {
            get { return _hRulerMinValue; }
            set
            {
                _hRulerMinValue = value;
                OnPropertyChanged("HRulerMinValue");
            }
        }
        public Double HRulerMaxValue
        {
            get { return _hRulerMaxValue; }
            set
            {
                _hRulerMaxValue = value;
                OnPropertyChanged("HRulerMaxValue");
            }
        }

        public Double VRulerMinValue
        {
            get { return _vRulerMinValue; }
            set
            {
                _vRulerMinValue = value;
                OnPropertyChanged("VRulerMinValue");
            }
        }
        public Double VRulerMaxValue
        {
            get { return _vRulerMaxValue; }
            set
            {
                _vRulerMaxValue = value;
                OnPropertyChanged("VRulerMaxValue");
            }
        }

        public Double LineSliderMin
        {
            get {return -SliderHalfWidth;}
        }

        /// <summary>
        /// The horizontal ruler's full length for the current orientation plus the slider half
        /// width.
        /// </summary>
        public Double HLineSliderMax
        {
             get
             { 
                 return SelectedOrientattion == ChartPrintOrientationEnum.Landscape
                           ? HRulerMaximum + SliderHalfWidth
                           : VRulerMaximum + SliderHalfWidth;
             }
        }

        public Double VLineSliderMax
        {
            get
            {
                return SelectedOrientattion == ChartPrintOrientationEnum.Portrait
                           ? HRulerMaximum + SliderHalfWidth
                           : VRulerMaximum + SliderHalfWidth;
            }
        }

        /// <summary>
        /// Decides whether base disposal runs in PrintChartAsDocument or in OnDispose.
        /// </summary>
        public Boolean WasPrintButtonClicked { get; set; }

        public Boolean IsShowProgressRing
        {
            get { return _isShowProgressRing; }
            set
            {
                _isShowProgressRing = value;
                OnPropertyChanged("IsShowProgressRing");
            }
        }

        public Boolean IsControlsEnbaled
        {
            get { return _isControlsEnbaled; }
            set
            {
                _isControlsEnbaled = value;
                OnPropertyChanged("IsControlsEnbaled");
            }
        }
        #region Helper properties

        /// <summary>
        /// Page units per ruler unit, rounded down, so margins are set in whole-tick steps.
        /// </summary>
        private Double HorizontalTickValue
        {
            get { return Math.Floor(PageSize.Width / HRulerMaxValue); }
        }

        private Double VerticalTickValue
        {
            get { return Math.Floor(PageSize.Height / VRulerMaxValue); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Replaces the printer list only when the install yields drivers; otherwise the list stays
        /// empty, and the constructor checks for that.
        /// </summary>
        private void InstallPrinter()
        {
            PrinterHelper.InstallPrinter();

            var drivers = PrinterHelper.GetAviablePrinterDrivers();
            if (drivers.Count == 0)
            {
                return;
            }

            AviablePrinterDrivers = drivers;
        }

        /// <summary>
        /// The dialog edits both shared settings objects. When it reports a change, the orientation
        /// is assigned again so that SetMargins resets the rulers and the image is rebuilt, and
        /// CopiesNumber is raised because the dialog may change the copy count.
        /// </summary>
        private void ShowPrinterDriverSettings()
        {
            Boolean printerPropertiesChanged = PrinterProperties.GetPrinterProperties(
                _printerSettings, _pageSettings, WindowTitle);

            if (!printerPropertiesChanged)
            {
                return;
            }

            SelectedOrientattion = IsLandscape ? ChartPrintOrientationEnum.Landscape : ChartPrintOrientationEnum.Portrait;
            OnPropertyChanged("SelectedOrientattion");
            OnPropertyChanged("CopiesNumber");
        }
        #pragma warning disable 1591

        /// <summary>
        /// Synchronous rebuild. The screenshot is sized to the printable area less the scaled
        /// offset, at the chosen scale, and then composed with the header, page size and margins. A
        /// copy goes to _image because the using blocks dispose the composed bitmap.
        /// </summary>
        public void UpdateImage()
        {
            if (!_intialized)
            {
                return;
            }

            using (Bitmap screenShot = _chartView.GetChartControlImage(
                (Int32)PrintableWidth, 
                (Int32)(PrintableHeight - CommonHelper.GetSizeRelativeToDpiX(ImageOffset)),
                _selectedSCale))
            {
                using (var resultImage = ChartPreviewImage.GenerateImage(screenShot,
                    _header as String, PageSize, PageMargins))
                 {   

                        _image = new Bitmap(resultImage);
                        PreviewImage = resultImage.ConvertToBitmapImage(); 
                 }
            }
        }


        /// <summary>
        /// Shows the progress ring and disables controls, then waits for the chart view to prepare
        /// a clone at the printable size before capturing it, and afterwards restores the controls.
        /// Unlike UpdateImage, it passes no scale.
        /// </summary>
        public async void UpdateImageAsync() 
        {
            if (!_intialized)
            {
                return;
            }
            IsShowProgressRing = true;
            IsEnabledControls = false;
            OnPropertyChanged("IsDisablePrintButon");
            await _chartView.PrepareCloneView(
                (Int32)PrintableWidth,
                (Int32)(PrintableHeight - CommonHelper.GetSizeRelativeToDpiX(ImageOffset)));
            // As in UpdateImage, the screenshot and the generated image are disposed after copying.
            using (Bitmap screenShot = _chartView.GetControlImage())
            using (var resultImage = ChartPreviewImage.GenerateImage(screenShot,
                _header as String, PageSize, PageMargins))
            {
                _image = new Bitmap(resultImage);
                PreviewImage = resultImage.ConvertToBitmapImage();
            }
            IsShowProgressRing = false;
            IsEnabledControls = true;
            OnPropertyChanged("IsDisablePrintButon");
        }

        #pragma warning restore 1591

        /// <summary>
        /// Prints the kept bitmap with the shared printer and page settings at the current page
        /// size, then logs a chart report event with the active chart name.
        /// </summary>
        public void PrintChartAsDocument()
        {
            Logger.Trace("In PrintChartAsDocument");
            _printerHelper.PrintChartAsDocument(_printerSettings, _pageSettings, _image, PageSize.Width, PageSize.Height);
            _systemLog.WriteEvent(LogEvent.ReportsChart, ViewManager.ChartManager.ActiveChart.Name);
            // When printing came from the print button, base disposal runs here, because OnDispose
            // skips it in that case.
            if (WasPrintButtonClicked)
            {
                base.OnDispose();           
            }
        }

        /// <summary>
        /// Skips base disposal after a print button click and leaves it to PrintChartAsDocument.
        /// </summary>
        protected override void OnDispose()
        {
            if (WasPrintButtonClicked)
            {
                return;
            }
            base.OnDispose();
        }

        #endregion
    }
}
