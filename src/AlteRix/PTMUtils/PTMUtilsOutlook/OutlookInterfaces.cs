/*
 * Describes the Outlook object model as managed interfaces. Every object derives from Common,
 * which gives it the owning Application, its Session namespace, its Parent, its OlObjectClass and
 * IDisposable; Collection adds Count, Remove and enumeration for the list types. Navigation runs
 * from Application through GetNamespace to a NameSpace, then through Folders and MAPIFolder down
 * to Items and their properties. Explorer combines an Outlook window with the events declared in
 * ExplorerEvents. Nothing here holds state or logic; behaviour comes from whatever implements
 * these interfaces.
 */
using System;
using System.Collections;

namespace AlteRix.PTMUtils.PTMUtilsOutlook
{
    /// <summary>
    /// Every returned wrapper, including Application and Session here, is itself IDisposable, so
    /// each object obtained along a chain of property reads is disposable in its own right.
    /// </summary>
    public interface Common : IDisposable
    {
        Application Application { get; }
        NameSpace Session { get; }
        object Parent { get; }
        OlObjectClass Class { get; }
    }

    /// <summary>
    /// Enumeration yields untyped objects through IEnumerable; Remove takes a position, and Links
    /// adds a second Remove that takes an object key.
    /// </summary>
    public interface Collection : Common, IEnumerable
    {
        int Count { get; }
        void Remove(int index);
    }

    public interface AddressEntry : Common
    {
        string Address { get; set; }
        OlDisplayType DisplayType { get; }
        string ID { get; }
        /// <summary>
        /// Returns another AddressEntry, so a chain of managers can be followed by repeated reads.
        /// </summary>
        AddressEntry Manager { get; }
        object MAPIOBJECT { get; set; }
        string Name { get; set; }
        string Type { get; set; }
        void Delete();
        void Details(object HWnd);
        string GetFreeBusy(DateTime Start, int MinPerChar, object CompleteFormat);
        void Update(object MakePermanent, object Refresh);
        void UpdateFreeBusy();
    }

    /// <summary>
    /// Marked with the ProgID under which Outlook registers its application object, the starting
    /// point for every other object in this file.
    /// </summary>
    [ComProgId("Outlook.Application")]
    public interface Application : Common
    {
        string Name { get; }
        Explorer ActiveExplorer();
        Explorers Explorers { get; }
        string Version { get; }
        Inspector ActiveInspector();
        /// <summary>
        /// Returns object, so the caller casts the result to the interface matching the requested
        /// item type, such as MailItem or ContactItem.
        /// </summary>
        object CreateItem(OlItemType ItemType);
        object CreateItemFromTemplate(string TemplatePath, object InFolder);
        object CreateObject(string ObjectName);
        /// <summary>
        /// Outlook's object model accepts only "MAPI" as the namespace type.
        /// </summary>
        NameSpace GetNamespace(string Type);
        void Quit();
    }

    public interface Attachments : Collection
    {
        Attachment Add(object source, object type, object position, object displayName);
    }

    /// <summary>
    /// These are separate delegate types because the matching dispatch methods in
    /// UCOMIExplorerEvents pass a target folder or view and a by-reference cancel flag, unlike the
    /// six plain EventHandler events.
    /// </summary>
    public delegate void BeforeFolderSwitchEventHandler(object sender, BeforeFolderSwitchEventArgs e);
    public delegate void BeforeViewSwitchEventHandler(object sender, BeforeViewSwitchEventArgs e);

