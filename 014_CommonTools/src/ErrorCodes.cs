using System;

namespace Common.Tools
{
	/// <summary>
	/// The errors that DomainQueue turns into texts are error-code enum values, so an error is its
	/// own code.
	/// </summary>
	public static class ErrorCodes
	{
		public static Enum GetCode( object error )
		{
			return ( Enum )error;
		}
	}
}
