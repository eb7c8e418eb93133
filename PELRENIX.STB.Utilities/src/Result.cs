/*
 * Pairs a success flag with a status message describing the outcome.
 */
namespace PELRENIX.STB.Utilities
{
	public struct Result
	{
		public bool success;
		public string statusMsg;

		public Result(bool success, string statusMsg)
		{
			this.success = success;
			this.statusMsg = statusMsg;
		}
	}
}
