/*
 * Bit flags for a kind of data change; Insert is zero, so it sets no bits.
 */
using System;

namespace GarsaVik.Common.Infrastructure.Interfaces.Global
{
	[Flags]
	public enum UpdateKind
	{
		Insert = 0,
		Update = 1 << 0,
		Delete = 1 << 1
	}
}
