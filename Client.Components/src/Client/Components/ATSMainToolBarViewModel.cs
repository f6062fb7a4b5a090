using System.ComponentModel.Composition;
using GarsaVik.Client.ViewModel.ProgramManagement;
using GarsaVik.Model.Client.Base.Utils;

namespace Client.Components
{
    /// <summary>
    /// Вью модель тулбара АТС.
    /// </summary>
    public sealed class ATSMainToolBarViewModel : GarsaVik.Client.ViewModel.ViewModelBase
    {
        /// <summary>
        /// Создает новый экземпляр класса <see cref="ATSMainToolBarViewModel" />.
        /// </summary>
        public ATSMainToolBarViewModel()
        {
        }

        /// <summary>
        /// Контекст управления программами.
        /// </summary>
        [Import]
        public GarsaVik.Client.ViewModel.ProgramManagement.IProgramManagementContext ProgramManagementContext { get; set; }
    }
}
