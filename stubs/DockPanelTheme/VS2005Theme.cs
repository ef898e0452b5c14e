// Stand-in for DockPanelSuite's theme packages, which are not served here. DockPanelSuite 3.x shows no pane
// while a DockPanel keeps its built-in default theme; this theme takes over that theme's parts (splitters,
// indicators, auto-hide windows) and adds what the built-in theme leaves empty: the pane captions and the
// tab strips of documents and tool windows (PaneParts.cs).
namespace WeifenLuo.WinFormsUI.Docking
{
    public class VS2005Theme : ThemeBase
    {
        public VS2005Theme()
        {
            using (DockPanel panel = new DockPanel())
            {
                DockPanelExtender parts = panel.Theme.Extender;
                Extender.AutoHideStripFactory = new AutoHideStripBehind(parts.AutoHideStripFactory);
                Extender.AutoHideWindowFactory = parts.AutoHideWindowFactory;
                Extender.WindowSplitterControlFactory = parts.WindowSplitterControlFactory;
                Extender.DockWindowFactory = parts.DockWindowFactory;
                Extender.DockPaneSplitterControlFactory = parts.DockPaneSplitterControlFactory;
                Extender.DockPaneCaptionFactory = new PaneCaptionFactory();
                Extender.DockPaneStripFactory = new PaneStripFactory();
                Extender.DockIndicatorFactory = parts.DockIndicatorFactory;
                Extender.DockOutlineFactory = parts.DockOutlineFactory;
                Extender.PaneIndicatorFactory = parts.PaneIndicatorFactory;
                Extender.PanelIndicatorFactory = parts.PanelIndicatorFactory;
            }
        }

        /// <summary>
        /// The library's auto-hide strip spans the whole panel and leaves its middle out through a window
        /// region, which Mono does not apply: the strip is put behind the docked windows instead.
        /// </summary>
        private class AutoHideStripBehind : DockPanelExtender.IAutoHideStripFactory
        {
            private readonly DockPanelExtender.IAutoHideStripFactory _parts;

            public AutoHideStripBehind(DockPanelExtender.IAutoHideStripFactory parts)
            {
                _parts = parts;
            }

            public AutoHideStripBase CreateAutoHideStrip(DockPanel panel)
            {
                AutoHideStripBase strip = _parts.CreateAutoHideStrip(panel);
                panel.ControlAdded += (sender, e) => strip.SendToBack();
                return strip;
            }
        }
    }
}