    /// <summary>
    /// Unlike MailItem, this does not derive from Item, so it repeats item members such as Body,
    /// Save and Close itself. Most contact fields are read-only here; only those with a setter,
    /// such as FirstName, LastName, Email1Address and the business address parts, can be written
    /// through this interface.
    /// </summary>
    public interface ContactItem : Common
    {
        string BillingInformation { get; }
        string Body { get; set; }
        string Categories { get; }
        string Companies { get; }
        DateTime CreationTime { get; }
        string EntryID { get; }
        Inspector GetInspector { get; }
        DateTime LastModificationTime { get; }
        object MAPIOBJECT { get; }
        string MessageClass { get; }
        string Mileage { get; }
        bool NoAging { get; }
        int OutlookInternalVersion { get; }
        string OutlookVersion { get; }
        bool Saved { get; }
        OlSensitivity Sensitivity { get; }
        int Size { get; }
        string Subject { get; }
        bool UnRead { get; }
        UserProperties UserProperties { get; }
        void Close(OlInspectorClose SaveMode);
        object Copy();
        void Delete();
        void Display(object Modal);
        /// <summary>
        /// Returns object, the moved item, which the caller casts before further use.
        /// </summary>
        object Move(MAPIFolder DestFldr);
        void PrintOut();
        void Save();
        void SaveAs(string Path, object Type);
        string Account { get; }
        DateTime Anniversary { get; }
        string AssistantName { get; }
        string AssistantTelephoneNumber { get; }
        DateTime Birthday { get; }
        string Business2TelephoneNumber { get; }
        string BusinessAddress { get; }
        string BusinessAddressCity { get; set; }
        string BusinessAddressCountry { get; set; }
        string BusinessAddressPostalCode { get; set; }
        string BusinessAddressPostOfficeBox { get; }
        string BusinessAddressState { get; set; }
        string BusinessAddressStreet { get; set; }
        string BusinessFaxNumber { get; set; }
        string BusinessHomePage { get; }
        string BusinessTelephoneNumber { get; set; }
        string CallbackTelephoneNumber { get; }
        string CarTelephoneNumber { get; }
        string Children { get; }
        string CompanyAndFullName { get; }
        string CompanyLastFirstNoSpace { get; }
        string CompanyLastFirstSpaceOnly { get; }
        string CompanyMainTelephoneNumber { get; }
        string CompanyName { get; }
        string ComputerNetworkName { get; }
        string CustomerID { get; }
        string Department { get; }
        string Email1Address { get; set; }
        string Email1AddressType { get; }
        string Email1DisplayName { get; }
        string Email1EntryID { get; }
        string Email2Address { get; }
        string Email2AddressType { get; }
        string Email2DisplayName { get; }
        string Email2EntryID { get; }
        string Email3Address { get; }
        string Email3AddressType { get; }
        string Email3DisplayName { get; }
        string Email3EntryID { get; }
        string FileAs { get; set; }
        string FirstName { get; set; }
        string FTPSite { get; }
        string FullName { get; }
        string FullNameAndCompany { get; }
        string GovernmentIDNumber { get; }
        string Hobby { get; }
        string Home2TelephoneNumber { get; }
        string HomeAddress { get; }
        string HomeAddressCity { get; }
        string HomeAddressCountry { get; }
        string HomeAddressPostalCode { get; }
        string HomeAddressPostOfficeBox { get; }
        string HomeAddressState { get; }
        string HomeAddressStreet { get; }
        string HomeFaxNumber { get; }
        string HomeTelephoneNumber { get; }
        string Initials { get; set; }
        string InternetFreeBusyAddress { get; }
        string ISDNNumber { get; }
        string JobTitle { get; }
        bool Journal { get; }
        string Language { get; }
        string LastFirstAndSuffix { get; }
        string LastFirstNoSpace { get; }
        string LastFirstNoSpaceCompany { get; }
        string LastFirstSpaceOnly { get; }
        string LastFirstSpaceOnlyCompany { get; }
        string LastName { get; set; }
        string LastNameAndFirstName { get; }
        string MailingAddress { get; }
        string MailingAddressCity { get; }
        string MailingAddressCountry { get; }
        string MailingAddressPostalCode { get; }
        string MailingAddressPostOfficeBox { get; }
        string MailingAddressState { get; }
        string MailingAddressStreet { get; }
        string ManagerName { get; }
        string MiddleName { get; }
        string MobileTelephoneNumber { get; set; }
        string NetMeetingAlias { get; }
        string NetMeetingServer { get; }
        string NickName { get; }
        string OfficeLocation { get; }
        string OrganizationalIDNumber { get; }
        string OtherAddress { get; }
        string OtherAddressCity { get; }
        string OtherAddressCountry { get; }
        string OtherAddressPostalCode { get; }
        string OtherAddressPostOfficeBox { get; }
        string OtherAddressState { get; }
        string OtherAddressStreet { get; }
        string OtherFaxNumber { get; }
        string OtherTelephoneNumber { get; }
        string PagerNumber { get; }
        string PersonalHomePage { get; }
        string PrimaryTelephoneNumber { get; }
        string Profession { get; set; }
        string RadioTelephoneNumber { get; }
        string ReferredBy { get; }
        string Spouse { get; }
        string Suffix { get; }
        string TelexNumber { get; }
        string Title { get; set; }
        string TTYTDDTelephoneNumber { get; }
        string User1 { get; }
        string User2 { get; }
        string User3 { get; }
        string User4 { get; }
        string UserCertificate { get; }
        string WebPage { get; set; }
        string YomiCompanyName { get; }
        string YomiFirstName { get; }
        string YomiLastName { get; }
        Links Links { get; }
        ItemProperties ItemProperties { get; }
        string LastFirstNoSpaceAndSuffix { get; }
        /// <summary>
        /// Write-only: the value can be set but not read back through this interface.
        /// </summary>
        string IMAddress { set; }
        bool HasPicture { get; }
    }

    /// <summary>
    /// Explorer inherits ExplorerEvents, so handlers are attached directly on the Explorer object.
    /// </summary>
    public interface Explorer : Common, ExplorerEvents
    {
        string Caption { get; }
        MAPIFolder CurrentFolder { get; }
        void Close();
        void Display();
        void Activate();
    }

