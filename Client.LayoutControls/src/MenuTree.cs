/*
 * Holds one node of a bindable menu tree: header, check, enabled and visibility state, an image
 * string, a command with its parameter, a tooltip, a tag and a collection of child nodes. Every
 * setter except Template's stores the value and then raises PropertyChanged with the property's
 * name, so a bound view sees each change. Dispose walks the tree depth-first and drops each node's
 * command reference.
 */
using System;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace GarsaVik.Client.LayoutControls
{
    public class MenuTree : INotifyPropertyChanged, IDisposable
    {
        private string header;

        public string Header
        {
            get { return header; }
            set
            {
                header = value;
                // Raises the notification on every assignment, even when the new header equals the
                // old one; the other notifying setters follow the same pattern.
                OnPropertyChanged("Header");
            }
        }

        private bool isCheckable;

        public bool IsCheckable
        {
            get { return isCheckable; }
            set
            {
                isCheckable = value;
                OnPropertyChanged("IsCheckable");
            }
        }

        private bool isChecked;

        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        private bool isEnabled;

        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        /// <summary>
        /// Starts true so a new node is shown without being set; isEnabled starts false and is
        /// switched on by the constructor instead.
        /// </summary>
        private bool isVisible = true;

        public bool IsVisible
        {
            get { return isVisible; }
            set
            {
                isVisible = value;
                OnPropertyChanged("IsVisible");
            }
        }

        private string image;

        public string Image
        {
            get { return image; }
            set
            {
                image = value;
                OnPropertyChanged("Image");
            }
        }

        private ICommand _command;

        public ICommand Command
        {
            get { return _command; }
            set
            {
                _command = value;
                OnPropertyChanged("Command");
            }
        }

        private object _commandParameter;

        public object CommandParameter
        {
            get { return _commandParameter; }
            set
            {
                _commandParameter = value;
                OnPropertyChanged("CommandParameter");
            }
        }

        private object toolTip;

        public object ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                OnPropertyChanged("ToolTip");
            }
        }

        /// <summary>
        /// Stays null until assigned; Dispose checks for null before walking it.
        /// </summary>
        private ObservableCollection<MenuTree> children;

        public ObservableCollection<MenuTree> Children
        {
            get { return children; }
            set
            {
                children = value;
                OnPropertyChanged("Children");
            }
        }

        private object tag;

        public object Tag
        {
            get { return tag; }
            set
            {
                tag = value;
                OnPropertyChanged("Tag");
            }
        }

        private object template;

        public object Template
        {
            get { return template; }
            // Unlike the other properties, setting Template raises no PropertyChanged, so a
            // binding only sees the value present when it reads it.
            set
            {
                template = value;
            }
        }

        public MenuTree()
        {
            // Goes through the property, so PropertyChanged for IsEnabled is raised, though no
            // handler can be attached yet.
            IsEnabled = true;
        }

        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {

            // Nothing is raised when no handler is attached.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region 释放内存

        public void Dispose()
        {
            // Only the command reference is cleared; header, tag and children stay in place, and
            // each descendant is reached through its own Dispose call.
            _command = null;
            if (children != null)
            {
                foreach (var child in children)
                {
                    child.Dispose();
                }
            }
        }

        #endregion 
    }
}
