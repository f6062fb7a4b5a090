using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Common.UI;
using GarsaVik.Client.LayoutControls.Windows;
using GarsaVik.Client.LayoutControls.Tools.Theme;
using GarsaVik.Client.ViewModel.Chart;

namespace GarsaVik.Client.Components.Views.Popups
{
    /// <summary>
    /// Interaction logic for ChartSavePreviewView.xaml
    /// </summary>
    public sealed partial class ChartSavePreviewView : BaseWindowView, IDisposable
    {
        /// <summary>
        /// Переменна, будет хранить признак нажатия на кнопку мыши на DragableRect
        /// </summary>
        private bool _isIsClick;
        /// <summary>
        /// Позиция курсора, которая задается при нажатии на DragableRect
        /// </summary>
        private Point _initialPosition;
        /// <summary>
        /// Сохраняет размер прямоугольника, по которому регулируются позиция DragableRect.
        /// </summary>
        private Size _sliderContainerSize;
        /// <summary>
        /// Сохраняет размер прямоугольника, на котором нарисавна выборка.
        /// </summary>
        private Size _imageSize;
        /// <summary>
        ///  VM окна предпросмотра
        /// </summary>
        private readonly ChartSavePreviewVm _vm;
        /// <summary>
        /// Сохраняет соотношение между размером SelectionSource к SelectionContainer.
        /// </summary>
        private double _ratio = 1;
        /// <summary>
        /// Сохраняет координату, откуда начинается изображение.
        /// </summary>
        private Thickness _imagesContainerThickness;
        /// <summary>
        /// Исходное расположение DragableRect.
        /// </summary>
        private readonly Point _dragableRectPosition;

        public ChartSavePreviewView(object param)
            : base(param)
        {
            InitializeComponent();
            // Goes through the property so the image outline offset is read from the theme at
            // scale 1 before OnLoaded may shrink it.
            Ratio = 1;
        }

        public ChartSavePreviewView(ChartSavePreviewVm viewModel, Size imageSize, Point dragableRectPosition)
            : this((object)viewModel)
        {
            // Chaining to the first constructor runs InitializeComponent first, and the named
            // elements used below exist only after that.
            _vm = viewModel;
            _imageSize = imageSize;
            _dragableRectPosition = dragableRectPosition;
            Shadow.Visibility = Visibility.Visible;
            DragableRect.Visibility = Visibility.Visible;
            DragableRect.MouseLeftButtonDown += DragableRectOnMouseLeftButtonDown;
            DragableRect.MouseMove += DragableRectOnMouseMove;
            DragableRect.MouseLeftButtonUp += DragableRectOnMouseLeftButtonUp;
            Loaded += OnLoaded;
            ButtonsGroup.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Коэффициент масштаба предпросмотра; при изменении обновляет координату начала изображения.
        /// </summary>
        private double Ratio
        {
            get
            {
                return _ratio;
            }
            set
            {
                // Always set the ratio through this property, because the outline offset is
                // derived from it and would otherwise keep the old scale.
                _ratio = value;
                ActualizeImagesContainerThickness();
            }
        }

        /// <summary>
        /// Обновляет координату начала изображения
        /// </summary>
        private void ActualizeImagesContainerThickness()
        {
            // Rescales from the unscaled theme value each time, so repeated changes don't
            // compound. For example, an outline Left of 10 at ratio 0.5 gives 5.
            _imagesContainerThickness = (Thickness)GarsaVikParameters.Documents.PreviewSaveImage.DocumentOutline;
            _imagesContainerThickness.Left = _imagesContainerThickness.Left * _ratio;
            _imagesContainerThickness.Top = _imagesContainerThickness.Top * _ratio;
            _imagesContainerThickness.Right = _imagesContainerThickness.Right * _ratio;
            _imagesContainerThickness.Bottom = _imagesContainerThickness.Bottom * _ratio;
        }

        /// <summary>
        /// Обновляет позицию прямоугольника просмотра при перетаскивании.
        /// </summary>
        /// <param name="point">Указывает новую позицию прямоугольника относительно SelectionSource</param>
        private void ActualizeRectPosition(Point point)
        {
            // Clamps first in container coordinates, then converts to source image pixels. For
            // example, X 105 with Left 5 and ratio 0.5 gives 200.
            InitializeSliderCoordinate(ref point);
            _vm.SelectionPosition = new Point((point.X - _imagesContainerThickness.Left) / _ratio,
                (point.Y - _imagesContainerThickness.Top) / _ratio);
            SelectionActualize(point);
        }

        /// <summary>
        /// Обновляет позиции прямоугольника напредпросмотра.
        /// </summary>
        /// <param name="position">Указывает новую позицию прямоугольника относительно SelectionContainer</param>
        private void ActualizeRectPositionBack(Point position)
        {
            // Inverse of ActualizeRectPosition. For example, image X 200 with ratio 0.5 and Left 5
            // lands at 105 in the container.
            var newPostion = new Point(position.X * _ratio + _imagesContainerThickness.Left,
                position.Y * _ratio + _imagesContainerThickness.Top);
            InitializeSliderCoordinate(ref newPostion);
            _vm.SelectionPosition = position;
            SelectionActualize(newPostion);
        }

        /// <summary>
        /// Размещает прямоугольник просмотра в указанной позиции.
        /// </summary>
        /// <param name="value">Указывает новую позицию прямоугольника</param>
        private void SelectionActualize(Point value)
        {
            Canvas.SetLeft(DragableRect, value.X);
            Canvas.SetTop(DragableRect, value.Y);
            // The Container background brush draws its light fill only inside this viewport, so
            // the viewport must follow the frame to highlight the selected area.
            SelectionBrush.Viewport = new Rect(value, _sliderContainerSize);
        }

        /// <summary>
        /// Переопределяет новую позицию прямоугольника в правила не выходят 
        /// за пределы панели на которой нарисован выбронка. 
        /// </summary>
        /// <param name="value">Указывает новую позицию прямоугольника</param>
        private void InitializeSliderCoordinate(ref Point value)
        {
            // ActualWidth and ActualHeight are 0 before layout, which can make these values
            // negative. Rect rejects negative sizes, hence the clamp to 0.
            var left = Container.ActualWidth - _imagesContainerThickness.Right;
            var top = Container.ActualHeight - _imagesContainerThickness.Bottom;

            var valuenX = left < 0 ? 0 : left;
            var valuenY = top < 0 ? 0 : top;

            PointHelper.DisplaceLimits(ref value, _sliderContainerSize,
                new Rect(_imagesContainerThickness.Left, _imagesContainerThickness.Top, valuenX, valuenY));
        }
        
        /// <summary>
        /// Стартовая настройка окна
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // Runs once, because actual sizes are only known after the first layout.
            Loaded -= OnLoaded;

            // The image is drawn Uniform and DownOnly, so it shrinks only when the source is
            // larger and it keeps its aspect. The width ratio then serves both axes. For example,
            // a source 2000 wide shown at 1000 gives 0.5.
            if (_vm.Source.Width > Source.ActualWidth || _vm.Source.Height > Source.ActualHeight)
            {
                Ratio = Source.ActualWidth / _vm.Source.Width;
            }

            // The frame is the export size scaled like the preview. For example, 800x600 at ratio
            // 0.5 becomes 400x300.
            _sliderContainerSize = new Size(_imageSize.Width * Ratio, _imageSize.Height * Ratio);
            DragableRect.Width = _sliderContainerSize.Width;
            DragableRect.Height = _sliderContainerSize.Height;
            // Placed only after the ratio and the frame size are final, since both enter the
            // placement.
            ActualizeRectPositionBack(_dragableRectPosition);
        }

