namespace AlteRix.PTMUtils.PTMUtilsOutlook
{
	using System;
	using System.ComponentModel;

	/// <summary>
	/// Base of the classes that receive the events of an Outlook object and pass them on to the
	/// handlers attached to its wrapper, keyed by one object per event.
	/// </summary>
	public abstract class ComEventSink
	{
		private EventHandlerList _handlers = new EventHandlerList();
		private object _sender;

		/// <summary>
		/// The wrapper whose events this sink raises.
		/// </summary>
		protected object Sender
		{
			get { return _sender; }
		}

		/// <summary>
		/// Raises an event that carries no data, from the wrapper.
		/// </summary>
		protected void RaiseEvent(object key)
		{
			RaiseEvent(key, _sender, EventArgs.Empty);
		}

		protected void RaiseEvent(object key, object sender, EventArgs e)
		{
			Delegate handler = _handlers[key];
			if (handler != null)
			{
				handler.DynamicInvoke(new object[] { sender, e });
			}
		}
	}
}
