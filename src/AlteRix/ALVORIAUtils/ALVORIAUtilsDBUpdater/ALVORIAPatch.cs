/*
 * Base for database patches, each giving a version number and an apply step that takes untyped
 * data.
 */
using System;
using System.Windows.Forms;

namespace AlteRix.ALVORIAUtils.ALVORIAUtilsDBUpdater
{
    public abstract class ALVORIAPatch
    {
        public abstract Decimal ALVORIAPatchVersion { get; }
        public abstract void ALVORIAPatchApply(object data);
    }
}
