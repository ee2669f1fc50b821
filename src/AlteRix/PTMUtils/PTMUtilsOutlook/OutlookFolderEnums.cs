namespace AlteRix.PTMUtils.PTMUtilsOutlook
{
    /// <summary>
    /// Passed to the mail client as a number, so the values must not change.
    /// </summary>
    public enum OlDefaultFolders
    {
        olFolderContacts = 10
    }

    public enum OlItemType
    {
        olContactItem = 2
    }
}
