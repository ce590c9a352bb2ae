// Stand-in for the Ookii.Dialogs library (not served by NuGet under that name): only the
// VistaFolderBrowserDialog members the program calls, shown through the plain WinForms
// FolderBrowserDialog.
using System.Windows.Forms;

namespace Ookii.Dialogs
{
    /// <summary>
    /// Folder picker. SelectedPath holds the chosen folder after ShowDialog returns OK.
    /// </summary>
    public class VistaFolderBrowserDialog
    {
        public VistaFolderBrowserDialog()
        {
            SelectedPath = string.Empty;
        }

        public string SelectedPath { get; set; }

        public DialogResult ShowDialog()
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = SelectedPath;
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    SelectedPath = dialog.SelectedPath;
                }
                return result;
            }
        }
    }
}
