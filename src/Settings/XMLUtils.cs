/*
 * Loads and saves objects as XML files with XmlSerializer, taking the type at each call. Loading a
 * missing file returns null, and saving creates the parent folder first.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Utils.Settings
{
    public class XMLUtils
    {
        public XMLUtils()
        {
        }

        public static object LoadFromXmlFile(Type t, string path)
        {
            if (!File.Exists(path))
            {
                return null;
            }
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                XmlSerializer xs = new XmlSerializer(t);
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                // DTDs are refused and no resolver is set, so the reader neither processes
                // document type definitions nor fetches external resources.
                readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                readerSettings.XmlResolver = null;
                XmlReader reader = XmlReader.Create(fs, readerSettings);
                object o = xs.Deserialize(reader);
                reader.Close();
                fs.Close();
                return o;
            }
        }

        public static void SaveToXmlFile(Type t, object setting, string path)
        {
            FileUtils.CreateDirIfNotExists(path);
            // FileMode.Create truncates an existing file, so the whole file is replaced by the new
            // serialization.
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                XmlSerializer xs = new XmlSerializer(t);
                xs.Serialize(fs, setting);
                fs.Close();
            }

        }
    }
}
