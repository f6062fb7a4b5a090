namespace GarsaVik.Common.Infrastructure.Interfaces.History
{
	/// <summary>
	/// The legacy bar period of the older server's history; m, H and D are the short names that
	/// the bar builder uses for the same values.
	/// </summary>
	public enum BarPeriod
	{
		Minute,
		Hour,
		Daily,
		m = Minute,
		H = Hour,
		D = Daily
	}
}
