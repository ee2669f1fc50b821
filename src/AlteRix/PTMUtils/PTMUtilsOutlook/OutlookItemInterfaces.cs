using System;
using System.Collections;

namespace AlteRix.PTMUtils.PTMUtilsOutlook
{
    /// <summary>
    /// The members every Outlook item shares. MailItem builds on it.
    /// </summary>
    public interface Item : Common
    {
    }

    /// <summary>
    /// The items of a folder. Add returns the new item unwrapped, so the caller wraps it in the
    /// interface that matches the OlItemType it asked for.
    /// </summary>
    public interface Items : Collection
    {
        object Add(object type);
    }

    public interface Attachment : Common
    {
    }

    public interface Inspector : Common
    {
    }

    public interface UserProperty : Common
    {
    }
}
