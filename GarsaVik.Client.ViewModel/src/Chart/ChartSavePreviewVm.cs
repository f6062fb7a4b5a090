/*
 * Holds the state for a chart save preview: the image shown, a selection position and a gray style
 * flag, all set by outside code.
 */
using System;
using System.Windows;
using Microsoft.Win32;
using Common.UI;
using System.Drawing;
using System.Windows.Media.Imaging;
using System.Drawing.Imaging;

namespace GarsaVik.Client.ViewModel.Chart
{
    public sealed class ChartSavePreviewVm:ViewModelBase
    {
        public ChartSavePreviewVm()
        {
        }

        private BitmapImage _source;

        /// <summary>
        /// Raises a change only when the new image differs from the current one, so assigning the
        /// same image again notifies nothing.
        /// </summary>
        public BitmapImage Source
        {
            get { return _source; }
            set
            {
                if (Equals(value, _source))
                {
                    return;
                }
                _source = value;
                OnPropertyChanged("Source");
            }
        }

        public System.Windows.Point SelectionPosition
        {
            get;
            set;
        }

		public Boolean IsGrayStyleSelected
        {
            get;
            set;
        }
    }
}
