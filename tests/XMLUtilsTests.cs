/*
 * Round-trips a public-field class through SaveToXmlFile and LoadFromXmlFile at a path in folders
 * that do not exist yet. It checks loading a missing file, overwriting with shorter content, and
 * that a failed load or save leaves the file usable.
 */
using System.IO;
using Utils.Settings;
using Xunit;

namespace Utils.Tests
{
    public class XMLUtilsTests
    {
        public class Sample
        {
            public string Name;
            public int Count;
        }

        /// <summary>
        /// Neither the random folder nor "sub" exists, so saving must create both, and loading
        /// before any save sees a missing file.
        /// </summary>
        private string _path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "sub", "settings.xml");

        private Sample _load()
        {
            return (Sample)XMLUtils.LoadFromXmlFile(typeof(Sample), _path);
        }

        [Fact]
        public void SavedObjectLoadsBackIntoNewFolder()
        {
            XMLUtils.SaveToXmlFile(typeof(Sample), new Sample { Name = "設定", Count = 3 }, _path);
            Sample loaded = _load();
            Assert.Equal("設定", loaded.Name);
            Assert.Equal(3, loaded.Count);
        }

        [Fact]
        public void MissingFileLoadsAsNull()
        {
            // A missing file gives null rather than an exception.
            Assert.Null(_load());
        }

        [Fact]
        public void SavingAgainTruncates()
        {
            XMLUtils.SaveToXmlFile(typeof(Sample), new Sample { Name = new string('x', 500) }, _path);
            // If the file were not cut short, leftover text from the 500-character save would
            // break the XML or change the name.
            XMLUtils.SaveToXmlFile(typeof(Sample), new Sample { Name = "short" }, _path);
            Assert.Equal("short", _load().Name);
        }

        [Fact]
        public void FailedLoadOrSaveLeavesFileFree()
        {
            XMLUtils.SaveToXmlFile(typeof(Sample), new Sample { Name = "ok" }, _path);
            File.WriteAllText(_path, "<Sample><Name>broken");
            // Cut-off XML throws InvalidOperationException.
            Assert.Throws<System.InvalidOperationException>(() => _load());
            // A string passed as a Sample also throws.
            Assert.Throws<System.InvalidOperationException>(() => XMLUtils.SaveToXmlFile(typeof(Sample), "not a sample", _path));
            // This save succeeds only if neither failure left the file open.
            XMLUtils.SaveToXmlFile(typeof(Sample), new Sample { Name = "saved" }, _path);
            Assert.Equal("saved", _load().Name);
        }
    }
}
