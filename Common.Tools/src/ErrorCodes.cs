using System;

namespace Common.Tools
{
	/// <summary>
	/// The errors that ExceptionFactory turns into texts are error-code enum values, so an error is its
	/// own code.
	/// </summary>
	public static class ErrorCodes
	{
		public const GarsaVik.Model.Exceptions.ServerErrorCode UserUnauthenticated = GarsaVik.Model.Exceptions.ServerErrorCode.Unauthorized;

		public static Enum GetCode( object error )
		{
			return ( Enum )error;
		}
	}
}
