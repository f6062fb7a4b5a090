/*
 * Writes an HTML document from a token template and saves element snapshots as image files,
 * reporting progress from 0 to 1 through ProgressChanged. Callers fill PreRenderItems and
 * HtmlImages before calling SaveToHtmlDocument. That method lays out the pre-render elements,
 * writes the HTML, then lays out and encodes each image. After a save the pre-render items are
 * cleared, while the image list is kept.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using GarsaVik.Client.LayoutControls.Documents.Html;
using GarsaVik.Client.LayoutControls.Tools;
using GarsaVik.Client.LayoutControls.Tools.DataHelpers;

namespace GarsaVik.Client.LayoutControls.Documents
{
    public class DocumentSaver
    {
        /// <summary>
        /// Images that are laid out at their Size and saved with their encoder after the HTML is
        /// written.
        /// </summary>
        public ObservableCollection<HtmlImage> HtmlImages { get; private set; }
        /// <summary>
        /// Elements that are laid out at a fixed width of 880 before the HTML is produced.
        /// </summary>
        public ObservableCollection<PreRenderItem> PreRenderItems { get; private set; }

        public struct PreRenderItem
        {
            public Size Size { get; set; }

            public UIElement Element { get; set; }
        }

        public struct HtmlImage
        {
            public Size Size { get; set; }

            public FrameworkElement Target { get; set; }

            public string FileName { get; set; }

            public BitmapEncoder Encoder { get; set; }
        }

        public delegate void ProgressChangedEventHandler(object sender, ProgressEventArgs e);

        public class ProgressEventArgs : EventArgs
        {
            public double Progress { get; set; }

            public int FinishedPagesCount { get; set; }

            public long Size { get; set; }
        }

        public event ProgressChangedEventHandler ProgressChanged;

        public DocumentSaver()
        {
            HtmlImages = new ObservableCollection<HtmlImage>();
            PreRenderItems = new ObservableCollection<PreRenderItem>();
        }

        /// <summary>
        /// Progress is split into equal units: one per pre-render item, one per image and one for
        /// the HTML file, so the reported value ends at 1. With 2 pre-render items and 1 image,
        /// each unit is 0.25. A unit is reported as 0.3 then 0.7 of its share, or for images as
        /// 0.3, 0.35 and 0.35.
        /// </summary>
        public void SaveToHtmlDocument(string fileName, HTemplate hTemplate)
        {
            double completedItemSize = 0;
            int pagesCount = PreRenderItems.Count + HtmlImages.Count + 1;
            double itemSize = 1d / pagesCount;
            double preRenderItemSizePart = itemSize * 0.3;
            double preRenderItemImageSizePart = itemSize * 0.7;

            foreach (var preRenderItem in PreRenderItems)
            {
                // The width is fixed at 880 and the height is unbounded, so content takes its
                // natural height at that width.
                preRenderItem.Element.Measure(new Size(880, Double.MaxValue));
                preRenderItem.Element.Arrange(new Rect(new Size(880, Double.MaxValue)));
                OnProgressChanged(new ProgressEventArgs
                {
                    Progress = (completedItemSize += preRenderItemSizePart)
                });
                preRenderItem.Element.UpdateLayout();
                OnProgressChanged(new ProgressEventArgs
                {
                    Progress = (completedItemSize += preRenderItemImageSizePart)
                });
            }

            // Resolved to an absolute path against the current directory.
            var fullFileName = Path.GetFullPath(fileName);

            var html = DataHelper.ReplaceTokens(hTemplate.Template, hTemplate.Tokens);
            OnProgressChanged(new ProgressEventArgs
            {
                Progress = (completedItemSize += preRenderItemSizePart)
            });

            // StreamWriter with a path creates the file or overwrites an existing one.
            using (var file = new StreamWriter(fullFileName))
            {
                file.Write(html);
            }
            
            OnProgressChanged(new ProgressEventArgs
            {
                Progress = (completedItemSize += preRenderItemImageSizePart)
            });

            foreach (var image in HtmlImages)
            {
                // Each image is measured and arranged at its own size before it is encoded.
                image.Target.Measure(image.Size);
                image.Target.Arrange(new Rect(image.Size));
                OnProgressChanged(new ProgressEventArgs
                {
                    Progress = (completedItemSize += preRenderItemSizePart)
                });
                image.Target.UpdateLayout();

                OnProgressChanged(new ProgressEventArgs
                {
                    Progress = (completedItemSize += preRenderItemImageSizePart * 0.5)
                });
                
                GuiHelper.SaveUsingEncoder(image.Target, image.FileName, image.Encoder);

                OnProgressChanged(new ProgressEventArgs
                {
                    Progress = (completedItemSize += preRenderItemImageSizePart * 0.5)
                });
            }

            // Only the pre-render items are emptied. HtmlImages stays filled, so a second save
            // writes the same images again.
            PreRenderItems.Clear();
        }

        private void OnProgressChanged(ProgressEventArgs args)
        {
            // A local copy is taken so that a handler removed between the null check and the call
            // cannot cause a null reference.
            var handler = ProgressChanged;
            if (handler != null)
                handler(this, args);
        }
    }
}
