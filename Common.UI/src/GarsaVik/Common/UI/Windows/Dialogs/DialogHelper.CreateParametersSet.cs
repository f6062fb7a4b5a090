/*
 * Dialog for entering a parameter set's name and comment. Both values are exposed through the
 * interface and forwarded to the view model, with no local copy. The constructor assigns
 * InsertDatabase from a localized resource, then calls WindowSerializerClientScope.ClearSymbol
 * with this and 424.
 */
using Common.UI;
using GarsaVik.Common.UI.ResourcesLocalization;
using GarsaVik.Common.UI.Windows.Views;

namespace GarsaVik.Common.UI.Windows.Dialogs
{
    /// <summary>
    /// Диалог создания набора параметров.
    /// </summary>
    internal sealed class CreateParametersSetDialog :
        BaseDialog<CreateParametersSetViewModel, CreateParametersSetView>,
        ConditionOptionsClientScope
    {
        internal CreateParametersSetDialog()
        {
            InsertDatabase = ResourcesLocalization.Resources.Dialogs_CreateParametersSet_Title;
            WindowSerializerClientScope.ClearSymbol(this, 424);
        }

        /// <summary>
        /// Имя.
        /// </summary>
        public string ViewCondition
        {
            // Reads and writes go straight to ViewModel.Name, so this property and the view model
            // cannot disagree.
            get => ViewModel.Name;
            set => ViewModel.Name = value;
        }

        /// <summary>
        /// Комментарий.
        /// </summary>
        public string PublishSolution
        {
            get => ViewModel.Comment;
            set => ViewModel.Comment = value;
        }
    }
}
