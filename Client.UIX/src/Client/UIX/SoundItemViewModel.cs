using Client.Chart;
using GarsaVik.Client.Contracts.UserSetting.Model;
using JetBrains.Annotations;

namespace Client.UIX
{
    internal sealed class SoundItemViewModel : DataItemViewModel
    {
        private bool isPlayingNow;

        public SoundItemViewModel(SoundItem item)
            : base(item)
        {
            OldIsChecked = true;
            SoundsUser = item.SoundsUser;
        }

        [NotNull] private SoundsUser soundsUser;

        [NotNull]
        public SoundsUser SoundsUser
        {
            get { return soundsUser; }
            private set { soundsUser = value; }
        }

        private bool oldIsChecked;
        internal bool OldIsChecked
        {
            get { return oldIsChecked; }
            set { oldIsChecked = value; }
        }

        public bool IsPlayingNow
        {
            get { return isPlayingNow; }
            set
            {
                isPlayingNow = value;
                OnPropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(5198));
            }
        }
    }
}
