/*
 * Renders a PrintDocument into page images through a PreviewPrintController and paints one or two
 * of them, centred with a shadow, at a zoom derived from the zoom mode and client size. Setting
 * Document renders nothing; RefreshPreview must run after it and after any page setup change.
 * Every change of zoom, mode, start page or size goes through UpdateLayout, which recomputes the
 * zoom and scrollable area and repaints, and the two events tell the owner of new page counts and
 * start pages.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace dortavel.geodesy.geosuite.CoolPrintPreview
{
    /// <summary>
    /// Shows the pages of a print document: one page or two side by side, at a zoom mode or a
    /// custom zoom. RefreshPreview renders the pages into a PageImageList.
    /// </summary>
    internal class CoolPrintPreviewControl : UserControl
    {
        /// <summary>
        /// Gap in pixels around the pages and between the two pages of the TwoPages mode.
        /// </summary>
        private const int Margin4 = 4;
        private PrintDocument _doc;
        private PageImageList _pages = new PageImageList();
        /// <summary>
        /// In hundredths of an inch, 8.5 by 11 inches until pages are rendered; RefreshPreview then
        /// keeps the size of the last page and uses it for every page.
        /// </summary>
        private Size _pageSize = new Size(850, 1100);
        private ZoomMode _zoomMode = ZoomMode.FullPage;
        /// <summary>
        /// Only Custom mode keeps this value; the other modes recompute it in UpdateLayout.
        /// </summary>
        private double _zoom = 1d;
        private int _startPage;
        private bool _cancel;

        internal event EventHandler StartPageChanged;
        internal event EventHandler PageCountChanged;

        internal CoolPrintPreviewControl()
        {
            BackColor = SystemColors.AppWorkspace;
            AutoScroll = true;
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        internal PrintDocument Document
        {
            get { return _doc; }
            set { _doc = value; }
        }

        internal int PageCount
        {
            get { return _pages.Count; }
        }

        /// <summary>
        /// The first page shown (0-based).
        /// </summary>
        internal int StartPage
        {
            get { return _startPage; }
            set
            {
                // Clamps to the rendered pages: with 5 pages, 9 gives 4; with none, Min gives -1
                // and Max lifts it to 0.
                int page = Math.Max(0, Math.Min(value, _pages.Count - 1));
                if (page != _startPage)
                {
                    _startPage = page;
                    UpdateLayout();
                    if (StartPageChanged != null) StartPageChanged(this, EventArgs.Empty);
                }
            }
        }

        internal ZoomMode ZoomMode
        {
            get { return _zoomMode; }
            set
            {
                // The layout is redone even when the mode is unchanged, so choosing a fit mode
                // again refits the page.
                _zoomMode = value;
                UpdateLayout();
            }
        }

        /// <summary>
        /// The zoom (1 = actual size); setting it switches to the custom zoom mode.
        /// </summary>
        internal double Zoom
        {
            get { return _zoom; }
            set
            {
                _zoom = value;
                // UpdateLayout keeps a custom zoom as set, only raising it to at least 0.01.
                _zoomMode = ZoomMode.Custom;
                UpdateLayout();
            }
        }

        /// <summary>
        /// Renders the pages of the document anew (after a page setup, for example).
        /// </summary>
        internal void RefreshPreview()
        {
            _pages.Clear();
            // Set through the field, not StartPage, so no event fires here; both events are raised
            // once rendering ends.
            _startPage = 0;
            if (_doc != null)
            {
                PrintController savedController = _doc.PrintController;
                PreviewPrintController previewController = new PreviewPrintController();
                // The preview controller makes Print draw each page into an image instead of
                // sending it to the printer.
                _doc.PrintController = previewController;
                _doc.PrintPage += Document_PrintPage;
                _cancel = false;
                Cursor = Cursors.WaitCursor;
                try
                {
                    _doc.Print();
                }
                finally
                {
                    // Restores the document even when Print throws; the exception then propagates
                    // before the page list, the events and the layout are updated.
                    _doc.PrintPage -= Document_PrintPage;
                    _doc.PrintController = savedController;
                    Cursor = Cursors.Default;
                }
                foreach (PreviewPageInfo page in previewController.GetPreviewPageInfo())
                {
                    _pageSize = page.PhysicalSize;
                    _pages.Add(page.Image);
                }
            }
            if (PageCountChanged != null) PageCountChanged(this, EventArgs.Empty);
            if (StartPageChanged != null) StartPageChanged(this, EventArgs.Empty);
            UpdateLayout();
        }

        /// <summary>
        /// Stops the rendering of the pages after the current one.
        /// </summary>
        internal void Cancel()
        {
            _cancel = true;
        }

        private void Document_PrintPage(object sender, PrintPageEventArgs e)
        {
            // lets the dialog's cancel button be pressed while long documents are rendered
            Application.DoEvents();
            // Once Cancel has been called, setting e.Cancel ends the print job, so no further
            // pages are rendered.
            e.Cancel = _cancel;
        }

        /// <summary>
        /// Size of a page on the screen at zoom 1 (the page in 1/100 inch at the screen's resolution).
        /// </summary>
        private SizeF ScreenPageSize()
        {
            using (Graphics g = CreateGraphics())
            {
                // At 96 dpi the default 850 by 1100 page is 816 by 1056 pixels.
                return new SizeF(_pageSize.Width * g.DpiX / 100f, _pageSize.Height * g.DpiY / 100f);
            }
        }

        private void UpdateLayout()
        {
            SizeF page = ScreenPageSize();
            int pagesShown = (_zoomMode == ZoomMode.TwoPages) ? 2 : 1;
            double width = ClientSize.Width - 2 * Margin4;
            double height = ClientSize.Height - 2 * Margin4;
            switch (_zoomMode)
            {
                case ZoomMode.ActualSize:
                    _zoom = 1d;
                    break;
                case ZoomMode.PageWidth:
                    _zoom = width / page.Width;
                    break;
                case ZoomMode.FullPage:
                case ZoomMode.TwoPages:
                    // Fits the pages both ways: a 600 by 500 client at 96 dpi leaves 592 by 492,
                    // so FullPage gives min(592/816, 492/1056) ≈ 0.466 and TwoPages min(588/1632,
                    // 0.466) ≈ 0.360.
                    _zoom = Math.Min((width - (pagesShown - 1) * Margin4) / (pagesShown * page.Width), height / page.Height);
                    break;
            }
            // A client smaller than its margins would otherwise give a zero or negative zoom.
            _zoom = Math.Max(_zoom, 0.01d);
            // The scrollable size is the zoomed pages plus their margins, so scrollbars appear
            // only when the pages don't fit; pagesShown must match the count in OnPaint.
            AutoScrollMinSize = new Size((int)(pagesShown * page.Width * _zoom) + (pagesShown + 1) * Margin4, (int)(page.Height * _zoom) + 2 * Margin4);
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateLayout();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            SizeF page = ScreenPageSize();
            Size size = new Size((int)(page.Width * _zoom), (int)(page.Height * _zoom));
            int pagesShown = (_zoomMode == ZoomMode.TwoPages) ? 2 : 1;
            // pages are centred when they are smaller than the window
            int left = Math.Max(Margin4, (ClientSize.Width - pagesShown * size.Width - (pagesShown - 1) * Margin4) / 2) + AutoScrollPosition.X;
            int top = Math.Max(Margin4, (ClientSize.Height - size.Height) / 2) + AutoScrollPosition.Y;
            // In TwoPages mode with the last page first, only that one page is drawn.
            for (int i = _startPage; i < _pages.Count && i < _startPage + pagesShown; i++)
            {
                // Each later page sits one page width plus a margin to the right;
                // AutoScrollPosition, negative when scrolled, has already moved left and top with
                // the scrollbars.
                Rectangle rect = new Rectangle(left + (i - _startPage) * (size.Width + Margin4), top, size.Width, size.Height);
                // The shadow, offset 3 pixels, is drawn first so the white page covers all of it
                // but the right and bottom edges.
                e.Graphics.FillRectangle(Brushes.Gray, rect.X + 3, rect.Y + 3, rect.Width, rect.Height);
                e.Graphics.FillRectangle(Brushes.White, rect);
                using (Image image = _pages[i])
                {
                    e.Graphics.DrawImage(image, rect);
                }
                e.Graphics.DrawRectangle(Pens.Black, rect);
            }
        }
    }
}
