using System.Windows;

namespace GarsaVik.Client.LayoutControls.Controls.ExTabControl.Events
{
    /// <summary>
    /// Базовый класс для событий ExTabControl-а
    /// </summary>
    public class ExTabEventArgs : RoutedEventArgs
    {
        #region Properties
        
        private int _index;
        /// <summary>
        /// Индекс вкладки, вызвавшей событие
        /// </summary>
        public int Index
        {
            get { return _index;}
            private set { _index = value;}
        }

        /// <summary>
        /// Вкладка, вызвавшая событие
        /// </summary>
        public ExTabItem Tab { get; private set; }

        private bool _showCloseMessageDialog;
        /// <summary>
        /// Показывать ли сообщение о закрытии вкладки
        /// </summary>
        public bool ShowCloseMessageDialog
        {
            get { return _showCloseMessageDialog; }
            private set { _showCloseMessageDialog = value; }
        }

        /// <summary>
        /// A handled TabClosing event cancels the close.
        /// </summary>
        public bool Cancel { get { return Handled; } set { Handled = value; } }
        #endregion

        /// <summary>
        /// Index, Tab and ShowCloseMessageDialog are set only here and have private setters, so
        /// they stay fixed for the life of the event. The close dialog is requested unless the
        /// caller passes false.
        /// </summary>
        public ExTabEventArgs(RoutedEvent routedEvent, object source, int index, ExTabItem tab, bool showCloseMessageDialog = true)
            : base(routedEvent, source)
        {
            Index = index;
            Tab = tab;
            ShowCloseMessageDialog = showCloseMessageDialog;
        }
    }
}
