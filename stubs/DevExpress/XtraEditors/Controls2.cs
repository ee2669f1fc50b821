// Stand-in for DevExpress.XtraEditors.CheckEdit (on a CheckBox), ProgressBarControl (on a ProgressBar),
// SimpleButton (a Button), ListBoxControl (a ListBox) and CheckedListBoxControl (a CheckedListBox).
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors {
	/// <summary>A check box: EditValue is ValueChecked or ValueUnchecked (true/false), Checked follows it, Text is Properties.Caption.</summary>
	public class CheckEdit : BaseEdit {
		public CheckEdit() {
			CheckBox box = (CheckBox)Inner;
			box.CheckedChanged += delegate {
				if(updatingDisplay) return;
				if(Properties.ReadOnly) { UpdateDisplay(); return; }
				SetEditValue(box.Checked ? Properties.ValueChecked : Properties.ValueUnchecked, true);
			};
			base.EditValue = false;
		}
		protected override Control CreateInnerControl() { return new CheckBox(); }
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemCheckEdit(); }
		public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)base.Properties; } }
		protected override Color DefaultBack { get { return Parent != null ? Parent.BackColor : SystemColors.Control; } }

		public event EventHandler CheckedChanged;
		public event EventHandler CheckStateChanged;

		bool IsChecked(object value) {
			if(value == null || value == DBNull.Value) return false;
			if(Equals(value, Properties.ValueChecked)) return true;
			if(Equals(value, Properties.ValueUnchecked)) return false;
			try { return Convert.ToBoolean(value); } catch(FormatException) { return false; } catch(InvalidCastException) { return false; }
		}

		public bool Checked {
			get { return IsChecked(EditValue); }
			set { EditValue = value ? Properties.ValueChecked : Properties.ValueUnchecked; }
		}

		bool shownChecked;
		protected override void UpdateDisplay() {
			CheckBox box = (CheckBox)Inner;
			bool isChecked = IsChecked(EditValue);
			updatingDisplay = true;
			try { box.Checked = isChecked; } finally { updatingDisplay = false; }
			if(isChecked != shownChecked) {
				shownChecked = isChecked;
				CheckedChanged?.Invoke(this, EventArgs.Empty);
				CheckStateChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		protected override void OnPropertiesChanged() {
			Inner.Text = Properties.Caption;
			base.OnPropertiesChanged();
		}

		public override string Text {
			get { return Properties.Caption; }
			set { Properties.Caption = value; }
		}
	}

	/// <summary>A progress bar whose EditValue is the position between 0 and Properties.Maximum.</summary>
	public class ProgressBarControl : BaseEdit {
		protected override Control CreateInnerControl() { return new ProgressBar(); }
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemProgressBar(); }
		public new RepositoryItemProgressBar Properties { get { return (RepositoryItemProgressBar)base.Properties; } }

		protected override void UpdateDisplay() {
			ProgressBar bar = (ProgressBar)Inner;
			RepositoryItemProgressBar p = Properties;
			// The bar's minimum stays at the Windows Forms default of 0 in this stub, unlike
			// DevExpress, where it comes from Properties.Minimum.
			bar.Maximum = Math.Max(0, p.Maximum);
			int pos = 0;
			if(EditValue != null && EditValue != DBNull.Value) pos = Convert.ToInt32(EditValue);
			bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, pos));
			bar.Style = p.ProgressViewStyle == ProgressViewStyle.Solid ? ProgressBarStyle.Continuous : ProgressBarStyle.Blocks;
			// The bar gets one colour here: EndColor when set, otherwise StartColor, and an
			// EndColor without a StartColor is ignored; the DevExpress progress bar instead blends
			// StartColor into EndColor.
			if(!p.StartColor.IsEmpty) bar.ForeColor = p.EndColor.IsEmpty ? p.StartColor : p.EndColor;
		}
	}

	/// <summary>A push button showing its Text and Image, styled by its Appearance or its StyleController.</summary>
	public class SimpleButton : Button {
		readonly AppearanceObject appearance = new AppearanceObject();
		readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();
		StyleController styleController;
		BorderStyles buttonStyle = BorderStyles.Default;

		public SimpleButton() {
			appearance.Changed += delegate { ApplyStyle(); };
			TextImageRelation = TextImageRelation.ImageBeforeText;
		}

		public AppearanceObject Appearance { get { return appearance; } }
		public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
		public BorderStyles ButtonStyle { get { return buttonStyle; } set { buttonStyle = value; ApplyStyle(); } }

		public StyleController StyleController {
			get { return styleController; }
			set {
				if(styleController != null) styleController.Changed -= StyleControllerChanged;
				styleController = value;
				if(styleController != null) styleController.Changed += StyleControllerChanged;
				ApplyStyle();
			}
		}
		void StyleControllerChanged(object sender, EventArgs e) { ApplyStyle(); }

		void ApplyStyle() {
			AppearanceObject sc = styleController != null ? styleController.Appearance : null;
			if(appearance.Options.UseBackColor) BackColor = appearance.BackColor;
			else if(sc != null && sc.Options.UseBackColor) BackColor = sc.BackColor;
			if(appearance.Options.UseForeColor) ForeColor = appearance.ForeColor;
			else if(sc != null && sc.Options.UseForeColor) ForeColor = sc.ForeColor;
			if(appearance.Options.UseFont) Font = appearance.Font;
			else if(sc != null && sc.Options.UseFont) Font = sc.Font;
			BorderStyles style = buttonStyle != BorderStyles.Default ? buttonStyle : sc != null ? styleController.ButtonsStyle : BorderStyles.Default;
			FlatStyle = style == BorderStyles.Style3D || style == BorderStyles.Default ? FlatStyle.Standard : FlatStyle.Flat;
			if(FlatStyle == FlatStyle.Flat) {
				Color border = appearance.Options.UseBorderColor ? appearance.BorderColor : sc != null && sc.Options.UseBorderColor ? sc.BorderColor : SystemColors.ControlDark;
				FlatAppearance.BorderColor = border;
				FlatAppearance.BorderSize = style == BorderStyles.NoBorder ? 0 : 1;
			}
			if(appearance.TextOptions.HAlignment != HorzAlignment.Default) TextAlign = appearance.TextOptions.ToContentAlignment();
			if(Image != null) ImageAlign = ContentAlignment.MiddleLeft;
		}

		protected override void OnParentChanged(EventArgs e) {
			base.OnParentChanged(e);
			ApplyStyle();
		}
	}

	public class ListBoxControl : ListBox, ISupportInitialize {
		StyleController styleController;
		public StyleController StyleController {
			get { return styleController; }
			set {
				if(styleController != null) styleController.Changed -= StyleControllerChanged;
				styleController = value;
				if(value != null) value.Changed += StyleControllerChanged;
				StyleControllerChanged(this, EventArgs.Empty);
			}
		}
		void StyleControllerChanged(object sender, EventArgs e) { if(styleController != null) styleController.Appearance.ApplyTo(this); }
		public void BeginInit() { }
		public void EndInit() { }

		/// <summary>A list bound to a data source has its first row selected; Mono's list drops the
		/// selection when its display or value member changes.</summary>
		protected override void OnDataSourceChanged(EventArgs e) { base.OnDataSourceChanged(e); SelectFirst(); }
		protected override void OnDisplayMemberChanged(EventArgs e) { base.OnDisplayMemberChanged(e); SelectFirst(); }
		protected override void OnValueMemberChanged(EventArgs e) { base.OnValueMemberChanged(e); SelectFirst(); }
		void SelectFirst() { if(DataSource != null && SelectedIndex < 0 && Items.Count > 0) SelectedIndex = 0; }
	}

	/// <summary>A checked list box whose Items are CheckedListBoxItems; their check state shows in the list.</summary>
	public class CheckedListBoxControl : CheckedListBox, ISupportInitialize {
		public class CheckedListBoxItemCollection : CollectionBase {
			readonly CheckedListBoxControl owner;
			internal CheckedListBoxItemCollection(CheckedListBoxControl owner) { this.owner = owner; }
			public CheckedListBoxItem this[int index] {
				get {
					CheckedListBoxItem item = (CheckedListBoxItem)List[index];
					item.CheckState = owner.GetItemCheckState(index);
					return item;
				}
			}
			public int Add(CheckedListBoxItem item) { return List.Add(item); }
			protected override void OnInsertComplete(int index, object value) {
				CheckedListBoxItem item = (CheckedListBoxItem)value;
				owner.BaseItems.Insert(index, item);
				owner.SetItemCheckState(index, item.CheckState);
			}
			protected override void OnRemoveComplete(int index, object value) { owner.BaseItems.RemoveAt(index); }
			protected override void OnClearComplete() { owner.BaseItems.Clear(); }
		}

		readonly CheckedListBoxItemCollection items;
		public CheckedListBoxControl() { items = new CheckedListBoxItemCollection(this); }
		internal ObjectCollection BaseItems { get { return base.Items; } }
		public new CheckedListBoxItemCollection Items { get { return items; } }
		public int ItemCount { get { return base.Items.Count; } }
		public void BeginInit() { }
		public void EndInit() { }
	}
}
