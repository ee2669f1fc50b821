/*
 * Defines the Outlook object model's enumerations with each numeric value set explicitly rather
 * than by position, so a value read from or passed to Outlook keeps its meaning when cast between
 * int and enum. Members are listed alphabetically, not by value, so the listing says nothing about
 * numeric order; only the numbers matter, and changing one would misread Outlook's values.
 */
namespace AlteRix.PTMUtils.PTMUtilsOutlook
{
    public enum OlAttachmentType
    {
        olByReference = 4,
        olByValue = 1,
        olEmbeddeditem = 5,
        olOLE = 6
    }

    public enum OlBodyFormat
    {
        /// <summary>
        /// olFormatUnspecified is 0, so an unset OlBodyFormat reads as unspecified.
        /// </summary>
        olFormatHTML = 2,
        olFormatPlain = 1,
        olFormatRichText = 3,
        olFormatUnspecified = 0
    }

    public enum OlDisplayType
    {
        olAgent = 3,
        olDistList = 1,
        olForum = 2,
        olOrganization = 4,
        olPrivateDistList = 5,
        olRemoteUser = 6,
        /// <summary>
        /// olUser is 0, so a default OlDisplayType reads as a user even though it is listed last.
        /// </summary>
        olUser = 0
    }

    public enum OlDownloadState
    {
        /// <summary>
        /// olHeaderOnly is 0 and therefore the default state.
        /// </summary>
        olFullItem = 1,
        olHeaderOnly = 0
    }

    public enum OlEditorType
    {
        olEditorHTML = 2,
        olEditorRTF = 3,
        olEditorText = 1,
        olEditorWord = 4
    }

    public enum OlFolderDisplayMode
    {
        olFolderDisplayFolderOnly = 1,
        olFolderDisplayNoNavigation = 2,
        olFolderDisplayNormal = 0
    }

    public enum OlInspectorClose
    {
        /// <summary>
        /// olSave is 0, so a default or uninitialised OlInspectorClose saves the item rather than
        /// discarding it.
        /// </summary>
        olDiscard = 1,
        olPromptForSave = 2,
        olSave = 0
    }

    public enum OlObjectClass
    {
        /// <summary>
        /// Values are sparse, e.g. olItemProperties is 98 and olConflict is 102, so casting an
        /// arbitrary int can give a value with no named member; Enum.IsDefined tells the two apart.
        /// </summary>
        olAction = 32,
        olActions = 33,
        olAddressEntries = 21,
        olAddressEntry = 8,
        olAddressList = 7,
        olAddressLists = 20,
        olApplication = 0,
        olAppointment = 26,
        olAttachment = 5,
        olAttachments = 18,
        olConflict = 102,
        olConflicts = 103,
        olContact = 40,
        olDistributionList = 69,
        olDocument = 41,
        olException = 30,
        olExceptions = 29,
        olExplorer = 34,
        olExplorers = 60,
        olFolder = 2,
        olFolders = 15,
        olFormDescription = 37,
        olInspector = 35,
        olInspectors = 61,
        olItemProperties = 98,
        olItemProperty = 99,
        olItems = 16,
        olJournal = 42,
        olLink = 75,
        olLinks = 76,
        olMail = 43,
        olMeetingCancellation = 54,
        olMeetingRequest = 53,
        olMeetingResponseNegative = 55,
        olMeetingResponsePositive = 56,
        olMeetingResponseTentative = 57,
        olNamespace = 1,
        olNote = 44,
        olOutlookBarGroup = 66,
        olOutlookBarGroups = 65,
        olOutlookBarPane = 63,
        olOutlookBarShortcut = 68,
        olOutlookBarShortcuts = 67,
        olOutlookBarStorage = 64,
        olPages = 36,
        olPanes = 62,
        olPost = 45,
        olPropertyPages = 71,
        olPropertyPageSite = 70,
        olRecipient = 4,
        olRecipients = 17,
        olRecurrencePattern = 28,
        olReminder = 101,
        olReminders = 100,
        olRemote = 47,
        olReport = 46,
        olResults = 78,
        olSearch = 77,
        olSelection = 74,
        olSyncObject = 72,
        olSyncObjects = 73,
        olTask = 48,
        olTaskRequest = 49,
        olTaskRequestAccept = 51,
        olTaskRequestDecline = 52,
        olTaskRequestUpdate = 50,
        olUserProperties = 38,
        olUserProperty = 39,
        olView = 80,
        olViews = 79
    }

    public enum OlRemoteStatus
    {
        olMarkedForCopy = 3,
        olMarkedForDelete = 4,
        olMarkedForDownload = 2,
        olRemoteStatusNone = 0,
        olUnMarked = 1
    }

    public enum OlResponseStatus
    {
        olResponseAccepted = 3,
        olResponseDeclined = 4,
        olResponseNone = 0,
        olResponseNotResponded = 5,
        olResponseOrganized = 1,
        olResponseTentative = 2
    }

    public enum OlSensitivity
    {
        olConfidential = 3,
        /// <summary>
        /// olNormal is 0 and so the default sensitivity.
        /// </summary>
        olNormal = 0,
        olPersonal = 1,
        olPrivate = 2
    }

    public enum OlStoreType
    {
        /// <summary>
        /// olStoreDefault is 1, not 0, so default(OlStoreType) is 0, which names no member.
        /// </summary>
        olStoreANSI = 3,
        olStoreDefault = 1,
        olStoreUnicode = 2
    }

    public enum OlTrackingStatus
    {
        /// <summary>
        /// Comparisons use the numbers, not the listing: olTrackingRead is 6, above
        /// olTrackingRecallSuccess at 5, though it is listed right after olTrackingNotRead at 3.
        /// </summary>
        olTrackingDelivered = 1,
        olTrackingNone = 0,
        olTrackingNotDelivered = 2,
        olTrackingNotRead = 3,
        olTrackingRead = 6,
        olTrackingRecallFailure = 4,
        olTrackingRecallSuccess = 5,
        olTrackingReplied = 7
    }

    public enum OlUserPropertyType
    {
        olCombination = 19,
        olCurrency = 14,
        olDateTime = 5,
        olDuration = 7,
        olFormula = 18,
        olKeywords = 11,
        olNumber = 3,
        olOutlookInternal = 0,
        olPercent = 12,
        olText = 1,
        olYesNo = 6
    }

    public enum OlWindowState
    {
        /// <summary>
        /// olMaximized is 0, so a default OlWindowState means maximized, not the normal window.
        /// </summary>
        olMaximized = 0,
        olMinimized = 1,
        olNormalWindow = 2
    }
}
