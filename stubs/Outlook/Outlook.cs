// Stand-in for Microsoft Outlook's application object (COM ProgID "Outlook.Application"), which
// can't be had here. It holds the mail folders and contact items in an XML file, serves them to
// the program's own late-bound wrappers (PTMUtilsOutlook) by member name, and has only the
// members that the program calls.
namespace Outlook
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.IO;
	using System.Runtime.InteropServices;
	using System.Xml;
	using AlteRix.PTMUtils.PTMUtilsOutlook;

	[ProgId("Outlook.Application")]
	public class Application
	{
		private static string _storeFile = Path.Combine(Path.Combine(
			Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Outlook"), "Outlook.xml");

		private NameSpace _session;

		/// <summary>The file that holds the folders and items.</summary>
		public static string StoreFile
		{
			get { return _storeFile; }
			set { _storeFile = value; }
		}

		public Application()
		{
			_session = new NameSpace();
			// Without a store file the session starts with no folders; Outlook opens the profile's
			// mail store instead.
			if (File.Exists(_storeFile))
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(_storeFile);
				foreach (XmlElement folder in doc.DocumentElement.SelectNodes("folder"))
				{
					_session.Root.Add(MAPIFolder.Load(folder, _session));
				}
			}
		}

		public NameSpace Session
		{
			get { return _session; }
		}
	}

	public class NameSpace
	{
		internal List<MAPIFolder> Root = new List<MAPIFolder>();

		/// <summary>The default folder of a kind, made on first use.</summary>
		public MAPIFolder GetDefaultFolder(OlDefaultFolders type)
		{
			foreach (MAPIFolder folder in Root)
			{
				if (folder.DefaultType == (int)type)
				{
					return folder;
				}
			}
			// The folder is made empty when the store file holds none of this kind, and it reaches
			// the file only at the next contact save; Outlook returns the profile's existing
			// folder.
			MAPIFolder made = new MAPIFolder(type.ToString().Replace("olFolder", ""), (int)type, this);
			Root.Add(made);
			return made;
		}

		internal void Save()
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(doc.CreateElement("outlook"));
			foreach (MAPIFolder folder in Root)
			{
				folder.Save(doc.DocumentElement);
			}
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(Application.StoreFile)));
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.NewLineHandling = NewLineHandling.Entitize;
			using (XmlWriter writer = XmlWriter.Create(Application.StoreFile, settings))
			{
				doc.Save(writer);
			}
		}
	}

	public class MAPIFolder
	{
		private string _name;
		private Items _items = new Items();
		private Folders _folders = new Folders();
		internal int DefaultType;
		internal NameSpace Session;

		internal MAPIFolder(string name, int defaultType, NameSpace session)
		{
			_name = name;
			DefaultType = defaultType;
			Session = session;
			_items.Folder = this;
		}

		public Items Items
		{
			get { return _items; }
		}

		public Folders Folders
		{
			get { return _folders; }
		}

		internal static MAPIFolder Load(XmlElement element, NameSpace session)
		{
			MAPIFolder folder = new MAPIFolder(element.GetAttribute("name"),
				element.HasAttribute("default") ? int.Parse(element.GetAttribute("default")) : 0, session);
			foreach (XmlElement child in element.ChildNodes)
			{
				if (child.Name == "folder")
				{
					folder._folders.List.Add(Load(child, session));
				}
				else if (child.Name == "contact")
				{
					ContactItem item = new ContactItem(folder);
					foreach (XmlElement field in child.ChildNodes)
					{
						item.Fields[field.Name] = field.InnerText;
					}
					folder._items.List.Add(item);
				}
			}
			return folder;
		}

		internal void Save(XmlElement parent)
		{
			XmlElement element = parent.OwnerDocument.CreateElement("folder");
			element.SetAttribute("name", _name);
			if (DefaultType != 0)
			{
				element.SetAttribute("default", DefaultType.ToString());
			}
			foreach (ContactItem item in _items.List)
			{
				XmlElement contact = parent.OwnerDocument.CreateElement("contact");
				foreach (KeyValuePair<string, string> field in item.Fields)
				{
					if (field.Value.Length == 0)
					{
						continue;
					}
					contact.AppendChild(parent.OwnerDocument.CreateElement(field.Key)).InnerText = field.Value;
				}
				element.AppendChild(contact);
			}
			foreach (MAPIFolder folder in _folders.List)
			{
				folder.Save(element);
			}
			parent.AppendChild(element);
		}
	}

	public class Folders : IEnumerable
	{
		internal List<MAPIFolder> List = new List<MAPIFolder>();

		public IEnumerator GetEnumerator()
		{
			return List.GetEnumerator();
		}
	}

	public class Items : IEnumerable
	{
		internal List<ContactItem> List = new List<ContactItem>();
		internal MAPIFolder Folder;

		/// <summary>A new item of the folder; it is kept once saved.</summary>
		public object Add(object type)
		{
			if ((OlItemType)type != OlItemType.olContactItem)
			{
				throw new ArgumentException("This folder takes contact items only.", "type");
			}
			return new ContactItem(Folder);
		}

		public IEnumerator GetEnumerator()
		{
			return List.ToArray().GetEnumerator();
		}
	}

	public class ContactItem
	{
		internal SortedDictionary<string, string> Fields = new SortedDictionary<string, string>();
		private MAPIFolder _folder;

		internal ContactItem(MAPIFolder folder)
		{
			_folder = folder;
		}

		public OlObjectClass Class
		{
			get { return OlObjectClass.olContact; }
		}

		public void Save()
		{
			if (!_folder.Items.List.Contains(this))
			{
				_folder.Items.List.Add(this);
			}
			// Each save rewrites the whole XML store file from every folder held in memory;
			// Outlook saves only this item.
			_folder.Session.Save();
		}

		private string Get(string name)
		{
			string value;
			return Fields.TryGetValue(name, out value) ? value : string.Empty;
		}

		private void Set(string name, string value)
		{
			Fields[name] = value == null ? string.Empty : value;
		}

		public string FileAs { get { return Get("FileAs"); } set { Set("FileAs", value); } }
		public string Profession { get { return Get("Profession"); } set { Set("Profession", value); } }
		public string Title { get { return Get("Title"); } set { Set("Title", value); } }
		public string FirstName { get { return Get("FirstName"); } set { Set("FirstName", value); } }
		public string LastName { get { return Get("LastName"); } set { Set("LastName", value); } }
		public string Initials { get { return Get("Initials"); } set { Set("Initials", value); } }
		public string BusinessTelephoneNumber { get { return Get("BusinessTelephoneNumber"); } set { Set("BusinessTelephoneNumber", value); } }
		public string MobileTelephoneNumber { get { return Get("MobileTelephoneNumber"); } set { Set("MobileTelephoneNumber", value); } }
		public string BusinessFaxNumber { get { return Get("BusinessFaxNumber"); } set { Set("BusinessFaxNumber", value); } }
		public string Email1Address { get { return Get("Email1Address"); } set { Set("Email1Address", value); } }
		public string WebPage { get { return Get("WebPage"); } set { Set("WebPage", value); } }
		public string BusinessAddressCity { get { return Get("BusinessAddressCity"); } set { Set("BusinessAddressCity", value); } }
		public string BusinessAddressState { get { return Get("BusinessAddressState"); } set { Set("BusinessAddressState", value); } }
		public string BusinessAddressCountry { get { return Get("BusinessAddressCountry"); } set { Set("BusinessAddressCountry", value); } }
		public string BusinessAddressPostalCode { get { return Get("BusinessAddressPostalCode"); } set { Set("BusinessAddressPostalCode", value); } }
		public string BusinessAddressStreet { get { return Get("BusinessAddressStreet"); } set { Set("BusinessAddressStreet", value); } }
		public string Body { get { return Get("Body"); } set { Set("Body", value); } }
	}
}
