/*
 * Counts a caller's requests in a window that resets after 30 idle seconds and halves its count
 * after 30 seconds of activity, then tests the count against a limit.
 */
using System;

namespace Model
{
	public sealed class RequestRateCounter
	{
		public RequestRateCounter()
		{
		}
		
		public int CountRequests
		{
			get;
			set;
		}
		public DateTime LastResetTime
		{
			get;
			set;
		}
		public DateTime LastRequestTime
		{
			get;
			set;
		}
		
		public bool RegisterRequest(bool usePrimaryLimit, int primaryLimit, int secondaryLimit)
		{
			var utcNow = DateTime.UtcNow;
			var dt1 = (utcNow.Subtract(LastRequestTime)).TotalSeconds;
			var d2 = (utcNow.Subtract(LastResetTime)).TotalSeconds;
			if (dt1 > 30)
			{
				CountRequests = 1;
				LastResetTime = utcNow;
			}
			else if (d2 > 30)
			{
				CountRequests = CountRequests / 2 + 1;
				LastResetTime = utcNow;
			}
			else
			{
				CountRequests = CountRequests + 1;
			}
			LastRequestTime = utcNow;
			// The limit is the chosen limit divided by 1.5 and truncated, e.g. 10 gives 6; the
			// first call sees MinValue times, so the count starts at 1.
			var limit = (int)((usePrimaryLimit ? primaryLimit : secondaryLimit) / 1.5);
			return CountRequests <= limit;
		}
	}
}
