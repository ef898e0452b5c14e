using System;
using System.Drawing;
using System.Windows.Forms;

namespace dortavel.geodesy.geosuite
{
    /// <summary>
    /// A question box with Yes, Yes to all, No, No to all (and Cancel). It remembers a "to all"
    /// answer: once given, later questions of the same box return it without being shown.
    /// </summary>
    public partial class MemoryBox : Form
    {
        private MemoryBoxResult _result = MemoryBoxResult.Cancel;
        private bool _remembered = false;

        public MemoryBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Asks the question, or returns the remembered "to all" answer.
        /// </summary>
        /// <param name="text">the question</param>
        /// <param name="caption">the title of the box</param>
        /// <param name="icon">the icon shown left of the question</param>
        /// <param name="showCancel">true to offer a Cancel button</param>
        /// <param name="defaultButton">the answer of the button that has the focus</param>
        public MemoryBoxResult ShowMemoryDialog(string text, string caption, MemoryBoxIcon icon, bool showCancel, MemoryBoxResult defaultButton)
        {
            if (_remembered)
            {
                return _result;
            }
            MainForm.UpdateUI(this);
            Text = caption;
            lblText.Text = text;
            switch (icon)
            {
                case MemoryBoxIcon.Information:
                    picIcon.Image = SystemIcons.Information.ToBitmap();
                    break;
                case MemoryBoxIcon.Exclamation:
                    picIcon.Image = SystemIcons.Exclamation.ToBitmap();
                    break;
                default:
                    picIcon.Visible = false;
                    break;
            }
            btnCancel.Visible = showCancel;
            Button[] buttons = { btnYes, btnYesAll, btnNo, btnNoAll, btnCancel };
            AcceptButton = buttons[(int)defaultButton];
            ActiveControl = buttons[(int)defaultButton];
            _result = MemoryBoxResult.Cancel;
            ShowDialog();
            _remembered = (_result == MemoryBoxResult.YesToAll || _result == MemoryBoxResult.NoToAll);
            return _result;
        }

        private void btn_Click(object sender, EventArgs e)
        {
            _result = (MemoryBoxResult)((Button)sender).Tag;
            Close();
        }
    }
}
