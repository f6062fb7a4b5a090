/*
 * Carries one flag, HasCopies, passed in at construction; its setter stores the value and raises
 * no change notification.
 */
using GarsaVik.Client.ViewModel;

namespace Client.UIX
{
    sealed class CloseApplicationViewModel : ViewModelBase
    {
        private bool _HasCopies;

        public CloseApplicationViewModel(bool hasCopies)
        {
            HasCopies = hasCopies;
        }

        public bool HasCopies
        {
            get { return _HasCopies; }
            set { _HasCopies = value; }
        }
    }
}
