// Stand-in for DevExpress.XtraGrid.Views.Card.CardView (DevExpress XtraGrid): the card view, which
// draws one card per row (a caption and the shown columns' captions and values) and moves its
// focused card by mouse and arrow keys.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Card
{
	/// <summary>
	/// Lays out one card for each row handle in order, in fixed-width cells that fill each line
	/// from left to right, and draws them on a private panel. The panel scrolls vertically, keeps
	/// the focused card in view, and turns clicks and arrow keys into FocusedRowHandle changes.
	/// </summary>
	public class CardOptionsView
	{
		public CardOptionsView()
		{
			ShowLines = ShowCardCaption = true;
		}

		public bool ShowLines { get; set; }
		public bool ShowCardCaption { get; set; }
	}

	public class CardOptionsBehavior
	{
		public bool AutoHorzWidth { get; set; }
	}

	public class CardView : ColumnView
	{
		private const int Gap = 8, CardWidth = 220, Pad = 3;
		private readonly CardOptionsView m_optionsView = new CardOptionsView();
		private readonly CardOptionsBehavior m_optionsBehavior = new CardOptionsBehavior();
		private readonly CardPanel m_panel;

		public CardView()
		{
			MaximumCardColumns = -1;
			CardCaptionFormat = "Record N {0}";
			m_panel = new CardPanel(this);
		}

		public CardOptionsView OptionsView { get { return m_optionsView; } }
		public CardOptionsBehavior OptionsBehavior { get { return m_optionsBehavior; } }
		public int MaximumCardColumns { get; set; }
		// {0} is the card's number, {1}, {2}... the display texts of Columns[0], Columns[1]...
		public string CardCaptionFormat { get; set; }

		internal override Control ViewControl { get { return m_panel; } }

		internal override void OnColumnsChanged() { m_panel.Relayout(); }
		internal override void OnRowsChanged() { m_panel.Relayout(); }
		internal override void OnRowValueChanged(int rowHandle) { m_panel.Invalidate(); }
		internal override void OnFocusedRowShown() { m_panel.ShowFocused(); }
		internal override void ApplyAppearance() { m_panel.Invalidate(); }

		private int LineHeight { get { return m_panel.Font.Height + 2; } }

		private int CardsPerLine
		{
			get
			{
				int fit = Math.Max(1, (m_panel.ClientSize.Width - SystemInformation.VerticalScrollBarWidth - Gap) / (CardWidth + Gap));
				return MaximumCardColumns > 0 ? Math.Min(fit, MaximumCardColumns) : fit;
			}
		}

		private Size CardSize
		{
			get
			{
				int w = CardWidth;
				if (m_optionsBehavior.AutoHorzWidth) w = Math.Max(CardWidth, (m_panel.ClientSize.Width - SystemInformation.VerticalScrollBarWidth - Gap) / CardsPerLine - Gap);
				int lines = Columns.VisibleColumns.Count + (m_optionsView.ShowCardCaption ? 1 : 0);
				return new Size(w, lines * LineHeight + 2 * Pad);
			}
		}

		private Rectangle CardBounds(int rowHandle)
		{
			Size s = CardSize;
			int per = CardsPerLine;
			return new Rectangle(Gap + (rowHandle % per) * (s.Width + Gap), Gap + (rowHandle / per) * (s.Height + Gap), s.Width, s.Height);
		}

		private string CardCaption(int rowHandle)
		{
			object[] args = new object[Columns.Count + 1];
			args[0] = rowHandle + 1;
			for (int i = 0; i < Columns.Count; i++) args[i + 1] = GetDisplayText(rowHandle, Columns[i]);
			try { return string.Format(CardCaptionFormat ?? "", args); }
			catch (FormatException) { return CardCaptionFormat; }
		}

		private static Color Pick(AppearanceObject a, bool back, Color fallback)
		{
			if (a == null) return fallback;
			Color c = back ? a.BackColor : a.ForeColor;
			return c.IsEmpty ? fallback : c;
		}

		private void Paint(Graphics g, Point scroll)
		{
			g.Clear(Pick(Appearance.Find("EmptySpace"), true, SystemColors.AppWorkspace));
			List<GridColumn> shown = Columns.VisibleColumns;
			int lh = LineHeight;
			for (int h = 0; h < RowCount; h++)
			{
				Rectangle r = CardBounds(h);
				r.Offset(scroll);
				if (r.Bottom < 0 || r.Top > m_panel.ClientSize.Height) continue;
				bool focused = h == FocusedRowHandle;
				g.FillRectangle(SystemBrushes.Window, r);
				int y = r.Top + Pad;
				if (m_optionsView.ShowCardCaption)
				{
					AppearanceObject ca = Appearance.Find(focused ? "FocusedCardCaption" : "CardCaption");
					Rectangle cr = new Rectangle(r.Left, r.Top, r.Width, lh + Pad);
					using (Brush b = new SolidBrush(Pick(ca, true, focused ? SystemColors.Highlight : SystemColors.Control)))
						g.FillRectangle(b, cr);
					TextRenderer.DrawText(g, CardCaption(h), ca != null && ca.Options.UseFont ? ca.Font : m_panel.Font, cr,
						Pick(ca, false, focused ? SystemColors.HighlightText : SystemColors.ControlText), TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
					y += lh;
				}
				AppearanceObject fa = Appearance.Find("FieldCaption");
				int split = r.Width * 2 / 5;
				foreach (GridColumn c in shown)
				{
					Rectangle left = new Rectangle(r.Left, y, split, lh), right = new Rectangle(r.Left + split + Pad, y, r.Width - split - 2 * Pad, lh);
					using (Brush b = new SolidBrush(Pick(fa, true, SystemColors.Control)))
						g.FillRectangle(b, left);
					TextRenderer.DrawText(g, c.Caption + ":", m_panel.Font, left, Pick(fa, false, SystemColors.ControlText), TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
					// Field values are only drawn as text, and unlike the DevExpress card view no
					// in-place editor opens on a card, so values cannot be edited here.
					TextRenderer.DrawText(g, GetDisplayText(h, c), m_panel.Font, right, SystemColors.WindowText, TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
					if (m_optionsView.ShowLines) g.DrawLine(SystemPens.ControlLight, r.Left, y + lh - 1, r.Right, y + lh - 1);
					y += lh;
				}
				g.DrawRectangle(focused ? SystemPens.Highlight : SystemPens.ControlDark, r.Left, r.Top, r.Width - 1, r.Height - 1);
			}
		}

		// Draws the cards under its own vertical scroll bar.
		private sealed class CardPanel : Control
		{
			private readonly CardView m_view;
			private readonly VScrollBar m_bar = new VScrollBar();

			public CardPanel(CardView view)
			{
				m_view = view;
				SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.Selectable | ControlStyles.ResizeRedraw, true);
				m_bar.Dock = DockStyle.Right;
				m_bar.ValueChanged += (s, e) => Invalidate();
				Controls.Add(m_bar);
			}

			public Point ScrollOffset { get { return new Point(0, -m_bar.Value); } }

			private int ViewHeight { get { return Math.Max(1, ClientSize.Height); } }

			public void Relayout()
			{
				int per = m_view.CardsPerLine;
				int lines = (m_view.RowCount + per - 1) / per;
				int content = lines * (m_view.CardSize.Height + Gap) + Gap;
				m_bar.Minimum = 0;
				m_bar.LargeChange = ViewHeight;
				m_bar.SmallChange = m_view.LineHeight;
				m_bar.Maximum = Math.Max(content - 1, 0);
				m_bar.Enabled = content > ViewHeight;
				ScrollTo(m_bar.Value);
			}

			private void ScrollTo(int y)
			{
				int max = Math.Max(0, m_bar.Maximum - m_bar.LargeChange + 1);
				m_bar.Value = Math.Max(0, Math.Min(y, max));
				Invalidate();
			}

			public void ShowFocused()
			{
				int h = m_view.FocusedRowHandle;
				if (h >= 0)
				{
					Rectangle r = m_view.CardBounds(h);
					if (r.Top < m_bar.Value) ScrollTo(r.Top - Gap);
					else if (r.Bottom > m_bar.Value + ViewHeight) ScrollTo(r.Bottom + Gap - ViewHeight);
				}
				Invalidate();
			}

			protected override void OnResize(EventArgs e)
			{
				base.OnResize(e);
				Relayout();
			}

			protected override void OnMouseWheel(MouseEventArgs e)
			{
				ScrollTo(m_bar.Value - e.Delta / 120 * m_bar.SmallChange * 3);
				base.OnMouseWheel(e);
			}

			protected override void OnPaint(PaintEventArgs e)
			{
				m_view.Paint(e.Graphics, ScrollOffset);
			}

			protected override void OnMouseDown(MouseEventArgs e)
			{
				Focus();
				for (int h = 0; h < m_view.RowCount; h++)
				{
					Rectangle r = m_view.CardBounds(h);
					r.Offset(ScrollOffset);
					if (r.Contains(e.Location)) { m_view.FocusedRowHandle = h; break; }
				}
				base.OnMouseDown(e);
			}

			protected override bool IsInputKey(Keys keyData)
			{
				switch (keyData & Keys.KeyCode)
				{
					case Keys.Left: case Keys.Right: case Keys.Up: case Keys.Down: return true;
				}
				return base.IsInputKey(keyData);
			}

			protected override void OnKeyDown(KeyEventArgs e)
			{
				int h = m_view.FocusedRowHandle, per = m_view.CardsPerLine;
				switch (e.KeyCode)
				{
					case Keys.Left: h--; break;
					case Keys.Right: h++; break;
					case Keys.Up: h -= per; break;
					case Keys.Down: h += per; break;
					case Keys.Home: h = 0; break;
					case Keys.End: h = m_view.RowCount - 1; break;
				}
				if (h != m_view.FocusedRowHandle && h >= 0 && h < m_view.RowCount) m_view.FocusedRowHandle = h;
				base.OnKeyDown(e);
			}
		}
	}
}
