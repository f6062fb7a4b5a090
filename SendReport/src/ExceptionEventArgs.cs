/*
 * Carries an exception, and optionally a message, to event handlers; Message stays null with the
 * single-argument constructor.
 */
using System;

namespace SendReport
{
	public class ExceptionEventArgs : EventArgs
	{
		public Exception Exception { get; private set; }
		public string Message { get; private set; }

		public ExceptionEventArgs(Exception e)
		{
			Exception = e;
		}

		public ExceptionEventArgs(string message, Exception e)
			: this(e)
		{
			Message = message;
		}
	}
}
