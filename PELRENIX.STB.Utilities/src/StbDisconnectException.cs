using System;

namespace PELRENIX.STB.Utilities
{
	/// <summary>
	/// An Exception that gets thrown when the client has (or should have) disconnected
	/// </summary>
	public class StbDisconnectException : InvalidOperationException
	{
		public StbDisconnectException(string msg)
			: base(msg)
		{
		}

		public StbDisconnectException(string msg, Exception inner)
			: base(msg, inner)
		{
		}
	}
}
