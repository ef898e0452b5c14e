/*
 * Shows one row per directory that holds a project file or a calculation dependency, with that
 * directory's file names joined in the second column, and lets the user point each row at a new
 * folder. The row's Name keeps the directory found on load while its Text holds the directory
 * currently chosen, so comparing the two tells which files moved. Nothing is applied until OK,
 * which checks that the files exist, asks for confirmation if some are missing, and then asks the
 * parent window to rename each moved file.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using dortavel.geodesy.fileeditor;
using dortavel.geodesy.geosuite.project;

namespace dortavel.geodesy.geosuite
{
    public partial class PathWindow : Form
    {
        /// <summary>
        /// Supplies the project folder read on load and receives the RenameFile calls on OK.
        /// </summary>
        private ProjectWindow _parent;
        /// <summary>
        /// Set only after a new folder is accepted in btnBrowse_Click; while false, OK closes
        /// without checking or renaming anything.
        /// </summary>
        private bool _unsavedChanges;

        public PathWindow(ProjectWindow parent)
        {
            _parent = parent;
            InitializeComponent();
        }

        private void PathWindow_Load(object sender, System.EventArgs e)
        {
            MainForm.UpdateUI(this);

            // Paths from project files and from every calculation's dependency values go into one
            // list, so one row covers a directory used by either.
            List<string> files = new List<string>();
            foreach (project.File file in _parent.ProjectFolder.Files)
            {
                files.Add(file.Path);
            }
            for (int i = 0; i < _parent.ProjectFolder.Calculations.Count; i++)
            {
                foreach (var calcDependencies in _parent.ProjectFolder.Calculations[i].CalculationDependencies)
                    files.Add(calcDependencies.Value);            
            }

            // Sorting puts duplicates next to each other so one pass can drop them; i is not
            // advanced after a removal, so [a, b, b, b, c] becomes [a, b, c]. Only exactly equal
            // strings count as duplicates.
            files.Sort();
            for (int i = 0; i < files.Count - 1; )
            {
                if (files[i] == files[i + 1])
                {
                    files.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }

            lvDir.Items.Clear();
            foreach (string file in files)
            {
                // The directory is the row key: IndexOfKey finds an existing row, and btnOk_Click
                // later reads Name as the old directory.
                string dir = Path.GetDirectoryName(file);
                int index = lvDir.Items.IndexOfKey(dir);
                if (index == -1)
                {
                    var item = new ListViewItem(dir);
                    item.Name = dir;
                    item.SubItems.Add(Path.GetFileName(file));
                    lvDir.Items.Add(item);
                }
                else
                {
                    var subItem = lvDir.Items[index].SubItems[1];
                    // The ", " join is undone later by splitting on ',' and trimming each name.
                    subItem.Text += ", " + Path.GetFileName(file);
                }
            }
        }

        private void lvDir_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // btnBrowse_Click reads SelectedItems[0], so the button is enabled only while a row is
            // selected.
            btnBrowse.Enabled = lvDir.SelectedIndices.Count > 0;
        }

        private void btnBrowse_Click(object sender, System.EventArgs e)
        {
            FolderBrowserDialog dlgFolder = new FolderBrowserDialog();
            // Starts at the row's current Text, which may already be a folder chosen earlier.
            dlgFolder.SelectedPath = lvDir.SelectedItems[0].Text;
            dlgFolder.Description = Program.LangResx.GetString("path_msgBrowse", Program.Options.LangCulture).Replace(@"\n", "\n").Replace(@"{DIR}", lvDir.SelectedItems[0].Text);
            if (dlgFolder.ShowDialog() == DialogResult.OK)
            {
                string newPath = dlgFolder.SelectedPath;

                // Each listed file name is looked up in the chosen folder; if any are missing, the
                // change is applied only when the user answers Yes, and No or Cancel leaves the
                // row as it was.
                string[] files = lvDir.SelectedItems[0].SubItems[1].Text.Split(new char[] { ',' });
                List<string> missingFiles = new List<string>();
                foreach (string file in files)
                {
                    if (!System.IO.File.Exists(newPath.TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar + file.Trim()))
                    {
                        missingFiles.Add(file.Trim());
                    }
                }

                if (missingFiles.Count > 0)
                {
                    string sFiles = "";
                    foreach (string file in missingFiles)
                    {
                        sFiles += "\n- " + file;
                    }
                    if (MessageBox.Show(Program.LangResx.GetString("path_msgFilesNotFoundDir", Program.Options.LangCulture).Replace(@"\n", "\n").Replace(@"{FILES}", sFiles), Program.LangResx.GetString("proj_tsChangePath", Program.Options.LangCulture).TrimEnd('.'), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    {
                        return;
                    }
                }

                // Only Text changes; Name keeps the directory from load so OK can still build the
                // old paths.
                lvDir.SelectedItems[0].Text = dlgFolder.SelectedPath;
                _unsavedChanges = true;
            }
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            if (_unsavedChanges)
            {
                // Every row is checked again, not only the edited ones, and the full new paths of
                // missing files are collected.
                List<string> missingFiles = new List<string>();
                for (int i = 0; i < lvDir.Items.Count; i++)
                {
                    string[] files = lvDir.Items[i].SubItems[1].Text.Split(new char[] { ',' });
                    foreach (string file in files)
                    {
                        string newPath = lvDir.Items[i].Text.TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar + file.Trim();
                        if (!System.IO.File.Exists(newPath))
                        {
                            missingFiles.Add(newPath);
                        }
                    }
                }

                if (missingFiles.Count > 0)
                {
                    string sFiles = "";
                    foreach (string file in missingFiles)
                    {
                        sFiles += "\n- " + file;
                    }
                    // Any answer but Yes returns before Close, so the dialog stays open and
                    // nothing is renamed.
                    if (MessageBox.Show(Program.LangResx.GetString("path_msgFilesNotFound", Program.Options.LangCulture).Replace(@"\n", "\n").Replace(@"{FILES}", sFiles), Program.LangResx.GetString("proj_tsChangePath", Program.Options.LangCulture).TrimEnd('.'), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    {
                        return;
                    }
                }

                // update files in project
                for (int i = 0; i < lvDir.Items.Count; i++)
                {
                    string[] files = lvDir.Items[i].SubItems[1].Text.Split(new char[] { ',' });
                    foreach (string file in files)
                    {
                        // For example, Name C:\a\, Text D:\b and file x.txt give C:\a\x.txt and
                        // D:\b\x.txt; RenameFile is called only when the two strings differ, so
                        // unedited rows cause no calls.
                        string oldPath = lvDir.Items[i].Name.TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar + file.Trim();
                        string newPath = lvDir.Items[i].Text.TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar + file.Trim();
                        if (oldPath.CompareTo(newPath) != 0)
                            _parent.RenameFile(oldPath, newPath);
                    }
                }
            }
            // Runs both when nothing was edited and after the renames.
            Close();
        }

        /// <summary>
        /// update the file path with the new location
        /// </summary>
        /// <param name="oldPath">the original file path</param>
        /// <returns>the updated file path</returns>
        private string GetNewFilePath(string oldPath)
        {
            // Looks up the row keyed by the old path's directory; if its Text differs, the file
            // name is joined to that new directory, otherwise oldPath is returned, as it also is
            // when no row matches.
            string oldDir = Path.GetDirectoryName(oldPath);
            if (lvDir.Items.ContainsKey(oldDir))
            {
                string newDir = lvDir.Items[oldDir].Text;
                if (newDir.CompareTo(oldDir) != 0)
                {
                    return newDir.TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar + Path.GetFileName(oldPath);
                }
            }
            return oldPath;
        }
    }
}
