/*
 * Keeps settings for this program between runs and shows the helper library in use. It loads the
 * saved settings or starts from defaults, counts this run, appends a line to a log beside the
 * executable, and applies then undoes and redoes one text change. It then asks for a file and
 * saves the settings again. The one settings object is shared by every stage, and it is saved only
 * at the end, so the new count and any chosen file are kept together.
 */
using System;
using System.IO;
using Utils;
using Utils.Settings;

namespace Example
{
    /// <summary>
    /// The settings this program keeps between runs.
    /// </summary>
    public class ExampleSettings
    {
        /// <summary>
        /// Goes up once on each run, before it is logged and saved.
        /// </summary>
        public int RunCount;
        /// <summary>
        /// Starts empty rather than null, so a first run that is cancelled prints an empty name;
        /// later runs keep the earlier value when no file is chosen.
        /// </summary>
        public string LastFile = "";
    }

    /// <summary>
    /// Undoes and redoes one change of the text.
    /// </summary>
    public class TextChange : UndoEventBase
    {
        /// <summary>
        /// The caller's array is kept, not its contents, so every change lands in the caller's
        /// text[0].
        /// </summary>
        private string[] _text;
        private string _oldText;
        private string _newText;

        /// <summary>
        /// Applies the change at once and records the old value first, so the change must be built
        /// only when it should take effect; text needs at least one element.
        /// </summary>
        public TextChange(string[] text, string newText)
        {
            _text = text;
            _oldText = text[0];
            _newText = newText;
            text[0] = newText;
        }

        public override void DoUndo()
        {
            _text[0] = _oldText;
        }

        public override void DoRedo()
        {
            _text[0] = _newText;
        }
    }

    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            string settingPath = GeneralUtils.GetNamedSettingPath("Example");
            // A missing file loads as null, so a first run falls back to defaults.
            ExampleSettings settings = (ExampleSettings)XMLUtils.LoadFromXmlFile(typeof(ExampleSettings), settingPath);
            if (settings == null)
            {
                settings = new ExampleSettings();
            }
            settings.RunCount++;

            string exeDir = GeneralUtils.GetExeDir();
            string logPath = Path.Combine(exeDir, "example.log");
            // The using block disposes the log at its end, so the file is closed before the
            // program goes on.
            using (ThreadLogFile log = new ThreadLogFile(logPath, true))
            {
                log.WriteLine(DateTime.Now + " 起動 " + settings.RunCount);
            }
            Console.WriteLine("Wrote a line to " + logPath);

            string[] text = { "before" };
            UndoManager undo = new UndoManager();
            // The step must be opened before the event is added. TextChange already sets "after",
            // so Undo brings back "before" and Redo sets "after" again.
            undo.NewStep();
            undo.AddEvent(new TextChange(text, "after"));
            undo.Undo();
            Console.WriteLine("Undo: text is " + text[0]);
            undo.Redo();
            Console.WriteLine("Redo: text is " + text[0]);

            // An empty result means the dialog was cancelled.
            string file = FileUtils.OpenFileDlg(exeDir, null, null, "All files|*.*");
            if (string.IsNullOrEmpty(file))
            {
                GeneralUtils.ShowErrorMessage("No file was chosen.");
            }
            else
            {
                settings.LastFile = file;
            }
            Console.WriteLine("Chosen file: " + settings.LastFile);

            // Saved on both branches, so the new run count is kept even when no file was chosen.
            XMLUtils.SaveToXmlFile(typeof(ExampleSettings), settings, settingPath);
            Console.WriteLine("Run " + settings.RunCount + ", settings saved to " + settingPath);
        }
    }
}
