using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Utils.Tests
{
    /// <summary>
    /// Shows the real dialogs (under xvfb-run) and closes each by clicking one of its buttons.
    /// </summary>
    public class DialogTests
    {
        private Form _shown;
        private string _dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        /// <summary>
        /// Starts a timer that, once the next dialog is open, clicks its button with the given text.
        /// </summary>
        private void _clickWhenShown(string buttonText)
        {
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += (s, e) =>
            {
                if (Application.OpenForms.Count == 0)
                {
                    return;
                }
                timer.Stop();
                _shown = Application.OpenForms[0];
                foreach (Control c in _shown.Controls)
                {
                    if (c is Button && c.Text == buttonText)
                    {
                        ((Button)c).PerformClick();
                        return;
                    }
                }
            };
            timer.Start();
        }

        [Fact]
        public void ErrorMessageShowsTextWithCaption()
        {
            _clickWhenShown("OK");
            GeneralUtils.ShowErrorMessage("保存できません");
            Assert.Equal("エラー", _shown.Text);
            // Mono's message box paints its text itself; the form keeps it in this field.
            FieldInfo text = _shown.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.Equal("保存できません", text.GetValue(_shown));
        }

        [Fact]
        public void OpenFileDlgReturnsChosenPathOrEmptyOnCancel()
        {
            Directory.CreateDirectory(_dir);
            File.WriteAllText(Path.Combine(_dir, "in.txt"), "");
            _clickWhenShown("Open");
            Assert.Equal(Path.Combine(_dir, "in.txt"), FileUtils.OpenFileDlg(_dir, "in.txt", "txt", "Text|*.txt"));
            _clickWhenShown("Cancel");
            Assert.Equal(string.Empty, FileUtils.OpenFileDlg());
        }

        [Fact]
        public void SaveFileDlgReturnsChosenPathOrEmptyOnCancel()
        {
            Directory.CreateDirectory(_dir);
            _clickWhenShown("Save");
            Assert.Equal(Path.Combine(_dir, "out.txt"), FileUtils.SaveFileDlg(_dir, "out.txt", "txt", "Text|*.txt"));
            _clickWhenShown("Cancel");
            Assert.Equal(string.Empty, FileUtils.SaveFileDlg());
        }
    }
}
