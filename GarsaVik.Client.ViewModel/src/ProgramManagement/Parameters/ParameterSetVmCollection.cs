/*
 * A plain observable list of ParameterSetVm items with no added behaviour.
 */
using System.Collections.ObjectModel;

namespace GarsaVik.Client.ViewModel.ProgramManagement.Parameters
{
	public class ParameterSetVmCollection : ObservableCollection<ParameterSetVm>
	{
		public ParameterSetVmCollection()
		{
		}
	}
}
