namespace AlteRix.PTMUtils.PTMUtilsOutlook
{
	using System;

	/// <summary>
	/// Starts, or connects to, Outlook.
	/// </summary>
	public sealed class OutlookApplication
	{
		private OutlookApplication()
		{
		}

		/// <summary>
		/// Creates the Outlook application object, wrapped in the Application interface.
		/// </summary>
		public static Application Create()
		{
			return (Application)COMWrapper.CreateInstance(typeof(Application));
		}
	}
}
