namespace AlteRix.ALVORIAUtils.ALVORIAUtilsDBUpdater
{
	/// <summary>
	/// Summary description for IPTMPatches.
	/// </summary>
	public interface IPTMPatches
	{

		/// <summary>
		/// It takes no arguments and returns nothing, so a caller learns that a patch failed only
		/// through an exception.
		/// </summary>
		void ApplyAllPatches();
	}
}
