/*
 * Stores the state of a grid layout editor: a GridLayout, a Profile and six content slots, one for
 * each top and bottom position of the left, center and right columns. Each property setter
 * compares the incoming value with the stored field and returns early when they match. Otherwise
 * it stores the value and then passes the property's own name to the inherited OnPropertyChanged.
 * The class holds no other logic, and its properties can be set in any order.
 */
using GarsaVik.Client.ViewModel;
using GarsaVik.Client.LayoutControls.Models.AdvancedGrid;
using GarsaVik.Client.ViewModel.AdditionsToChart;

namespace Client.UIX
{
    internal sealed class LayoutGridEditor : ViewModelBase
    {
        private GridLayout gridLayout;
        private object leftBottomContent;
        private object leftTopContent;
        private object centerBottomContent;
        private object centerTopContent;
        private object rightBottomContent;
        private object rightTopContent;
        private Profile profile;

        /// <summary>
        /// The constructor does nothing, so every field keeps its default value, which is null for
        /// the six content slots, until a setter assigns it.
        /// </summary>
        public LayoutGridEditor()
        {
        }

        public GridLayout GridLayout
        {
            get { return gridLayout; }
            set
            {
                // Returning early on equality means that assigning an equal layout again raises no
                // change notification.
                if (value.Equals(gridLayout))
                    return;
                gridLayout = value;
                OnPropertyChanged("GridLayout");
            }
        }

        public object LeftBottomContent
        {
            get { return leftBottomContent; }
            set
            {
                // The static object.Equals treats two nulls as equal and otherwise defers to the
                // instance Equals, so clearing an already empty slot raises no notification.
                if (Equals(value, leftBottomContent))
                    return;
                leftBottomContent = value;
                // The field is updated before the notification, so a handler that reads
                // LeftBottomContent sees the new value.
                OnPropertyChanged("LeftBottomContent");
            }
        }

        public object LeftTopContent
        {
            get { return leftTopContent; }
            set
            {
                if (Equals(value, leftTopContent))
                    return;
                leftTopContent = value;
                OnPropertyChanged("LeftTopContent");
            }
        }

        public object CenterBottomContent
        {
            get { return centerBottomContent; }
            set
            {
                if (Equals(value, centerBottomContent))
                    return;
                centerBottomContent = value;
                OnPropertyChanged("CenterBottomContent");
            }
        }

        public object CenterTopContent
        {
            get { return centerTopContent; }
            set
            {
                if (Equals(value, centerTopContent))
                    return;
                centerTopContent = value;
                OnPropertyChanged("CenterTopContent");
            }
        }

        public object RightBottomContent
        {
            get { return rightBottomContent; }
            set
            {
                if (Equals(value, rightBottomContent))
                    return;
                rightBottomContent = value;
                OnPropertyChanged("RightBottomContent");
            }
        }

        public object RightTopContent
        {
            get { return rightTopContent; }
            set
            {
                if (Equals(value, rightTopContent))
                    return;
                rightTopContent = value;
                OnPropertyChanged("RightTopContent");
            }
        }

        public Profile Profile
        {
            get { return profile; }
            set
            {
                // Unless Profile overloads ==, this compares references, so a distinct but equal
                // profile still counts as a change and raises a notification.
                if (value == profile)
                    return;
                profile = value;
                OnPropertyChanged("Profile");
            }
        }
    }
}
