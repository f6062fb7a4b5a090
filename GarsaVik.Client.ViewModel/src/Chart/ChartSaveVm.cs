/*
 * Lets the user export the active chart as a JPEG or PNG file or copy it to the clipboard, either
 * at a chosen whole-chart size or as a cropped area. UpdateBitmap restyles and resizes the chart
 * control, captures it, and passes the capture with a header text through
 * ChartPreviewImage.GenerateImage into _modifiedBitmapImage. PreviewCommandExecute and
 * SaveChartAsImage both start from that capture. In area mode the save crops the raw capture at
 * the PreviewPosition picked in the preview window. The size setters check each new value against
 * a minimum and the PreviewAreaMax values, and set both HasErrors and the error kind that
 * ErrorTooltip reads; the Check and Actualize methods test candidate values against the same
 * bounds without storing them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Common.UI;
using Client.Contracts;
using GarsaVik.Client.LayoutControls.Tools;
using GarsaVik.Client.LayoutControls.Tools.Theme;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using GarsaVik.Common.UI.Windows.Models;
using GarsaVik.Model.Client.Log;
using GarsaVik.Model.Client.Login.Enums;
using Model.Client;
using ClipboardHelper = GarsaVik.Client.LayoutControls.Tools.ClipboardHelper;
using Point = System.Windows.Point;
using Size = System.Windows.Size;

namespace GarsaVik.Client.ViewModel.Chart
{
    public sealed class ChartSaveVm : ViewModelBase
    {
        /// <summary>
        /// Order matters here. The gray flag and the max sizes are set before UpdateBitmap runs,
        /// and IsActiveChartSize is still false at that point, so the first capture is taken at the
        /// chart control's own size. The saved size arguments are then clamped against that
        /// capture.
        /// </summary>
        public ChartSaveVm(IChartPreviewViewFactory chartPreviewViewFactory, IChartViewManager chartViewManager, IChartView chartView,
            ISystemLog systemLog, bool isGrayColorSchemeSelected, int activeChartWidth, int activeChartHeight,
            Point previewPosition, int areaChartWidth, int areaChartHeight, bool isSaveToFile, bool isActiveChartSize, bool isAreaChartSize, string savePath, string tradeSystemHeader)
        {
            ChartPreviewViewFactory = chartPreviewViewFactory;
            IsGrayStyleSelected = isGrayColorSchemeSelected;
            IsWhiteStyleSelected = !isGrayColorSchemeSelected;
            _chartView = chartView;
            _systemLog = systemLog;
            ChartViewManager = chartViewManager;

            PreviewCommand = new DelegateCommand(PreviewCommandExecute, null);
            // Colons in the symbol name become underscores. For example, "EUR:USD" gives
            // "EUR_USD", and with a trade system header "TS" the title becomes "TS_EUR_USD".
            var symbolName = chartViewManager.ChartManager.ActiveChart.Name.Replace(':', '_');
            _defaultTitle = String.IsNullOrEmpty(tradeSystemHeader) ? symbolName : String.Format("{0}_{1}", tradeSystemHeader, symbolName);
            // _header is a fixed prefix, the title and today's date as two-digit day, month and
            // year, followed by a trailing space. UpdateBitmap passes it to
            // ChartPreviewImage.GenerateImage.
            _header = String.Format("{0} {1}_{2} ", "garsaVik Marketplace", _defaultTitle, DateTime.Today.ToString("ddMMyy"));
            PreviewPosition = previewPosition;
            // Setting the max values first lets their setters clamp the initial 100 by 100 preview
            // area when the control is smaller; for example, a control 80 wide sets
            // PreviewAreaWidth to 80.
            PreviewAreaMaxWidth = _chartView.ChartControl.Width;
            PreviewAreaMaxHeight = _chartView.ChartControl.Height;

            using (var bitmap = UpdateBitmap())
            {
                // Out-of-range saved sizes fall back to defaults: area sizes below 1 or larger
                // than the capture become 100, and active chart sizes become the full capture
                // size. For example, areaChartWidth 0 gives 100, and activeChartWidth 5000 on an
                // 800-wide capture gives 800.
                _defualtPreviewAreaWidth = areaChartWidth < 1 || areaChartWidth > bitmap.Width ? 100 : areaChartWidth;
                _defualtPreviewAreaHeight = areaChartHeight < 1 || areaChartHeight > bitmap.Height ? 100 : areaChartHeight;
                _defualtActiveChartWidth = activeChartWidth < 1 || activeChartWidth > bitmap.Width ? bitmap.Width : activeChartWidth;
                _defualtActiveChartHeight = activeChartHeight < 1 || activeChartHeight > bitmap.Height ? bitmap.Height : activeChartHeight;

                // Each assignment runs its setter's validation, so after these four lines
                // HasErrors reflects the last of them whose value actually changed.
                PreviewAreaWidth = _defualtPreviewAreaWidth;
                PreviewAreaHeight = _defualtPreviewAreaHeight;
                ActiveChartWidth = _defualtActiveChartWidth;
                ActiveChartHeight = _defualtActiveChartHeight;
            }

            IsSaveToFile = isSaveToFile;
            IsSaveToClipboard = !isSaveToFile;
            IsActiveChartSize = isActiveChartSize;
            IsAreaChartSize = isAreaChartSize;
            SavePath = savePath;
            _chartView.ViewModel.IsSavePictureDialog = true;
        }

        /// <summary>
        /// Gray and white are separate flags, and only the constructor sets them as opposites.
        /// UpdateBitmap reads only IsGrayStyleSelected.
        /// </summary>
        public bool IsGrayStyleSelected
        {
            get { return _isGrayStyleSelected; }
            set
            {
                if (value == _isGrayStyleSelected) return;
                _isGrayStyleSelected = value;
                OnPropertyChanged("IsGrayStyleSelected");
            }
        }

        public bool IsWhiteStyleSelected
        {
            get { return _isWhiteStyleSelected; }
            set
            {
                if (value == _isWhiteStyleSelected) return;
                _isWhiteStyleSelected = value;
                OnPropertyChanged("IsWhiteStyleSelected");
            }
        }

        /// <summary>
        /// File and clipboard are separate flags set as opposites by the constructor;
        /// SaveChartAsImage reads only IsSaveToFile.
        /// </summary>
        public bool IsSaveToFile
        {
            get { return _isSaveToFile; }
            set
            {
                if (_isSaveToFile == value) return;
                _isSaveToFile = value;

                OnPropertyChanged("IsSaveToFile");
            }
        }

        public bool IsSaveToClipboard
        {
            get { return _isSaveToClipboard; }
            set
            {
                if (_isSaveToClipboard == value) return;
                _isSaveToClipboard = value;

                OnPropertyChanged("IsSaveToClipboard");
            }
        }

        /// <summary>
        /// Turning this on copies the chart control's current size into the active chart size,
        /// which revalidates both values; that size may be the one UpdateBitmap last applied.
        /// Turning it off leaves the sizes as they are.
        /// </summary>
        public bool IsActiveChartSizeAsIs
        {
            get { return _isActiveChartSizeAsIs; }
            set
            {
                if (_isActiveChartSizeAsIs == value) return;
                _isActiveChartSizeAsIs = value;
                OnPropertyChanged("IsActiveChartSizeAsIs");
                if (_isActiveChartSizeAsIs)
                {
                    ActiveChartWidth = _chartView.ChartControl.Width;
                    ActiveChartHeight = _chartView.ChartControl.Height;
                }
            }
        }

        /// <summary>
        /// Raises HasErrors so bindings re-read it but does not recompute it, as IsAreaChartSize
        /// also does. UpdateBitmap uses this flag to choose the capture size.
        /// </summary>
        public bool IsActiveChartSize
        {
            get { return _isActiveChartSize; }
            set
            {
                if (_isActiveChartSize == value) return;
                _isActiveChartSize = value;
                OnPropertyChanged("IsActiveChartSize");
                OnPropertyChanged("HasErrors");
            }
        }

        /// <summary>
        /// In area mode SaveChartAsImage crops the capture, and PreviewCommandExecute lets the
        /// preview window return a new crop position.
        /// </summary>
        public bool IsAreaChartSize
        {
            get { return _isAreaChartSize; }
            set
            {
                if (_isAreaChartSize == value) return;
                _isAreaChartSize = value;
                OnPropertyChanged("IsAreaChartSize");
                OnPropertyChanged("HasErrors");
            }
        }

        /// <summary>
        /// Top-left corner of the crop in capture pixels. It is set only by the constructor and by
        /// a confirmed preview in area mode.
        /// </summary>
        public Point PreviewPosition { get; private set; }

        public int PreviewAreaWidth
        {
            get { return _previewAreaWidth; }
            set
            {
                if (value == _previewAreaWidth) return;
                _previewAreaWidth = value;
                OnPropertyChanged("PreviewAreaWidth");
                // A value is valid between the minimum setting and PreviewAreaMaxWidth, inclusive.
                // The result overwrites HasErrors, so a valid width clears an error left by an
                // invalid height.
                HasErrors = !ValidateValue(_previewAreaWidth, PreviewAreaMaxWidth, GarsaVikParameters.MarketAnalysis.Charts.SaveChartMinimumWidth, true);
            }
        }

        public int PreviewAreaHeight
        {
            get { return _previewAreaHeight; }
            set
            {
                if (value == _previewAreaHeight) return;
                _previewAreaHeight = value;
                OnPropertyChanged("PreviewAreaHeight");
                HasErrors = !ValidateValue(_previewAreaHeight, PreviewAreaMaxHeight, GarsaVikParameters.MarketAnalysis.Charts.SaveChartMinimumHeight, false);
            }
        }

        public int ActiveChartWidth
        {
            get { return _activeChartWidth; }
            set
            {
                if (_activeChartWidth == value) return;
                _activeChartWidth = value;
                OnPropertyChanged("ActiveChartWidth");
                // The active chart width is checked against the same PreviewAreaMaxWidth as the
                // preview area.
                HasErrors = !ValidateValue(_activeChartWidth, PreviewAreaMaxWidth, GarsaVikParameters.MarketAnalysis.Charts.SaveChartMinimumWidth, true);
            }
        }

        public int ActiveChartHeight
        {
            get { return _activeChartHeight; }
            set
            {
                if (_activeChartHeight == value) return;
                _activeChartHeight = value;
                OnPropertyChanged("ActiveChartHeight");
                HasErrors = !ValidateValue(_activeChartHeight, PreviewAreaMaxHeight, GarsaVikParameters.MarketAnalysis.Charts.SaveChartMinimumHeight, false);
            }
        }

        /// <summary>
        /// Lowering the max pulls PreviewAreaWidth down to it, which revalidates that width;
        /// ActiveChartWidth is not adjusted.
        /// </summary>
        public int PreviewAreaMaxWidth
        {
            get { return _previewAreaMaxWidth; }
            set
            {
                if (value == _previewAreaMaxWidth) return;
                _previewAreaMaxWidth = value;
                if (PreviewAreaWidth > _previewAreaMaxWidth)
                {
                    PreviewAreaWidth = _previewAreaMaxWidth;
                }
                OnPropertyChanged("PreviewAreaMaxWidth");
            }
        }

        public int PreviewAreaMaxHeight
        {
            get { return _previewAreaMaxHeight; }
            set
            {
                if (value == _previewAreaMaxHeight) return;
                _previewAreaMaxHeight = value;
                if (PreviewAreaHeight > _previewAreaMaxHeight)
                {
                    PreviewAreaHeight = _previewAreaMaxHeight;
                }
                OnPropertyChanged("PreviewAreaMaxHeight");
            }
        }

        private Size PreviewSize
        {
            get { return new Size(PreviewAreaWidth, PreviewAreaHeight); }
        }

        /// <summary>
        /// The setter raises the change on every assignment, even when the value is unchanged.
        /// </summary>
        public bool HasErrors
        {
            get { return _hasErrors; }
            set
            {
                _hasErrors = value;
                OnPropertyChanged("HasErrors");
            }
        }

        public string SavePath { get; private set; }
        public IChartViewManager ChartViewManager { get; set; }

        public ICommand PreviewCommand
        {
            get { return _previewCommand; }
            set
            {
                _previewCommand = value;
                OnPropertyChanged("PreviewCommand");
            }
        }

        /// <summary>
        /// The text follows the error kind from the last validation or check call, whichever
        /// property that call was for, and is null when there is no error. The localized message is
        /// formatted with the minimum and the current maximum.
        /// </summary>
        public string ErrorTooltip
        {
            get
            {
                switch (_isCurrentPropertieHasError)
                {
                    case ErrorKind.WidthError:
                        return String.Format(Resources.ChartSaveView_ErrorTooltipWidth, 
                                                        GarsaVikParameters.MarketAnalysis.Charts.SaveChartMinimumWidth, 
                                                            PreviewAreaMaxWidth);
                    case ErrorKind.HeightError:
                        return String.Format(Resources.ChartSaveView_ErrorTooltipHeigt, 
                                                        GarsaVikParameters.MarketAnalysis.Charts.SaveChartMinimumHeight, 
                                                            PreviewAreaMaxHeight);
                    default:
                        return null;
                }
            }
        }

        private IChartPreviewViewFactory ChartPreviewViewFactory { get; set; }

        /// <summary>
        /// Recaptures first, so _modifiedBitmapImage is rebuilt from the current settings and any
        /// earlier preview image is replaced.
        /// </summary>
        public void SaveChartAsImage()
        {
            using (var bitmap = UpdateBitmap())
            {
                if (IsAreaChartSize)
                {
                    // Crops from the raw capture rather than the header image, into a bitmap
                    // exactly the area size. A copy of PreviewPosition is passed by ref to
                    // FreeComponent together with the area size and the capture bounds, so the
                    // property itself stays unchanged.
                    using (var image = new Bitmap(PreviewAreaWidth, PreviewAreaHeight))
                    using (var graphics = Graphics.FromImage(image))
                    {
                        var position = PreviewPosition;
                        ActionAttributeClientScope.FreeComponent(ref position, new Size(PreviewAreaWidth, PreviewAreaHeight), new Rect(0, 0, bitmap.Width, bitmap.Height));
                        graphics.DrawImage(bitmap, 0, 0, new Rectangle((int)position.X, (int)position.Y, PreviewAreaWidth, PreviewAreaHeight), GraphicsUnit.Pixel);

                        _modifiedBitmapImage = GuiHelper.ConvertToBitmapImage(image);
                    }
                }

                // Clipboard mode ends here, with no dialog, folder check or log entry.
                if (!IsSaveToFile)
                {
                    ClipboardHelper.CopyToClipboard(_modifiedBitmapImage, 10, 50);
                    return;
                }

                const FileType standFileFormat = FileType.Jpeg;

                var chartName = _defaultTitle.Replace(@":", @"_");
                var emptyString = "_";

                    // The dialog proposes the title plus today's date as the file name, offers
                    // JPEG and PNG with JPEG preselected, and receives GetNewImageInfo as a
                    // callback.
                    var dialog = SolutionOptionsClientScope.ShowPane(chartName + emptyString + DateTime.Today.ToString(@"ddMMyy"), new List<FileType> { FileType.Jpeg, FileType.Png }, standFileFormat, GetNewImageInfo);
                    dialog.SelectContext = SavePath;
                    if (dialog.OpenQueue() == true)
                    {
                        // SavePath takes the chosen folder before the checks run, so the folder is
                        // kept even if the checks fail.
                        SavePath = dialog.SelectContext;
                        try
                        {
                            // The folder is created if missing. A file created with DeleteOnClose
                            // and closed at once then tests write access. Access denial shows the
                            // rights warning, any other exception shows the directory error, and
                            // both end the save.
                            if (!Directory.Exists(SavePath))
                            {
                                Directory.CreateDirectory(SavePath);
                            }
                            using (File.Create(Path.Combine(SavePath, "Access.txt"), 0x0001, FileOptions.DeleteOnClose)) { }
                        }
                        catch (UnauthorizedAccessException)
                        {
                            var message = SolutionOptionsClientScope.ClearSymbol(Resources.WarningViewModel_RightsNeed, MessageType.Warning, false);
                            message.OpenQueue();
                            return;
                        }
                        catch (Exception)
                        {
                            var message = SolutionOptionsClientScope.ClearSymbol(CommonMessage.DirectoryCreateError);
                            message.OpenQueue();
                            return;
                        }

                        // The full name is the dialog's folder and name plus the extension for the
                        // chosen type. Any other type gets no extension, and the encoder switch
                        // below then returns without writing.
                        var chartSaveFilename = dialog.SelectContext + "\\" + dialog.ExitAssembly;
                        switch (dialog.HideAssembly)
                        {
                            case FileType.Jpeg:
                                chartSaveFilename += ".jpg";
                                break;
                            case FileType.Png:
                                chartSaveFilename += ".png";
                                break;
                        }

                        BitmapEncoder encoder;
                        switch (dialog.HideAssembly)
                        {
                            case FileType.Jpeg:
                                encoder = new JpegBitmapEncoder();
                                break;
                            case FileType.Png:
                                encoder = new PngBitmapEncoder();
                                break;
                            default:
                                return;
                        }
                        // Only a completed write reaches the log call, which records the full file
                        // name.
                        _modifiedBitmapImage.SaveUsingEncoder(chartSaveFilename, encoder);
                         _systemLog.WriteEvent(LogEvent.UserAction, new object[] { chartSaveFilename });
                    }
            }
        }


        /// <summary>
        /// Checks a candidate value against both bounds without assigning it, so neither the
        /// property nor HasErrors changes. An unknown property name keeps the previous error kind
        /// but still refreshes the tooltip.
        /// </summary>
        public void ActualizeErrorTooltip(string propertyName, int value)
        {
            switch (propertyName)
            {
                case "ActiveChartWidth":
                case "PreviewAreaWidth":
                    _isCurrentPropertieHasError = ValidateValue(value, PreviewAreaMaxWidth, GarsaVikParameters.MarketAnalysis.Charts.SaveChartMinimumWidth, true) 
                                                    ? ErrorKind.NoError 
                                                    : ErrorKind.WidthError;
                    break;
                case "ActiveChartHeight":
                case "PreviewAreaHeight":
                    _isCurrentPropertieHasError = ValidateValue(value, PreviewAreaMaxHeight, GarsaVikParameters.MarketAnalysis.Charts.SaveChartMinimumHeight, false)
                                                    ? ErrorKind.NoError
                                                    : ErrorKind.HeightError;
                    break;
            }
            OnPropertyChanged("ErrorTooltip");
        }

        /// <summary>
        /// Tests only the lower bound and returns true when the value is too small, the opposite
        /// sense of ValidateValue. For example, with a width minimum of 200, a value of 150 sets
        /// WidthError and returns true. For an unknown name the result reflects the previous error
        /// kind.
        /// </summary>
        public bool CheckMinSizeLimit(string propertyName, int value)
        {
            switch (propertyName)
            {
                case "ActiveChartWidth":
                case "PreviewAreaWidth":
                    _isCurrentPropertieHasError = value >= GarsaVikParameters.MarketAnalysis.Charts.SaveChartMinimumWidth
                                                    ? ErrorKind.NoError 
                                                    : ErrorKind.WidthError;
                    break;
                case "ActiveChartHeight":
                case "PreviewAreaHeight":
                    _isCurrentPropertieHasError = value >= GarsaVikParameters.MarketAnalysis.Charts.SaveChartMinimumHeight
                                                    ? ErrorKind.NoError 
                                                    : ErrorKind.HeightError;
                    break;
            }
            OnPropertyChanged("ErrorTooltip");
            return _isCurrentPropertieHasError != ErrorKind.NoError;
        }

        /// <summary>
        /// Upper-bound counterpart of the minimum check. For example, 900 against a max width of
        /// 800 sets WidthError and returns true.
        /// </summary>
        public bool CheckMaxSizeLimit(string propertyName, int value)
        {
            switch (propertyName)
            {
                case "ActiveChartWidth":
                case "PreviewAreaWidth":
                    _isCurrentPropertieHasError = value <= PreviewAreaMaxWidth 
                                                    ? ErrorKind.NoError 
                                                    : ErrorKind.WidthError;
                    break;
                case "ActiveChartHeight":
                case "PreviewAreaHeight":
                    _isCurrentPropertieHasError = value <= PreviewAreaMaxHeight 
                                                    ? ErrorKind.NoError 
                                                    : ErrorKind.HeightError;
                    break;
            }
            OnPropertyChanged("ErrorTooltip");
            return _isCurrentPropertieHasError != ErrorKind.NoError;
        }

        /// <summary>
        /// Restores the value clamped in the constructor through the setter, so validation runs
        /// again; unknown names are ignored.
        /// </summary>
        public void SetDafaultValue(string fieldName)
        {
            switch (fieldName)
            {
                case "ActiveChartWidth":
                    ActiveChartWidth = _defualtActiveChartWidth;
                    break;
                case "PreviewAreaWidth":
                    PreviewAreaWidth = _defualtPreviewAreaWidth;
                    break;
                case "ActiveChartHeight":
                    ActiveChartHeight = _defualtActiveChartHeight;
                    break;
                case "PreviewAreaHeight":
                    PreviewAreaHeight = _defualtPreviewAreaHeight;
                    break;
            }
        }

        /// <summary>
        /// Measures the file size by encoding the image into memory in the requested format. Any
        /// type other than JPEG or PNG gives 0.
        /// </summary>
        private long GetImageSize(Bitmap image, FileType fileType)
        {
            long length = 0;
            switch (fileType)
            {
                case FileType.Jpeg:
                    using (var stream = new MemoryStream(0x01F4))
                    {
                        image.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
                        length = stream.Length;
                    }
                    break;
                case FileType.Png:
                    using (var stream = new MemoryStream(0x01F4))
                    {
                        image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                        length = stream.Length;
                    }
                    break;
            }
            return length;
        }

        /// <summary>
        /// The chart control is sized to ActiveChartWidth by ActiveChartHeight when
        /// IsActiveChartSize is on, otherwise to the PreviewAreaMax size. It keeps that width and
        /// height after the call.
        /// </summary>
        private Bitmap UpdateBitmap()
        {
            var chartView = _chartView;
            var chart = (IChartControl)chartView.ChartControl;
            // Style is saved before SetColorScheme and restored after the capture, so the chart
            // gets its previous Style back.
            var oldStyle = chart.Style;
            chart.SetColorScheme(IsGrayStyleSelected ? ThemeManager.ColorSchemeName.Gray : ThemeManager.ColorSchemeName.White, 0);
            if (IsActiveChartSize)
            {
                chartView.ChartControl.Width = ActiveChartWidth;
                chartView.ChartControl.Height = ActiveChartHeight;
                chartView.Autoscale();
            }
            else
            {
                chartView.ChartControl.Width = PreviewAreaMaxWidth;
                chartView.ChartControl.Height = PreviewAreaMaxHeight;
                chartView.Autoscale();
            }
            // The raw capture is returned to the caller, who must dispose it. _modifiedBitmapImage
            // gets the GenerateImage version built with _header.
            var bitmap = GuiHelper.GetBitmap(chartView.ChartControl);
            chart.Style = oldStyle;
            using (var image = ChartPreviewImage.GenerateImage(bitmap, _header, IsGrayStyleSelected))
            {
                _modifiedBitmapImage = GuiHelper.ConvertToBitmapImage(image);
            }
            return bitmap;
        }

        /// <summary>
        /// Bounds are inclusive: with a max of 800, 800 passes and 801 fails, setting WidthError
        /// when isWidthValidating is true and HeightError otherwise. The error kind is reset first,
        /// so a pass clears an earlier error.
        /// </summary>
        private bool ValidateValue(int newValue, int maxValue, int minValue, bool isWidthValidating)
        {
            _isCurrentPropertieHasError = ErrorKind.NoError;
            var returnValue = newValue <= maxValue && newValue >= minValue;
            if (!returnValue) _isCurrentPropertieHasError = isWidthValidating ? ErrorKind.WidthError : ErrorKind.HeightError;
            OnPropertyChanged("ErrorTooltip");
            return returnValue;
        }

        /// <summary>
        /// Callback for the save dialog. It estimates the file size by encoding a fresh capture of
        /// the chart control, without header or crop, in the selected format, and reports the
        /// current UTC time as the creation time.
        /// </summary>
        private void GetNewImageInfo(FileType selectedType, out long imageSize, out DateTime creationTime)
        {
            imageSize = 0;
            using (var bitmap = GuiHelper.GetBitmap(_chartView.ChartControl))
            {
                imageSize = GetImageSize(bitmap, selectedType);
            }
            creationTime = DateTime.UtcNow;
        }

        private void PreviewCommandExecute()
        {
            //Refresh _modifiedBitmapImage
            UpdateBitmap().Dispose();
            
            // The preview window is shown modally, and its view model is disposed when the window
            // closes. Only an accepted dialog in area mode stores the selected position, which
            // SaveChartAsImage then uses for cropping.
            using (var chartSavePreviewVm = new ChartSavePreviewVm()
            {
                Source = _modifiedBitmapImage,
                IsGrayStyleSelected = IsGrayStyleSelected
            })
            {
                var chartSavePreviewView = ChartPreviewViewFactory.CreateWindow(chartSavePreviewVm, IsAreaChartSize, PreviewSize, PreviewPosition);
                var result = ((Window)chartSavePreviewView).ShowDialog();
                if (result == true && IsAreaChartSize)
                {
                    PreviewPosition = chartSavePreviewVm.SelectionPosition;
                }
            }
        }

        /// <summary>
        /// _header is fixed at construction, and _defaultTitle also names the file proposed in the
        /// save dialog.
        /// </summary>
        private readonly string _header;
        private string _defaultTitle;
        private ICommand _previewCommand;
        private readonly IChartView _chartView;
        private readonly ISystemLog _systemLog;
        /// <summary>
        /// UpdateBitmap writes the full header image here, the area save replaces it with the crop,
        /// and both preview and save read it.
        /// </summary>
        private BitmapImage _modifiedBitmapImage;
        private int _previewAreaMaxWidth;
        private int _previewAreaMaxHeight;
        private bool _isGrayStyleSelected;
        private bool _isActiveChartSize;
        private int _activeChartWidth;
        private int _activeChartHeight;
        private bool _isAreaChartSize;
        private bool _isSaveToClipboard;
        private bool _hasErrors;

        /// <summary>
        /// These initial values hold until the constructor runs the setters; the 100 preview
        /// defaults are what the max setters clamp against.
        /// </summary>
        private bool _isSaveToFile = true;
        private bool _isActiveChartSizeAsIs = true;
        private int _previewAreaWidth = 100;
        private int _previewAreaHeight = 100;
        private bool _isWhiteStyleSelected = true;

        /// <summary>
        /// Shared by ValidateValue, the check methods and ErrorTooltip, and holds the result for
        /// the last evaluated dimension only.
        /// </summary>
        private ErrorKind _isCurrentPropertieHasError;
        /// <summary>
        /// Defaults clamped once in the constructor and restored by SetDafaultValue.
        /// </summary>
        private readonly int _defualtPreviewAreaWidth;
        private readonly int _defualtPreviewAreaHeight;
        private readonly int _defualtActiveChartWidth;
        private readonly int _defualtActiveChartHeight;
    }
}
