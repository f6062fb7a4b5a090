using Client.Chart;
using GarsaVik.Client.Contracts.UserSetting.Model;
using GarsaVik.Client.ViewModel;
using JetBrains.Annotations;

namespace Client.UIX
{
    internal class DataItemViewModel : ViewModelBase<DataItem>
    {
        private bool isChecked;
        [CanBeNull] private string title;
        [CanBeNull] private string name;

        public DataItemViewModel(DataItem item)
            : base(item)
        {
            Title = item.ShowResource;
            IsChecked = item.IsChecked;
            Name = item.Name;
        }

        [CanBeNull]
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                {
                    return;
                }

                isChecked = value;
                OnPropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(5160));
            }
        }

        private bool isEnabled = true;

        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }

                isEnabled = value;
                OnPropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(5179));
            }
        }
        [NotNull]
        public string Name
        {
            get { return name; }
            private set { name = value; }
        }
    }
}
