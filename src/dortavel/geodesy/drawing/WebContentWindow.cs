using System;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace dortavel.geodesy.drawing
{
    /// <summary>
    /// A tool window showing an HTML answer (the feature query results) as text: headings and
    /// table rows on their own lines, cells separated by tabs.
    /// </summary>
    internal class WebContentWindow : Form
    {
        private Drawing2D _parent;
        private TextBox txtContent;

        internal WebContentWindow(Drawing2D parent, string title, string html)
        {
            _parent = parent;
            Name = "WebContentWindow";
            Text = title;
            Size = new Size(420, 360);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            txtContent = new TextBox();
            txtContent.Multiline = true;
            txtContent.ReadOnly = true;
            txtContent.ScrollBars = ScrollBars.Both;
            txtContent.WordWrap = false;
            txtContent.BackColor = SystemColors.Window;
            txtContent.Dock = DockStyle.Fill;
            Controls.Add(txtContent);
            SetContent(html);
            // The query marker of the drawing is shown only while this window is visible.
            VisibleChanged += delegate { if (!_parent.IsDisposed) _parent.Invalidate(true); };
        }

        internal void SetContent(string html)
        {
            string text = Regex.Replace(html, @"<\s*(br|/tr|/h\d|/p|/div)[^>]*>", "\r\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<\s*/td[^>]*>", "\t", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]*>", "");
            txtContent.Text = WebUtility.HtmlDecode(text).Trim();
        }
    }
}
