using System.Collections.ObjectModel;
using System.ComponentModel;
using GarsaVik.Client.ViewModel;
using Xunit;

namespace Tests.ViewModel
{
    /// <summary>The helper that keeps a property handler on every item of a collection.</summary>
    public class ObservableChangeHelperTests
    {
        private sealed class Item : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;

            public void Change()
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("FullTitle"));
            }
        }

        [Fact]
        public void AnItemClearedFromTheCollectionNoLongerReachesTheHandler()
        {
            var item = new Item();
            var collection = new ObservableCollection<Item> { item };
            var calls = 0;
            using (new ObservableChangeHelper<Item>(collection, (s, e) => { }, (s, e) => calls++))
            {
                collection.Clear();
                item.Change();
            }
            Assert.Equal(0, calls);
        }
    }
}
