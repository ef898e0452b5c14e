/*
 * Rebuilds the legend panel from the checked WMTS and WMS nodes of the layer tree. The panel gets
 * a bold title label, then, for each checked layer with a legend URL, a gray caption label and a
 * picture box that loads the legend image asynchronously. The splitter height is saved to settings
 * before the rebuild and restored afterwards. The query and legend buttons are enabled only when
 * at least one legend was added. tlpLegend_CellPaint shades the odd rows of the table.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace dortavel.geodesy.drawing
{
    public partial class Drawing2D
    {
        private void UpdateWmtsLegend()
        {
            // The height is saved only while the panel is open and holds more than the title
            // label, so a collapsed or empty legend never overwrites the stored value.
            if (!this.splitContainer2.Panel2Collapsed && this.tlpLegend.Controls.Count>1)
            {
                drawing.Properties.Settings.Default.LegendSplitHeight = this.splitContainer2.SplitterDistance;
                drawing.Properties.Settings.Default.Save();
            }
            this.tlpLegend.Padding = new Padding(0, 8, 0, 16);
            // Clearing removes all earlier legend controls; the title label is then re-added as
            // the first control.
            this.tlpLegend.Controls.Clear();
            Label lbl = new Label();
            lbl.Text = Drawing2D.LangResx.GetString("draw_lblLegend", Drawing2D._language);
            lbl.Font = new System.Drawing.Font(lbl.Font.FontFamily, lbl.Font.Size, System.Drawing.FontStyle.Bold);
            this.tlpLegend.Controls.Add(lbl);
            int countLegend = 0;
            // Nodes are looked up by key; when the group node is absent, no WMTS legend is added.
            if (tvLayers.Nodes["ch.dortavel.wmts"] != null)
            for (int nIdx = 0; nIdx < tvLayers.Nodes["ch.dortavel.wmts"].Nodes.Count; nIdx++)
            {
                TreeNode node = tvLayers.Nodes["ch.dortavel.wmts"].Nodes[nIdx];
                // A layer needs all three to get a legend: a matching entry in wmtsLayers, a
                // checked node, and a non-null LegendUrl.
                if (wmtsLayers.ContainsKey(node.Name) && node.Checked && wmtsLayers[node.Name].LegendUrl != null)
                {
                    lbl = new Label();
                    lbl.AutoSize = false;
                    lbl.Text = node.Text;
                    lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                    lbl.BackColor = System.Drawing.Color.LightGray;
                    lbl.Height = 24;
                    // The caption spans the width of the whole control, not just the table.
                    lbl.Width = this.Width;
                    tlpLegend.Controls.Add(lbl);
                    PictureBox picLegend = new PictureBox();
                    picLegend.SizeMode = PictureBoxSizeMode.AutoSize;
                    // The "{LANG}" placeholder becomes the lowercase two-letter ISO code of
                    // LangCulture, for example "de".
                    picLegend.LoadAsync(wmtsLayers[node.Name].LegendUrl.Replace("{LANG}", LangCulture.TwoLetterISOLanguageName.ToLowerInvariant()));
                    tlpLegend.Controls.Add(picLegend);
                    countLegend++;
                }
            }
            // Same steps as the WMTS group, but reading wmsLayers under the "ch.external.wms"
            // node.
            if (tvLayers.Nodes["ch.external.wms"] != null)
                for (int nIdx = 0; nIdx < tvLayers.Nodes["ch.external.wms"].Nodes.Count; nIdx++)
                {
                    TreeNode node = tvLayers.Nodes["ch.external.wms"].Nodes[nIdx];
                    if (wmsLayers.ContainsKey(node.Name) && node.Checked && wmsLayers[node.Name].LegendUrl != null)
                    {
                        lbl = new Label();
                        lbl.AutoSize = false;
                        lbl.Text = node.Text;
                        lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                        lbl.BackColor = System.Drawing.Color.LightGray;
                        lbl.Height = 24;
                        lbl.Width = this.Width;
                        tlpLegend.Controls.Add(lbl);
                        PictureBox picLegend = new PictureBox();
                        picLegend.SizeMode = PictureBoxSizeMode.AutoSize;
                        picLegend.LoadAsync(wmsLayers[node.Name].LegendUrl.Replace("{LANG}", LangCulture.TwoLetterISOLanguageName.ToLowerInvariant()));
                        tlpLegend.Controls.Add(picLegend);
                        countLegend++;
                    }
                }

            // Both buttons depend on having at least one legend, so they are disabled when nothing
            // is checked.
            this.btnQuery.Enabled = countLegend > 0;
            this.btnLegend.Enabled = countLegend > 0;

            // The panel is shown only when the legend button is both checked and enabled. The
            // stored splitter height is applied only after the panel is uncollapsed.
            this.splitContainer2.Panel2Collapsed = !btnLegend.Checked || !btnLegend.Enabled;
            if (!this.splitContainer2.Panel2Collapsed)
            {
                this.splitContainer2.SplitterDistance = drawing.Properties.Settings.Default.LegendSplitHeight;
            }
        }

        private void tlpLegend_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            // Fills every odd row (1, 3, 5 …) light gray; row 0, which holds the title, is left
            // unfilled.
            if (e.Row%2==1)
                e.Graphics.FillRectangle(new SolidBrush(Color.LightGray), e.CellBounds);
        }
    }
}
