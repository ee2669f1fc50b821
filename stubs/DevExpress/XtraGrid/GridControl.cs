// Stand-in for DevExpress.XtraGrid.GridControl (DevExpress XtraGrid): a grid control built on
// Windows Forms that shows the rows of its data source through its main view, with its views,
// level tree and repository of cell editors.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
	public class GridControl : UserControl, ISupportInitialize
	{
		private BaseView m_mainView;
		private object m_dataSource;
		private string m_dataMember = "";
		private readonly List<BaseView> m_views = new List<BaseView>();
		private readonly GridLevelTree m_levelTree;
		private readonly Collection<RepositoryItem> m_repository = new Collection<RepositoryItem>();
		private readonly GridControlNavigator m_navigator = new GridControlNavigator();
		private readonly HashSet<Control> m_hooked = new HashSet<Control>();

		public GridControl()
		{
			m_levelTree = new GridLevelTree(this);
			BorderStyle = BorderStyle.FixedSingle;
		}

		public GridControlNavigator EmbeddedNavigator { get { return m_navigator; } }
		public List<BaseView> Views { get { return m_views; } }
		public List<BaseView> ViewCollection { get { return m_views; } }
		public GridLevelTree LevelTree { get { return m_levelTree; } }
		public Collection<RepositoryItem> RepositoryItems { get { return m_repository; } }
		/// <summary>
		/// Always returns the main view in this stub. In XtraGrid this is whichever view has
		/// keyboard focus, which can be a detail view opened through the level tree.
		/// </summary>
		public BaseView KeyboardFocusView { get { return MainView; } }

		/// <summary>
		/// Both methods do nothing here, so property changes made between them take effect at once.
		/// XtraGrid instead holds back layout and data updates until EndInit.
		/// </summary>
		public void BeginInit() { }
		public void EndInit() { }

		// The view that shows the data; a grid view is made when none is given.
		public BaseView MainView
		{
			get
			{
				if (m_mainView == null) MainView = new GridView();
				return m_mainView;
			}
			set
			{
				if (value == m_mainView) return;
				BaseView old = m_mainView;
				if (old != null)
				{
					if (old is ColumnView) ((ColumnView)old).Unbind();
					if (old.ViewControl != null) Controls.Remove(old.ViewControl);
				}
				m_mainView = value;
				if (value == null) return;
				value.GridControl = this;
				if (!m_views.Contains(value)) m_views.Add(value);
				Control c = value.ViewControl;
				if (c != null)
				{
					c.Dock = DockStyle.Fill;
					Controls.Add(c);
					if (m_hooked.Add(value.InputControl)) HookViewControl(value.InputControl);
				}
				value.DataChanged();
			}
		}

		public object DataSource
		{
			get { return m_dataSource; }
			set
			{
				m_dataSource = value;
				if (m_mainView != null || value != null) MainView.DataChanged();
			}
		}

		// The table of a DataSet source that the grid shows; the code sets none.
		internal string DataMember
		{
			get { return m_dataMember; }
		}

		protected override void OnBindingContextChanged(EventArgs e)
		{
			base.OnBindingContextChanged(e);
			if (m_mainView != null && m_dataSource != null) m_mainView.DataChanged();
		}

		// Focus given to the grid goes on to its view's control.
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			if (m_mainView != null && m_mainView.InputControl != null && m_mainView.InputControl.CanFocus) m_mainView.InputControl.Focus();
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			if (m_mainView != null) m_mainView.ApplyAppearance();
			base.OnLayout(e);
		}

		// The view's control hands its mouse and key events on as the grid's own.
		private void HookViewControl(Control c)
		{
			c.MouseDown += (s, e) => OnMouseDown(Translate(c, e));
			c.MouseUp += (s, e) => OnMouseUp(Translate(c, e));
			c.MouseClick += (s, e) => OnClick(Translate(c, e));
			c.MouseDoubleClick += (s, e) => OnDoubleClick(Translate(c, e));
			c.KeyDown += (s, e) => OnKeyDown(e);
			c.KeyUp += (s, e) => OnKeyUp(e);
			c.KeyPress += (s, e) => OnKeyPress(e);
		}

		private DXMouseEventArgs Translate(Control c, MouseEventArgs e)
		{
			System.Drawing.Point p = PointToClient(c.PointToScreen(e.Location));
			return new DXMouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
		}
	}

	public class GridControlNavigator
	{
		public string Name { get; set; }
	}

	public class GridLevelTree
	{
		private readonly GridLevelNodeCollection m_nodes;

		internal GridLevelTree(GridControl grid)
		{
			m_nodes = new GridLevelNodeCollection(grid);
		}

		public GridLevelNodeCollection Nodes { get { return m_nodes; } }
	}

	public class GridLevelNode
	{
		internal GridLevelNode(string relationName, BaseView template)
		{
			RelationName = relationName;
			LevelTemplate = template;
		}

		internal string RelationName { get; private set; }
		public BaseView LevelTemplate { get; private set; }
	}

	public class GridLevelNodeCollection
	{
		private readonly GridControl m_grid;
		private readonly List<GridLevelNode> m_nodes = new List<GridLevelNode>();

		internal GridLevelNodeCollection(GridControl grid)
		{
			m_grid = grid;
		}

		public GridLevelNode this[string relationName]
		{
			get { return m_nodes.Find(n => n.RelationName == relationName); }
		}

		public bool Contains(string relationName)
		{
			return this[relationName] != null;
		}

		public GridLevelNode Add(string relationName, BaseView template)
		{
			GridLevelNode node = new GridLevelNode(relationName, template);
			template.GridControl = m_grid;
			if (!m_grid.Views.Contains(template)) m_grid.Views.Add(template);
			m_nodes.Add(node);
			return node;
		}
	}
}
