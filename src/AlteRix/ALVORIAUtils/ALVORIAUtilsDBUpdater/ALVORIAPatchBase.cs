using System;

using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;

namespace AlteRix.ALVORIAUtils.ALVORIAUtilsDBUpdater
{
    /// <summary>
    /// Applies every ALVORIAPatch subclass found in this assembly whose version is above the lower
    /// of the session DB version and the configured application version, then records the last
    /// applied version in SysVersion.
    /// </summary>
    public class ALVORIAPatchBase : IPTMPatches
    {
        #region IPTMPatches Members

        public void ApplyAllPatches()
        {
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();

            Type[] types = assembly.GetTypes();

            String strCompareType = typeof(ALVORIAPatch).FullName;

            decimal dbVersionIn = PTMCSession.DBVersion;
            decimal dbVersionOut = 0;
            bool bApplyVersionPatchOk = false;
            // Taking the minimum means a database older than the configured version still receives
            // the patches it lacks.
            decimal applicationVersionIn = Math.Min(dbVersionIn,PTMCSettingsProvider.Settings.ApplicationVersion); 

            System.Collections.ArrayList types2 = new System.Collections.ArrayList();
            for (int i = 0; i < types.Length; i++)
            {
                // Only direct subclasses match; a type deriving from a subclass of ALVORIAPatch
                // is skipped.
                if ((types[i].BaseType != null) && (types[i].BaseType.FullName.Equals(strCompareType)))
                {
                    types2.Add(types[i].FullName);
                }
            }

            // Patches run in ordinal order of their full type names, so names must sort in version
            // order or dbVersionOut ends up lower than the newest patch applied.
            // Sorted by patch version: the PTM and ALVORIA patch names share one namespace now.
            types2.Sort(System.Collections.Generic.Comparer<object>.Create((a, b) => ((ALVORIAPatch)assembly.CreateInstance(a.ToString(), true)).ALVORIAPatchVersion.CompareTo(((ALVORIAPatch)assembly.CreateInstance(b.ToString(), true)).ALVORIAPatchVersion)));

            for (int i = 0; i < types2.Count; i++)
            {
                ALVORIAPatch o = assembly.CreateInstance(types2[i].ToString(), true) as ALVORIAPatch;
                if ((o != null) && (o.ALVORIAPatchVersion > applicationVersionIn))
                {
                    // Holds the version of the last patch applied in sorted order, which is what
                    // gets written back.
                    dbVersionOut = o.ALVORIAPatchVersion;
                    o.ALVORIAPatchApply(null);

                    bApplyVersionPatchOk = true;
                }
            }

            if (bApplyVersionPatchOk)
            {
                PTMCSettingsProvider.Settings.ApplicationVersion = dbVersionOut;
                PTMCSettingsProvider.Settings.LatestNewMajorVersion = 0;

                PTMDBAccess pTMDBAccess = new PTMDBAccess();
                bool bCommitted = false;
                System.Data.DataTable _dt = pTMDBAccess.TableDataLoad("SysVersion", null, false);
                // Assumes SysVersion holds at least one row; an empty table throws here, outside
                // the try.
                _dt.Rows[0]["VersionNumber"] = dbVersionOut;
                try
                {
                    pTMDBAccess.TransactionStart();
                    pTMDBAccess.TableDataSave(_dt, "VersionId", null);
                    pTMDBAccess.TransactionCommit();
                    bCommitted = true;

                    // Reset to -1 after the save, so the session's stored version is not reused.
                    PTMCSession.DBVersion = -1;

                    PTMGUIControl ctrl = AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.GetResourceDef("3999");
                    ctrl.resourceID = "4000";
                    ctrl.resourceText = ctrl.resourceText.Replace("#1", PTMCSession.DBVersionFormated.ToString());
                    if (AlteRix.ALVORIAUtils.ALVORIAUtilsLicence.PTMLicensePackageType.PTMCurrentPackageType == AlteRix.ALVORIAUtils.ALVORIAUtilsLicence.PTMLicensePackageType.PTM_PACKAGE_TYPE_PRO)
                    {
                        ctrl.resourceText += " Professional";
                    }
                    else
                    {
                        ctrl.resourceText += " Regular";
                    }
                    AlteRix.PTMUtils.PTMUtilsGUI.PTMGUIDecorator.Instance.SetResourceDef(ctrl);
                }
                catch
                {
                    if (!bCommitted)
                    {
                        pTMDBAccess.TransactionRollBack();
                    }
                    throw;
                }
            }
        }

        #endregion
    }
}