        /// <summary>
        /// Событие нажатие на кнопку мыши нужно для  просмотра
        /// </summary>
        /// <param name="sender">Объект источник</param>
        /// <param name="e">Аргумент события</param>
        private void DragableRectOnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _isIsClick = true;
            // Grab offset inside the frame, kept so the frame doesn't jump its corner to the
            // cursor while dragging.
            _initialPosition = e.GetPosition(DragableRect);
            // Capture keeps MouseMove and MouseLeftButtonUp arriving when the pointer leaves the
            // frame during a fast drag.
            Mouse.Capture(DragableRect);
            e.Handled = true;
        }

        /// <summary>
        /// Событие движения мыши
        /// </summary>
        /// <param name="sender">Объект источник</param>
        /// <param name="e">Аргумент события</param>
        private void DragableRectOnMouseMove(object sender, MouseEventArgs e)
        {
            if (!_isIsClick)
            {
                return;
            }
            var position = e.GetPosition(Container);
            // Subtracting the grab offset turns the cursor position into the frame's top-left
            // corner.
            position.Offset(-_initialPosition.X, -_initialPosition.Y);
            ActualizeRectPosition(position);
            e.Handled = true;
        }

        /// <summary>
        /// Событие снятие кнопки мыши на DragableRect
        /// </summary>
        /// <param name="sender">Объект источник</param>
        /// <param name="e">Аргумент события</param>
        private void DragableRectOnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _isIsClick = false;
            // Releases the capture taken on mouse down. Without this, other elements would stop
            // getting mouse input.
            Mouse.Capture(null);
            e.Handled = true;
        }

		/// <summary>
		/// Очищает ресурсы.
		/// </summary>
		public void Dispose()
		{
			if (!DragableRect.IsVisible)
			{
				DragableRect.MouseLeftButtonDown -= DragableRectOnMouseLeftButtonDown;
				DragableRect.MouseMove -= DragableRectOnMouseMove;
				DragableRect.MouseLeftButtonUp -= DragableRectOnMouseLeftButtonUp;
			}
		}    
    }
}
