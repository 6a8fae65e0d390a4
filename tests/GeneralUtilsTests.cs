/*
 * Checks where the helpers put the settings and executable paths, and that directory creation
 * makes the missing folders. Expected values are rebuilt from the same framework calls the paths
 * depend on.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Utils.Tests
{
    public class GeneralUtilsTests
    {
        [Fact]
        public void DefaultSettingPathIsPerUserCompanyAndProduct()
        {
            // The company and product names are joined by a backslash, given ".config" and placed
            // under the per-user local application data folder.
            string expected = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Application.CompanyName + "\\" + Application.ProductName + ".config");
            Assert.Equal(expected, GeneralUtils.GetDefaultSettingPath());
        }

        [Fact]
        public void NamedSettingPathPutsNameBeforeExtension()
        {
            // Under MONO_IOMAP the backslash before the product name comes back as '/'.
            string defaultPath = GeneralUtils.GetDefaultSettingPath().Replace('\\', '/');
            // The name goes straight before the extension with no separator. For example,
            // "…\Product.config" with "Grid" becomes "…\ProductGrid.config".
            string expected = defaultPath.Substring(0, defaultPath.Length - ".config".Length) + "Grid.config";
            Assert.Equal(expected, GeneralUtils.GetNamedSettingPath("Grid").Replace('\\', '/'));
        }

        [Fact]
        public void ExeDirIsEntryAssemblyFolder()
        {
            string exeDir = GeneralUtils.GetExeDir();
            // Also checks that the folder exists, not just that the string matches.
            Assert.Equal(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), exeDir);
            Assert.True(Directory.Exists(exeDir));
        }

        [Fact]
        public void CreateDirIfNotExistsMakesEveryAncestor()
        {
            // The random folder makes sure that neither "a" nor "b" exists yet.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "a", "b");
            // Takes a file path and creates only its parent folders. The file itself must not be
            // created.
            FileUtils.CreateDirIfNotExists(Path.Combine(dir, "file.txt"));
            Assert.True(Directory.Exists(dir));
            Assert.False(File.Exists(Path.Combine(dir, "file.txt")));
        }
    }
}
