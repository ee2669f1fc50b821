/*
 * Patch reporting version 7.4700 whose apply step is empty, so running it changes neither schema
 * nor data.
 */
namespace AlteRix.ALVORIAUtils.ALVORIAUtilsDBUpdater
{
    class PTMUtilsDBPatch0007_4700 : ALVORIAPatch
    {
        override public decimal ALVORIAPatchVersion
        {
            get { return m_version; }
        }

        override public void ALVORIAPatchApply(object data)
        {
        }

        private decimal m_version = 7.4700m;
    }
}
