using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using System.IO;
using dortavel.geodesy.geosuite.transformer;
using System.Windows.Forms.PropertyGridInternal;
using FileAttributes = System.IO.FileAttributes;


namespace dortavel.geodesy.geosuite
{
    public partial class FileWindow : DockContent
    {
        /// <summary>
        /// This delegate enables asynchronous calls for enabling
        /// the file notifications on a FileWindow control.
        /// </summary>
        private delegate void EnableFileNotificationsCallback(object param);

        /// <summary>
        /// This delegate enables asynchronous calls for setting
        /// the text property on a FileWindow control.
        /// </summary>
        private delegate void SetFormTextCallback(string text);

    }
}
