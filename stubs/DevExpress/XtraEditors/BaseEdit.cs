// Stand-in for DevExpress.XtraEditors.BaseEdit and StyleController: an editor is a Windows Forms
// control that hosts the matching Windows Forms control and holds its value in EditValue.
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors {
	/// <summary>Appearance, border and look-and-feel shared by the editors and buttons that name it.</summary>
	public class StyleController : Component, ISupportInitialize {
		readonly AppearanceObject appearance = new AppearanceObject();
		readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();
		BorderStyles borderStyle = BorderStyles.Default, buttonsStyle = BorderStyles.Default;
		internal event EventHandler Changed;

		public StyleController() { appearance.Changed += delegate { OnChanged(); }; }
		public StyleController(IContainer container) : this() { if(container != null) container.Add(this); }
		void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }

		public AppearanceObject Appearance { get { return appearance; } }
		public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
		public BorderStyles BorderStyle { get { return borderStyle; } set { borderStyle = value; OnChanged(); } }
		public BorderStyles ButtonsStyle { get { return buttonsStyle; } set { buttonsStyle = value; OnChanged(); } }
		public void BeginInit() { }
		public void EndInit() { OnChanged(); }
	}

	/// <summary>
	/// The base of all editors. EditValue holds the value; EditValueChanging (cancelable) and
	/// EditValueChanged fire on every change. A change made by the user is written at once to the
	/// data that EditValue is bound to.
	/// </summary>
	public class BaseEdit : Control {
		readonly RepositoryItem properties;
		object editValue;
		StyleController styleController;
		Control inner;
		internal bool updatingDisplay;

		public BaseEdit() {
			properties = CreateRepositoryItem();
			properties.Changed += delegate { OnPropertiesChanged(); };
			inner = CreateInnerControl();
			inner.Dock = DockStyle.Fill;
			inner.KeyDown += delegate(object s, KeyEventArgs e) { OnKeyDown(e); };
			inner.KeyUp += delegate(object s, KeyEventArgs e) { OnKeyUp(e); };
			inner.KeyPress += delegate(object s, KeyPressEventArgs e) { OnKeyPress(e); };
			inner.Click += delegate(object s, EventArgs e) { OnClick(e); };
			inner.DoubleClick += delegate(object s, EventArgs e) { OnDoubleClick(e); };
			inner.MouseDown += delegate(object s, MouseEventArgs e) { OnMouseDown(e); };
			inner.MouseUp += delegate(object s, MouseEventArgs e) { OnMouseUp(e); };
			Controls.Add(inner);
			Size = new Size(100, 20);
			SetStyle(ControlStyles.Selectable, false);
			DataBindings.CollectionChanged += delegate { HookBoundLists(); };
		}

		protected virtual RepositoryItem CreateRepositoryItem() { return new RepositoryItem(); }
		protected virtual Control CreateInnerControl() { return new Label(); }
		internal Control Inner { get { return inner; } }

		public RepositoryItem Properties { get { return properties; } }

		/// <summary>A value that code puts in reaches the bound row, but it is not a user's edit and raises
		/// no Parse; the value a binding reads from its row is the row's already and is not written back.</summary>
		[Bindable(true)]
		public virtual object EditValue {
			get { return editValue; }
			set { ChangeEditValue(value, false, !RowHolds(value)); }
		}
		public event EventHandler EditValueChanged;
		public event ChangingEventHandler EditValueChanging;

		/// <summary>Sets the value; false when EditValueChanging cancelled it (the old value stays).</summary>
		internal bool SetEditValue(object value, bool byUser) { return ChangeEditValue(value, byUser, false); }
		bool ChangeEditValue(object value, bool byUser, bool byCode) {
			if(SameValue(value, editValue)) return true;
			ChangingEventArgs e = new ChangingEventArgs(editValue, value);
			EditValueChanging?.Invoke(this, e);
			if(e.Cancel) {
				UpdateDisplay();
				return false;
			}
			editValue = e.NewValue;
			UpdateDisplay();
			// The row has the value before the handlers run, so their changes to it can't read the old one back
			if(byUser || byCode) WriteBoundValue(byUser);
			OnEditValueChanged();
			return true;
		}
		static bool SameValue(object a, object b) {
			if(a == null || b == null) return a == b;
			return a.GetType() == b.GetType() && a.Equals(b);
		}
		protected virtual void OnEditValueChanged() { EditValueChanged?.Invoke(this, EventArgs.Empty); }

		void WriteBoundValue(bool byUser) {
			foreach(Binding b in DataBindings) {
				if(!writtenBindings.Contains(b) || b.BindingManagerBase == null || b.BindingManagerBase.Count == 0) continue;
				DataRowView row = b.BindingManagerBase.Current as DataRowView;
				if(byUser || row == null) b.WriteValue();
				else row[b.BindingMemberInfo.BindingField] = IsEmpty(editValue) ? DBNull.Value : editValue;
			}
		}

		bool RowHolds(object value) {
			foreach(Binding b in DataBindings) {
				DataRowView row = writtenBindings.Contains(b) && b.BindingManagerBase != null && b.BindingManagerBase.Count > 0 ? b.BindingManagerBase.Current as DataRowView : null;
				if(row == null) continue;
				object held = row[b.BindingMemberInfo.BindingField];
				if(IsEmpty(value) || IsEmpty(held)) return IsEmpty(value) == IsEmpty(held);
				try { return held.Equals(Convert.ChangeType(value, held.GetType())); } catch(Exception) { return false; }
			}
			return true;
		}

		static bool IsEmpty(object value) { return value == null || value == DBNull.Value || "".Equals(value); }

		/// <summary>Bindings that a user's edit writes to their row. The editor writes them itself, on a
		/// real change only, so a focus change (Mono pushes every binding on validation) writes nothing.</summary>
		readonly System.Collections.ArrayList writtenBindings = new System.Collections.ArrayList();

		readonly System.Collections.ArrayList boundTables = new System.Collections.ArrayList();

		/// <summary>Listens to the bound tables so that a change made to the bound row in code shows in the editor.</summary>
		void HookBoundLists() {
			foreach(Binding b in DataBindings) {
				if(b.DataSourceUpdateMode != DataSourceUpdateMode.Never && !writtenBindings.Contains(b)) {
					writtenBindings.Add(b);
					b.DataSourceUpdateMode = DataSourceUpdateMode.Never;
				}
				CurrencyManager cm = b.BindingManagerBase as CurrencyManager;
				System.Data.DataView view = cm != null ? cm.List as System.Data.DataView : null;
				if(view != null && view.Table != null && !boundTables.Contains(view.Table)) {
					boundTables.Add(view.Table);
					view.Table.ColumnChanged += BoundColumnChanged;
				}
			}
		}
		void BoundColumnChanged(object sender, System.Data.DataColumnChangeEventArgs e) {
			foreach(Binding b in DataBindings) {
				CurrencyManager cm = b.BindingManagerBase as CurrencyManager;
				System.Data.DataView view = cm != null ? cm.List as System.Data.DataView : null;
				if(view != null && view.Table == sender && cm.Position >= 0 && cm.Position < view.Count && view[cm.Position].Row == e.Row)
					b.ReadValue();
			}
		}
		protected override void OnBindingContextChanged(EventArgs e) {
			base.OnBindingContextChanged(e);
			HookBoundLists();
		}
		protected override void OnHandleCreated(EventArgs e) {
			base.OnHandleCreated(e);
			ApplyAppearance();
			UpdateDisplay();
		}
		protected override void Dispose(bool disposing) {
			if(disposing) {
				foreach(System.Data.DataTable table in boundTables) table.ColumnChanged -= BoundColumnChanged;
				boundTables.Clear();
			}
			base.Dispose(disposing);
		}

		/// <summary>Shows EditValue in the hosted control.</summary>
		protected virtual void UpdateDisplay() { }

		protected virtual void OnPropertiesChanged() {
			ApplyAppearance();
			UpdateDisplay();
		}

		public StyleController StyleController {
			get { return styleController; }
			set {
				if(styleController != null) styleController.Changed -= StyleControllerChanged;
				styleController = value;
				if(styleController != null) styleController.Changed += StyleControllerChanged;
				ApplyAppearance();
			}
		}
		void StyleControllerChanged(object sender, EventArgs e) { ApplyAppearance(); }

		protected virtual Color DefaultBack { get { return SystemColors.Window; } }

		/// <summary>The editor's own appearance first, then its style controller's, then the default.</summary>
		internal void ApplyAppearance() {
			AppearanceObject own = properties.Appearance;
			AppearanceObject sc = styleController != null ? styleController.Appearance : null;
			Color back = own.Options.UseBackColor ? own.BackColor : sc != null && sc.Options.UseBackColor ? sc.BackColor : DefaultBack;
			Color fore = own.Options.UseForeColor ? own.ForeColor : sc != null && sc.Options.UseForeColor ? sc.ForeColor : SystemColors.WindowText;
			Font font = own.Options.UseFont ? own.Font : sc != null && sc.Options.UseFont ? sc.Font : null;
			if(back.IsEmpty) back = DefaultBack;
			base.BackColor = back;
			inner.BackColor = back;
			inner.ForeColor = fore;
			if(font != null) inner.Font = font;
			BorderStyles border = properties.BorderStyle != BorderStyles.Default ? properties.BorderStyle : styleController != null ? styleController.BorderStyle : BorderStyles.Default;
			ApplyBorder(border);
		}
		protected virtual void ApplyBorder(BorderStyles border) { }

		public override Color BackColor {
			get { return base.BackColor; }
			set { properties.Appearance.BackColor = value; }
		}
		public override Color ForeColor {
			get { return base.ForeColor; }
			set { properties.Appearance.ForeColor = value; }
		}

		protected override void OnParentChanged(EventArgs e) {
			base.OnParentChanged(e);
			ApplyAppearance();
		}
		protected override void OnParentBackColorChanged(EventArgs e) {
			base.OnParentBackColorChanged(e);
			ApplyAppearance();
		}

		protected override void OnGotFocus(EventArgs e) {
			base.OnGotFocus(e);
			inner.Focus();
		}
	}
}
