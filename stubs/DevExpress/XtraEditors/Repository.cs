// Stand-in for DevExpress.XtraEditors.Repository: the settings ("Properties") of each editor, also used as grid cell editors.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository {
	/// <summary>Settings shared by all editors. Changed tells the owning editor to apply them again.</summary>
	public class RepositoryItem : Component, ISupportInitialize {
		bool autoHeight = true, readOnly;
		BorderStyles borderStyle = BorderStyles.Default;
		readonly AppearanceObject appearance = new AppearanceObject();
		readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();
		int lockCount;
		internal event EventHandler Changed;

		public RepositoryItem() { appearance.Changed += delegate { OnChanged(); }; }

		protected void OnChanged() { if(lockCount == 0) Changed?.Invoke(this, EventArgs.Empty); }
		public void BeginInit() { lockCount++; }
		public void EndInit() { if(--lockCount <= 0) { lockCount = 0; OnChanged(); } }

		public bool AutoHeight { get { return autoHeight; } set { autoHeight = value; OnChanged(); } }
		public bool ReadOnly { get { return readOnly; } set { readOnly = value; OnChanged(); } }
		public BorderStyles BorderStyle { get { return borderStyle; } set { borderStyle = value; OnChanged(); } }
		public AppearanceObject Appearance { get { return appearance; } }
		public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
	}

	public class RepositoryItemTextEdit : RepositoryItem {
		int maxLength;
		char passwordChar;
		string nullText = "";
		readonly FormatInfo displayFormat = new FormatInfo(), editFormat = new FormatInfo();
		readonly MaskProperties mask = new MaskProperties();

		public RepositoryItemTextEdit() {
			displayFormat.Changed += delegate { OnChanged(); };
			editFormat.Changed += delegate { OnChanged(); };
			mask.Changed += delegate { OnChanged(); };
		}
		public int MaxLength { get { return maxLength; } set { maxLength = value; OnChanged(); } }
		public char PasswordChar { get { return passwordChar; } set { passwordChar = value; OnChanged(); } }
		public string NullText { get { return nullText; } set { nullText = value ?? ""; OnChanged(); } }
		public FormatInfo DisplayFormat { get { return displayFormat; } }
		public FormatInfo EditFormat { get { return editFormat; } }
		public MaskProperties Mask { get { return mask; } }
		public MaskProperties MaskData { get { return mask; } }
	}

	public class RepositoryItemMemoEdit : RepositoryItemTextEdit { }

	public class RepositoryItemButtonEdit : RepositoryItemTextEdit {
		readonly EditorButtonCollection buttons = new EditorButtonCollection();
		TextEditStyles textEditStyle = TextEditStyles.Standard;
		public RepositoryItemButtonEdit() { buttons.CollectionChanged += delegate { OnChanged(); }; }
		public EditorButtonCollection Buttons { get { return buttons; } }
		public TextEditStyles TextEditStyle { get { return textEditStyle; } set { textEditStyle = value; OnChanged(); } }
	}

	public class RepositoryItemPopupBase : RepositoryItemButtonEdit {
		public KeyShortcut CloseUpKey { get; set; }
		/// <summary>
		/// Unlike the other settings, these two setters do not raise Changed. A LookUpEdit copies
		/// PopupWidth into its list width only inside OnPropertiesChanged, so a new width set here
		/// shows only after some other setting changes. DevExpress applies the popup width whenever
		/// the popup opens.
		/// </summary>
		public int PopupWidth { get; set; }
	}

	public class RepositoryItemComboBox : RepositoryItemPopupBase {
		readonly ComboBoxItemCollection items = new ComboBoxItemCollection();
		public RepositoryItemComboBox() { items.CollectionChanged += delegate { OnChanged(); }; }
		public ComboBoxItemCollection Items { get { return items; } }
	}

	public class RepositoryItemDateEdit : RepositoryItemPopupBase {
		DefaultBoolean allowNullInput = DefaultBoolean.Default;
		readonly RepositoryItemButtonEdit vistaTimeProperties = new RepositoryItemButtonEdit();
		public RepositoryItemDateEdit() {
			DisplayFormat.FormatType = FormatType.DateTime;
			DisplayFormat.FormatString = "d";
			EditFormat.FormatType = FormatType.DateTime;
			EditFormat.FormatString = "d";
			Mask.MaskType = MaskType.DateTime;
			Mask.EditMask = "d";
		}
		public DefaultBoolean AllowNullInput { get { return allowNullInput; } set { allowNullInput = value; OnChanged(); } }
		public RepositoryItemButtonEdit VistaTimeProperties { get { return vistaTimeProperties; } }
	}

	public class RepositoryItemLookUpEdit : RepositoryItemPopupBase {
		object dataSource;
		string valueMember = "", displayMember = "";
		bool showHeader = true;
		readonly LookUpColumnInfoCollection columns = new LookUpColumnInfoCollection();
		public RepositoryItemLookUpEdit() { columns.CollectionChanged += delegate { OnChanged(); }; }
		public object DataSource { get { return dataSource; } set { dataSource = value; OnChanged(); } }
		public string ValueMember { get { return valueMember; } set { valueMember = value ?? ""; OnChanged(); } }
		public string DisplayMember { get { return displayMember; } set { displayMember = value ?? ""; OnChanged(); } }
		public LookUpColumnInfoCollection Columns { get { return columns; } }
		public bool ShowHeader { get { return showHeader; } set { showHeader = value; OnChanged(); } }
	}

	public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase {
		PopupContainerControl popupControl;
		public PopupContainerControl PopupControl { get { return popupControl; } set { popupControl = value; OnChanged(); } }
	}

	public class RepositoryItemSpinEdit : RepositoryItemButtonEdit {
		decimal minValue, maxValue;
		public RepositoryItemSpinEdit() {
			Mask.MaskType = MaskType.Numeric;
			DisplayFormat.FormatType = FormatType.Numeric;
			EditFormat.FormatType = FormatType.Numeric;
		}
		public decimal MinValue { get { return minValue; } set { minValue = value; OnChanged(); } }
		public decimal MaxValue { get { return maxValue; } set { maxValue = value; OnChanged(); } }
	}

	public class RepositoryItemCheckEdit : RepositoryItem {
		string caption = "";
		object valueChecked = true, valueUnchecked = false;
		public string Caption { get { return caption; } set { caption = value ?? ""; OnChanged(); } }
		public object ValueChecked { get { return valueChecked; } set { valueChecked = value; OnChanged(); } }
		public object ValueUnchecked { get { return valueUnchecked; } set { valueUnchecked = value; OnChanged(); } }
	}

	public class RepositoryItemProgressBar : RepositoryItem {
		int maximum = 100;
		bool showTitle;
		public int Maximum { get { return maximum; } set { maximum = value; OnChanged(); } }
		public bool ShowTitle { get { return showTitle; } set { showTitle = value; OnChanged(); } }
		public ProgressViewStyle ProgressViewStyle { get; set; }
		public Color StartColor { get; set; }
		public Color EndColor { get; set; }
	}

}

namespace DevExpress.XtraEditors.Controls {
	public class ComboBoxItemCollection : CollectionBase {
		internal event EventHandler CollectionChanged;
		public object this[int index] { get { return List[index]; } }
		public int Add(object item) { return List.Add(item); }
		protected override void OnInsertComplete(int index, object value) { CollectionChanged?.Invoke(this, EventArgs.Empty); }
		protected override void OnRemoveComplete(int index, object value) { CollectionChanged?.Invoke(this, EventArgs.Empty); }
		protected override void OnClearComplete() { CollectionChanged?.Invoke(this, EventArgs.Empty); }
	}
}
