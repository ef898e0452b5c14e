// Stand-in for the pane caption and tab strip of DockPanelSuite's theme packages (not served here): the
// library's built-in theme measures both as 0 pixels high, so no pane showed its caption or its tabs.
// A caption shows the pane's caption text, highlighted while the pane is active; a strip shows one tab
// per content (tool windows only when they share the pane), the active one highlighted. The library's
// own base classes activate, drag and close through HitTest.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    internal class PaneCaptionFactory : DockPanelExtender.IDockPaneCaptionFactory
    {
        public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane)
        {
            return new PaneCaption(pane);
        }
    }

    internal class PaneStripFactory : DockPanelExtender.IDockPaneStripFactory
    {
        public DockPaneStripBase CreateDockPaneStrip(DockPane pane)
        {
            return new PaneStrip(pane);
        }
    }

    internal class PaneCaption : DockPaneCaptionBase
    {
        public PaneCaption(DockPane pane) : base(pane)
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override int MeasureHeight()
        {
            return SystemFonts.MenuFont.Height + 6;
        }

        protected override void OnRefreshChanges()
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            bool active = DockPane.IsActivated;
            using (Brush back = new SolidBrush(active ? SystemColors.ActiveCaption : SystemColors.InactiveCaption))
                e.Graphics.FillRectangle(back, ClientRectangle);
            TextRenderer.DrawText(e.Graphics, DockPane.CaptionText, SystemFonts.MenuFont, new Rectangle(4, 0, Width - 4, Height),
                active ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText,
                TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
        }
    }

    internal class PaneStrip : DockPaneStripBase
    {
        private const int TabPadding = 8;

        public PaneStrip(DockPane pane) : base(pane)
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        private bool Shown
        {
            get { return Appearance == DockPane.AppearanceStyle.Document || Tabs.Count > 1; }
        }

        protected override int MeasureHeight()
        {
            return Shown ? SystemFonts.MenuFont.Height + 8 : 0;
        }

        protected override void OnRefreshChanges()
        {
            Invalidate();
        }

        /// <summary>
        /// The library follows the active document through Windows focus hooks only: on Mono a click on
        /// a tab lets the panel take the pane's new active content as its active document.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            DockPane.DockPanel.SuspendLayout(true);
            DockPane.DockPanel.ResumeLayout(true, true);
        }

        protected override void EnsureTabVisible(IDockContent content)
        {
            Invalidate();
        }

        protected override Rectangle GetTabBounds(Tab tab)
        {
            int left = 0;
            foreach (Tab t in Tabs)
            {
                int width = TextRenderer.MeasureText(t.Content.DockHandler.TabText ?? "", SystemFonts.MenuFont).Width + 2 * TabPadding;
                if (t == tab)
                    return new Rectangle(left, 0, width, Height);
                left += width;
            }
            return Rectangle.Empty;
        }

        protected override int HitTest(Point point)
        {
            for (int i = 0; i < Tabs.Count; i++)
                if (GetTabBounds(Tabs[i]).Contains(point))
                    return i;
            return -1;
        }

        public override GraphicsPath GetOutline(int index)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(RectangleToScreen(GetTabBounds(Tabs[index])));
            return path;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.FillRectangle(SystemBrushes.Control, ClientRectangle);
            foreach (Tab tab in Tabs)
            {
                Rectangle bounds = GetTabBounds(tab);
                bool active = DockPane.ActiveContent == tab.Content;
                e.Graphics.FillRectangle(active ? SystemBrushes.Window : SystemBrushes.ControlLight, bounds);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                TextRenderer.DrawText(e.Graphics, tab.Content.DockHandler.TabText, SystemFonts.MenuFont, bounds, SystemColors.ControlText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }
        }
    }
}
