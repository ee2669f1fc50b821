namespace AlteRix.PTMUtils.PTMUtilsOutlook
{
	using System;

	/// <summary>
	/// Names, on an events interface, the sink class that receives the events and the GUID of
	/// the source's dispatch event interface.
	/// </summary>
	[AttributeUsage(AttributeTargets.Interface, AllowMultiple=false, Inherited=false)]
	public sealed class ComEventsAttribute : Attribute
	{
		private Type _sinkType;
		private string _eventInterfaceGuid;

		public ComEventsAttribute(Type sinkType, string eventInterfaceGuid)
		{
			_sinkType = sinkType;
			_eventInterfaceGuid = eventInterfaceGuid;
		}
	}
}