    /// <summary>
    /// Carries the same interface GUID as UCOMIExplorerEvents and names ExplorerEventSink as the
    /// sink type for these managed events.
    /// </summary>
    [ComEvents(typeof(ExplorerEventSink), "0006304F-0000-0000-C000-000000000046")]
    public interface ExplorerEvents
    {
        event EventHandler Activated;
        event EventHandler Closed;
        event EventHandler Deactivated;
        event EventHandler FolderSwitch;
        event EventHandler SelectionChange;
        event EventHandler ViewSwitch;
        event BeforeFolderSwitchEventHandler BeforeFolderSwitch;
        event BeforeViewSwitchEventHandler BeforeViewSwitch;
    }

    public interface Explorers : Collection
    {
        /// <summary>
        /// Indexed by int, while the other indexed collections here take object keys.
        /// </summary>
        Explorer this[int index] { get; }
        Explorer Add(MAPIFolder folder, OlFolderDisplayMode mode);
    }

    public interface Folders : Collection
    {
        /// <summary>
        /// The key is object, so the caller passes whatever the underlying collection accepts, such
        /// as a position or a folder name.
        /// </summary>
        MAPIFolder this[object index] { get; }
        MAPIFolder GetFirst();
    }

    public interface ItemProperties : Collection
    {
        ItemProperty this[object Index] { get; }
        ItemProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields, object DisplayFormat);
    }

    public interface ItemProperty : Common
    {
        string Formula { get; set; }
        string Name { get; }
        OlUserPropertyType Type { get; }
        string ValidationFormula { get; }
        string ValidationText { get; }
        /// <summary>
        /// Value is untyped; Type gives the OlUserPropertyType needed to interpret it, e.g. olYesNo
        /// for a bool or olDateTime for a date.
        /// </summary>
        object Value { get; set; }
        void Delete();
        bool IsUserProperty { get; }
    }

    public interface Link : Common
    {
        string Name { get; }
        /// <summary>
        /// Type tells which OlObjectClass Item holds, so Item can be cast accordingly.
        /// </summary>
        OlObjectClass Type { get; }
        object Item { get; }
    }

    public interface Links : Collection
    {
        Link this[object Index] { get; }
        Link Add(object Item);
        /// <summary>
        /// Overloads the inherited Remove(int): an int argument binds to that one as the exact
        /// match, while any other key goes to this object overload.
        /// </summary>
        void Remove(object Index);
    }

    /// <summary>
    /// Folders gives the subfolders, so a folder tree is walked by recursing through Folders and
    /// each MAPIFolder's own Folders.
    /// </summary>
    public interface MAPIFolder : Common
    {
        Folders Folders { get; }
        void Display();
        string FullFolderPath { get; }
        Items Items { get; }
    }

    /// <summary>
    /// Forward and Reply each return a new MailItem rather than changing this one.
    /// </summary>
    public interface MailItem : Item, Common
    {
        MailItem Forward();
        MailItem Reply();
    }

    public interface NameSpace : Common
    {
        Folders Folders { get; }
        MAPIFolder GetDefaultFolder(OlDefaultFolders type);
        /// <summary>
        /// GetFolderFromID and GetItemFromID turn stored EntryID strings, such as
        /// ContactItem.EntryID, back into the folder or item they came from.
        /// </summary>
        MAPIFolder GetFolderFromID(string EntryIDFolder, object EntryIDStore);
        object GetItemFromID(string EntryIDItem, object EntryIDStore);
        MAPIFolder GetSharedDefaultFolder(Recipient Recipient, OlDefaultFolders FolderType);
        void Logoff();
        void Logon(object Profile, object Password, object ShowDialog, object NewSession);
        MAPIFolder PickFolder();
        void RefreshRemoteHeaders();
        SyncObjects SyncObjects { get; }
        void AddStore(object Store);
        void RemoveStore(MAPIFolder Folder);
        bool Offline { get; }
        void Dial(object ContactItem);
        object MAPIOBJECT { get; }
        void AddStoreEx(object Store, OlStoreType Type);
    }

    public interface Recipient : Common
    {
        string Address { get; }
        AddressEntry AddressEntry { get; set; }
        string AutoResponse { get; set; }
        OlDisplayType DisplayType { get; }
        string EntryID { get; }
        int Index { get; }
        OlResponseStatus MeetingResponseStatus { get; }
        string Name { get; }
        /// <summary>
        /// Resolved reports whether the recipient matched an address; Resolve attempts the match
        /// and returns the outcome.
        /// </summary>
        bool Resolved { get; }
        OlTrackingStatus TrackingStatus { get; set; }
        DateTime TrackingStatusTime { get; set; }
        int Type { get; set; }
        void Delete();
        string FreeBusy(DateTime Start, int MinPerChar, object CompleteFormat);
        bool Resolve();
    }

    public interface SyncObject : Common
    {
        string Name { get; }
        void Start();
        void Stop();
    }

    public interface SyncObjects : Collection
    {
        SyncObject this[object Index] { get; }
        SyncObject AppFolders { get; }
    }

    public interface UserProperties : Collection
    {
        UserProperty this[object index] { get; }
        UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields, object DisplayFormat);
        UserProperty Find(string Name, object Custom);
    }
}
