/*
 * Saves one object of any type to a file and loads it back with BinaryFormatter, and includes
 * private helpers that turn an object into UTF-8 XML text and back. A file written by
 * SetSettingToFile is meant to be read by GetSettingFromFile for the same type. Both methods catch
 * every exception, so a failed read or write never reaches the caller. RemoveInvalidFileNameChars
 * stands apart and cleans a name before it is used as a path.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace dortavel.geodesy.drawing {

    public class Serialization {
        /// <summary>
        /// Returns default(T) when the file is missing, when it is empty, or when reading or the
        /// cast throws, so a caller cannot tell a failed read from a file without data.
        /// </summary>
        public static T GetSettingFromFile<T>(String filename) {

            if (File.Exists(filename)) {
                T result = default(T);
                Stream readStream = null;
                try {
                    readStream = File.OpenRead(filename);
                    readStream.Position = 0;
                    BinaryFormatter bf = new BinaryFormatter();
                    // With the Simple style, assembly names are not matched by full version. Types
                    // can then still be resolved after their assembly version changes.
                    bf.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
                    bf.Binder = new geosuite.transformer.Serialization.SettingsBinder();
                    // A zero-length file, which SetSettingToFile writes for a null setting, skips
                    // Deserialize and gives default(T).
                    if (readStream.Length > 0)
                        result = ((T)bf.Deserialize(readStream));
                    readStream.Close();
                } catch (Exception e) {
                    String s = e.Message;
                } finally {
                    if (readStream != null)
                        readStream.Close();
                }

                return result;
            }
            return default(T);
        }
        public static void SetSettingToFile<T>(String filename, T setting) {
            Stream write_stream = null;
            try {
                // File.Create empties an existing file before anything is written.
                write_stream = File.Create(filename);
                BinaryFormatter serialize = new BinaryFormatter();
                serialize.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
                // A null setting leaves an empty file behind, and reading that file back gives
                // default(T).
                if (setting != null) {
                    serialize.Serialize(write_stream, setting);
                }
                return;
            } catch (Exception e) {
                String s = e.Message;
                return;
            } finally {
                if (write_stream != null)
                    write_stream.Close();
            }
        }
        private static String UTF8ByteArrayToString(Byte[] characters)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            string constructedString = encoding.GetString(characters);
            return (constructedString);
        }

        private static Byte[] StringToUTF8ByteArray(String pXmlString)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            Byte[] byteArray = encoding.GetBytes(pXmlString);
            return byteArray;
        }
        private static String SerializeObject<T>(T obj)
        {
            try
            {
                MemoryStream memoryStream = new MemoryStream();
                XmlSerializer xs = new XmlSerializer(typeof(T));
                XmlTextWriter writer = new XmlTextWriter(memoryStream, Encoding.UTF8);

                xs.Serialize(writer, obj);
                // The bytes are taken from the MemoryStream behind the writer. They are returned
                // as text, or as an empty string if serialization throws.
                return UTF8ByteArrayToString(((MemoryStream)writer.BaseStream).ToArray());

            }
            catch (Exception)
            {
            }
            return String.Empty;
        }
        
        private static T DeserializeObject<T>(String xml)
        {
            XmlSerializer xs = new XmlSerializer(typeof(T));

            MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(xml));
            XmlTextWriter writer = new XmlTextWriter(memoryStream, Encoding.UTF8);

            return (T)xs.Deserialize(memoryStream);
        }

        public static String RemoveInvalidFileNameChars(String filename) {
            char[] ca = Path.GetInvalidFileNameChars();
            foreach (char c in ca) {
                // Invalid characters are removed rather than replaced, so "a/b" becomes "ab".
                filename = filename.Replace(c.ToString(), "");
            }
            return filename;
        }

    }
}
