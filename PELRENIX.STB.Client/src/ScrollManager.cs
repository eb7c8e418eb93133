/*
 * ScrollManagers passes each record or recover call to the upper manager and then the lower one.
 * ScrollManager holds the view along with the selected id and offset, which a subclass's Record
 * step writes and its Recover step reads.
 */
using System;
using PELRENIX.STB.Messages;

namespace PELRENIX.STB.Client
{
  public class ScrollManagers
  {
	ScrollManager _upper = null;
	ScrollManager _lower = null;

	/// <summary>
	/// Both managers are dereferenced on every call, so neither may be null.
	/// </summary>
	public ScrollManagers(ScrollManager upper, ScrollManager lower)
	{
	  _upper = upper;
	  _lower = lower;
	}

	public void RecordScrollPosition()
	{
	  _upper.RecordScrollPosition();
	  _lower.RecordScrollPosition();
	}

	public void RecoverScrollPosition()
	{
	  _upper.RecoverScrollPosition();
	  _lower.RecoverScrollPosition();
	}
  }

  public abstract class ScrollManager
  {
	protected STBClient.FlightView _view = null;
	/// <summary>
	/// 0 means nothing was recorded, and recovery is skipped in that case.
	/// </summary>
	protected UInt32 _preSelectedId = 0;
	protected int _preOffsetFromTop = 0;

	public ScrollManager(STBClient.FlightView view)
	{
	  _view = view;
	  if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("><ScrollManager.ctor() View:" + _view.ToString());
	}

	public abstract void RecordScrollPosition();
	public abstract void RecoverScrollPosition();
  }
}
