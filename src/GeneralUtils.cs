/*
 * Builds per-user settings file paths from the application's company and product names, finds the
 * entry executable's folder, and shows error message boxes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;

namespace Utils
{
    public static class GeneralUtils
    {
        public static string GetDefaultSettingPath()
        {
            // Gives LocalApplicationData\Company\Product.config, with the company name as a
            // subfolder.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Application.CompanyName + "\\" + Application.ProductName + ".config");
        }
        public static string GetNamedSettingPath(string settingName)
        {
            string default_path = GetDefaultSettingPath();
            string fname = Path.GetFileNameWithoutExtension(default_path);
            // Inserts the name before the extension: with settingName Main, Product.config becomes
            // ProductMain.config in the same folder.
            return Path.Combine(Path.GetDirectoryName(default_path), fname + settingName + Path.GetExtension(default_path));
        }

        public static void ShowErrorMessage(string msg)
        {
            MessageBox.Show(msg, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static string GetExeDir()
        {
            Assembly asm = Assembly.GetEntryAssembly();
            // A null entry assembly yields an empty string instead of a folder path.
            if (asm == null)
            {
                return "";
            }
            return Path.GetDirectoryName(asm.Location);
        }
    }
}
