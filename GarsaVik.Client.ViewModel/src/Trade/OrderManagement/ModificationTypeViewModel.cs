/*
 * Pairs a ModifyType with the title shown for it, both fixed at construction.
 */
using GarsaVik.Client.ViewModel.ResourcesLocalization;

namespace GarsaVik.Client.ViewModel.Trade.OrderManagement
{
  public sealed class ModificationTypeViewModel : ViewModelBase
  {
    public ModificationTypeViewModel(ModifyType modifyType, string title)
    {
      ModifyType = modifyType;
      Title = title;
    }

    public ModifyType ModifyType { get; private set; }

    public string Title { get; private set; }
  }
}
