using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using GarsaVik.Client.LayoutControls.Documents.Html;
using GarsaVik.Client.LayoutControls.Tools;
using GarsaVik.Client.LayoutControls.Tools.DataHelpers;

namespace GarsaVik.Client.LayoutControls.Documents
{
    /// <summary>
    /// Класс-сервис для сохранения документов в файлы.
    /// </summary>
    public class DocumentSaver
    {
        #region Private fields

        private ProgressChangedEventHandler _progressChanged;
        private ObservableCollection<HtmlImage> _htmlImages;
        private ObservableCollection<PreRenderItem> _preRenderItems;

        #endregion

        #region Ctor

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="DocumentSaver"/>.
        /// </summary>
        public DocumentSaver()
        {
            HtmlImages = new ObservableCollection<HtmlImage>();
            PreRenderItems = new ObservableCollection<PreRenderItem>();
        }

        #endregion

        #region Events

        /// <summary>
        /// Генерируется при изменении состояния генерации.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged
        {
            add { _progressChanged += value; }
            remove { _progressChanged -= value; }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Получает коллекцию вспомогательных элементов для отрисовки различных вставок.
        /// </summary>
        public ObservableCollection<HtmlImage> HtmlImages
        {
            get { return _htmlImages; }
            private set { _htmlImages = value; }
        }

        /// <summary>
        /// Получает коллекцию вспомогательных элементов для отрисовки основных элементов документа.
        /// </summary>
        public ObservableCollection<PreRenderItem> PreRenderItems
        {
            get { return _preRenderItems; }
            private set { _preRenderItems = value; }
        }

        #endregion

        #region Nested types

        /// <summary>
        /// Вспомогательный класс для отрисовки основных элементов документа.
        /// </summary>
        public struct PreRenderItem
        {
            private Size _size;
            private UIElement _element;

            /// <summary>
            /// Обязательные свойства для отрисовки.
            /// </summary>
            public Size Size
            {
                get { return _size; }
                set { _size = value; }
            }

            /// <summary>
            /// Отображаемый элемент.
            /// </summary>
            public UIElement Element
            {
                get { return _element; }
                set { _element = value; }
            }
        }

        /// <summary>
        /// Вспомогательный класс для отрисовки различных вставок.
        /// </summary>
        public struct HtmlImage
        {
            private Size _size;
            private FrameworkElement _target;
            private string _fileName;
            private BitmapEncoder _encoder;
            /// <summary>
            /// Обязательные свойства для отрисовки.
            /// </summary>
            public Size Size
            {
                get { return _size; }
                set { _size = value; }
            }

            /// <summary>
            /// Цель для отрисовки.
            /// </summary>
            public FrameworkElement Target
            {
                get { return _target; }
                set { _target = value; }
            }

            /// <summary>
            /// Имя для сохранения отрисованного вспомогательного элемента.
            /// </summary>
            public string FileName
            {
                get { return _fileName; }
                set { _fileName = value; }
            }


            public BitmapEncoder Encoder
            {
                get { return _encoder; }
                set { _encoder = value; }
            }
        }

        /// <summary>
        /// Представляет данные, передаваемые с событию, генерируемому по изменению состояния.
        /// </summary>
        public class ProgressEventArgs : EventArgs
        {
            private double _progress;
            private int _finishedPagesCount;
            private long _size;

            /// <summary>
            /// Прогресс в диапазоне от 0 до 1.
            /// </summary>
            public double Progress
            {
                get { return _progress; }
                set { _progress = value; }
            }

            public int FinishedPagesCount
            {

                get { return _finishedPagesCount; }
                set { _finishedPagesCount = value; }
            }

            public long Size
            {
                get { return _size; }
                set { _size = value; }
            }
        }

        /// <summary>
        /// Представляет метод, обрабатывающий событие изменения состояния.
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="e">Параметры события.</param>
        public delegate void ProgressChangedEventHandler(object sender, ProgressEventArgs e);

        #endregion

        #region Public methods

        /// <summary>
        /// Сохраняет документ в файл в формате Html.
        /// </summary>
        /// <param name="fileName">Имя файла.</param>
        /// <param name="hTemplate">Шаблон документа с подстановочными значениями.</param>
        public void SaveToHtmlDocument(string fileName, HTemplate hTemplate)
        {
            // Progress runs from 0 to 1 in equal parts: one per pre-render item, one per image and
            // one for the HTML file. Each part is 30% layout and 70% saving, and the +1 keeps the
            // divisor positive when both collections are empty. For example, 2 items and 1 image
            // give 4 steps, a part of 0.25, render 0.075 and save 0.175, and the last event
            // reports 1.0.
            double progress = 0;
            int stepsCount = PreRenderItems.Count + HtmlImages.Count + 1;
            double partProgress = 1d / stepsCount;
            double renderProgress = partProgress * 0.3;
            double saveProgress = partProgress * 0.7;
            foreach (PreRenderItem item in PreRenderItems)
            {
                // Pre-render items are laid out at a fixed width of 880 with unbounded height, so
                // their height comes from their content.
                item.Element.Measure(new Size(880, double.MaxValue));
                item.Element.Arrange(new Rect() { Size = new Size(880, double.MaxValue) });
                // The compound assignment both advances the running total and passes it to the
                // event, so every event carries cumulative progress, not the increment.
                OnProgressChanged(new ProgressEventArgs() { Progress = progress += renderProgress });
                 // UpdateLayout completes any pending layout synchronously, so the calling thread
                 // must be the one that owns the elements.
                 item.Element.UpdateLayout();
                OnProgressChanged(new ProgressEventArgs() { Progress = progress += saveProgress });
            }

            string htmlData = DataHelper.ReplaceTokens(hTemplate.Template, hTemplate.Tokens);
            OnProgressChanged(new ProgressEventArgs() { Progress = progress += renderProgress });
            using (StreamWriter outputFile = new StreamWriter(fileName))
            {
                outputFile.Write(htmlData);
            }
            OnProgressChanged(new ProgressEventArgs() { Progress = progress += saveProgress });

            // Images are rendered after the HTML is written, each at its own Size. The save share
            // of each step is split in half, around layout and around encoding.
            foreach (var htmlImage in HtmlImages)
            {
                htmlImage.Target.Measure(htmlImage.Size);
                htmlImage.Target.Arrange(new Rect(htmlImage.Size));
                OnProgressChanged(new ProgressEventArgs() { Progress = progress += renderProgress });
                htmlImage.Target.UpdateLayout();
                OnProgressChanged(new ProgressEventArgs() { Progress = progress += saveProgress * 0.5 });
                GuiHelper.SaveUsingEncoder(htmlImage.Target, htmlImage.FileName, htmlImage.Encoder);
                OnProgressChanged(new ProgressEventArgs() { Progress = progress += saveProgress * 0.5 });
            }

            // Only the pre-render items are cleared, so a following save lays out only items added
            // after this call. HtmlImages keeps its entries.
            PreRenderItems.Clear();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Генерирует событие, связанное с изменением состояния.
        /// </summary>
        /// <param name="e">Параметры события.</param>
        private void OnProgressChanged(ProgressEventArgs e)
        {
            // Handlers run synchronously on the saving thread, so each progress event is delivered
            // before the next step begins. With no subscribers nothing is raised.
            if (_progressChanged != null)
            {
                _progressChanged(this, e);
            }
        }

        #endregion
    }
}
