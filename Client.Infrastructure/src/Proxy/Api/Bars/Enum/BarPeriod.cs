/*
 * Bar periods numbered from 1, so Minute is 1 and Month is 5.
 */
using System;

namespace Proxy.Api.Bars.Enum
{
	public enum BarPeriod
	{
		Minute = 1,
		Hour,
		Day,
		Week,
		Month
	}
}
