/*
 * Wraps common file-system chores and the WinForms open and save dialogs. One helper makes sure a
 * file's parent folder exists, and each dialog method returns the chosen path, or an empty string
 * when the user cancels. The parameterless overloads pass all nulls, so every option keeps the
 * dialog's own default.
 */
using System.IO;
using System.Windows.Forms;

namespace Utils
{
    public class FileUtils
    {
        public static void CreateDirIfNotExists(string path)
        {
            // Takes the folder part of the given file path, so callers pass a file path, not a
            // folder; for C:\a\b.txt, C:\a and any missing parents are created.
            string dir = Path.GetDirectoryName(path);
            if (Directory.Exists(dir))
            {
                return;
            }
            Directory.CreateDirectory(dir);
        }

        public static string OpenFileDlg()
        {
            return OpenFileDlg(null, null, null, null);
        }
        public static string OpenFileDlg(string defDirName, string defFileName, string defExt, string filter)
        {
            // Starts empty so a cancelled or closed dialog yields string.Empty rather than null.
            string res = string.Empty;
            OpenFileDialog ofd= new OpenFileDialog();
            // Each option is set only when non-empty, so null and empty both leave the dialog's
            // default.
            if (!string.IsNullOrEmpty(defDirName))
            {
                ofd.InitialDirectory= defDirName;
            }
            if (!string.IsNullOrEmpty(defFileName))
            {
                ofd.FileName = defFileName;
            }
            if (!string.IsNullOrEmpty(defExt))
            {
                ofd.DefaultExt = defExt;
            }
            if (!string.IsNullOrEmpty(filter))
            {
                ofd.Filter = filter;
            }
            DialogResult dr = ofd.ShowDialog();
            if (dr == DialogResult.OK)
            {
                res = ofd.FileName;
            }
            return res;
        }


        public static string SaveFileDlg()
        {
            return SaveFileDlg(null, null, null, null);
        }
        public static string SaveFileDlg(string defDirName, string defFileName, string defExt, string filter)
        {
            // Same rules as OpenFileDlg: empty arguments are ignored and a cancel returns an empty
            // string.
            string res = string.Empty;
            SaveFileDialog sfd = new SaveFileDialog();
            if (!string.IsNullOrEmpty(defDirName))
            {
                sfd.InitialDirectory = defDirName;
            }
            if (!string.IsNullOrEmpty(defFileName))
            {
                sfd.FileName = defFileName;
            }
            if (!string.IsNullOrEmpty(defExt))
            {
                sfd.DefaultExt = defExt;
            }
            if (!string.IsNullOrEmpty(filter))
            {
                sfd.Filter = filter;
            }
            DialogResult dr = sfd.ShowDialog();
            if (dr == DialogResult.OK)
            {
                res = sfd.FileName;
            }
            return res;
        }
    }
}
