/*
 * Domain event carrying a view-state name, set once in the constructor and read-only afterwards.
 */
using GarsaVik.Model;

namespace GarsaVik.Client.ViewModel.ProgramManagement
{
	public class TabItemFocusChangedEvent : DomainEvent
	{
		public TabItemFocusChangedEvent(string viewStateName)
		{
			ViewStateName = viewStateName;
		}

		public string ViewStateName
		{
			get;
			private set;
		}
	}
}
