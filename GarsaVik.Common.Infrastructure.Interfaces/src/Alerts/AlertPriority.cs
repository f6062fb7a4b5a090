namespace GarsaVik.Common.Infrastructure.Interfaces.Alerts
{
	/// <summary>
	/// Priorities as defined by the Bugzilla guidelines at http://www.bugzilla.org/docs/3.0/en/html/bugreports.html#bug-status.
	/// </summary>
	public enum AlertPriority { Blocker, Critical, Major, Minor, Trivial }
}
