using System;

namespace PELRENIX.STB.Client
{
	public class WorkItem
	{
		public enum ACTION { AI_SLEW_ON = 0, AI_SLEW_OFF, AI_SLEW_ON_OFF };
		private ACTION _action;
		private ushort _cyclesBeforeStart;
		private uint _fsObjectId;	// Fs Object Id is performed against
		private string _description;
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="action">Action to be performed</param>
		/// <param name="cyclesBeforeStart">How many update cycles before the action should be performed</param>
		/// <param name="fsObjectId">Id of the Fs Object the action should be performed against</param>
		/// <param name="description">String to assist in diagnostic output</param>
		public WorkItem(ACTION action, ushort cyclesBeforeStart, uint fsObjectId, string description)
		{
			_action = action;
			_cyclesBeforeStart = cyclesBeforeStart;
			_fsObjectId = fsObjectId;
			_description = description;
		}

		public ACTION action { get { return _action; } }
		public uint fsObjectId { get { return _fsObjectId; } }
		public string description { get { return _description; } }

		/// <summary>
		/// Called every Fs object update cycle to decrement countdown counter and perform action when it reaches zero
		/// </summary>
		/// <returns>True when it is time for the action</returns>
		public bool decrementCycles()
		{
			// The counter is decremented before it is tested, so a start value of 3 fires on the
			// third call and 1 fires on the first. A start value of 0 wraps to 65535 and fires
			// only after 65536 calls.
			_cyclesBeforeStart--;
			// This is true only on the call that reaches zero. Later calls wrap the ushort and
			// count down from 65535 again.
			if (_cyclesBeforeStart == 0) return true;
			else return false;
		}
	}
}
