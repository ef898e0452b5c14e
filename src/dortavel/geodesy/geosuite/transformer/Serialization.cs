using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace dortavel.geodesy.geosuite.transformer
{
	public class Serialization
	{
		/********************************************************************** Public  Members ***********************************************************************/

		/// <summary>
		/// Method to Load a serializable object from disk.
		/// </summary>
		/// <param name="name">Specification of object to load. Can be a single filename or pathname to filename</param>
		/// <typeparam name="T">specification of object to load </typeparam>
		public static T GetSettingFromFile<T>(string name)
		{
			return GetSettingFromFile<T>(name, Properties.Settings.Default.DirSettings);
		}
		
		/// <summary>
		/// Method to Load a serializable object from disk.
		/// </summary>
		/// <param name="name">Specification of object to load. Can be a single filename or pathname to filename</param>
		/// <typeparam name="T">specification of object to load </typeparam>
		public static T GetSettingFromFile<T>(string name, string baseFolder)
		{
			string file = name;

			if ((file.IndexOf(Path.DirectorySeparatorChar)) == -1) // if only filename open from current directory
			{
				if (((typeof(T).Name).CompareTo("LtopSettings")==0) || 
					((typeof(T).Name).CompareTo("LnausSettings")==0))
					file = baseFolder + Path.DirectorySeparatorChar + name + ".glt";
				else
					file = baseFolder + Path.DirectorySeparatorChar + name + ".dat";
			}

			if (File.Exists(file))
			{
				T setting = default(T);
				Stream streamForReading = null;
				try
				{
					streamForReading = File.OpenRead(file);
					streamForReading.Position = 0;

					BinaryFormatter formatter = new BinaryFormatter();
					formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
					formatter.Binder = new SettingsBinder();
					if (streamForReading.Length > 0)
					{
						setting = (T)formatter.Deserialize(streamForReading);
					}
					streamForReading.Close();
					return setting;
				}
				catch (Exception)
				{
				}
				finally
				{
					if (streamForReading != null)
						streamForReading.Close();
				}
			}
			return default(T);
		}

		/// <summary>
		/// Method to Save a serializable object to disk. 
		/// </summary>
		/// <param name="name">Name of object to save. Can be a single filename or pathname to filename</param>
		/// <param name="setting">The object to save</param>
		/// <typeparam name="T">specification of object to save </typeparam>
		public static void SetSettingToFile<T>(string name, T setting)
		{
			SetSettingToFile<T>(name, setting, Properties.Settings.Default.DirSettings);
		}

		/// <summary>
		/// Method to Save a serializable object to disk. 
		/// </summary>
		/// <param name="name">Name of object to save. Can be a single filename or pathname to filename</param>
		/// <param name="setting">The object to save</param>
		/// <typeparam name="T">specification of object to save </typeparam>
		public static void SetSettingToFile<T>(string name, T setting, string baseFolder)
		{
			string file = name;

			if ((file.IndexOf(Path.DirectorySeparatorChar)) == -1) // if only filename open from current directory
			{
				string folder = baseFolder; 
				if (!Directory.Exists(folder))
					Directory.CreateDirectory(folder);

				if (((typeof(T).Name).CompareTo("LtopSettings")==0) ||
					((typeof(T).Name).CompareTo("LnausSettings")==0))
					file = folder + Path.DirectorySeparatorChar + name + ".glt";
				else
					file = folder + Path.DirectorySeparatorChar + name + ".dat";
			}

			Stream streamForWriting = null;
			try
			{
				streamForWriting = File.Create(file);
				BinaryFormatter formatter = new BinaryFormatter();
				if (setting != null)
				{
					formatter.Serialize(streamForWriting, setting);
				}
			}
			catch (DirectoryNotFoundException)
			{
				Directory.CreateDirectory(baseFolder);

				streamForWriting = File.Create(file);
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
				if (setting != null)
				{
					formatter.Serialize(streamForWriting, setting);
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				if (streamForWriting != null)
					streamForWriting.Close();
			}
		}

		/// <summary>
		/// Method to check if files are in the settings folder (DirSettings) are read-only
		/// </summary>
		/// <param name="name">Name of object to check. Can be a single filename or filename in path</param>
		public static bool IsSettingReadOnly(string name)
		{
			string dir = Properties.Settings.Default.DirSettings;

			string file = name;

			if ((file.IndexOf(Path.DirectorySeparatorChar)) == -1) // if only filename open from current directory
			{
				file = dir + Path.DirectorySeparatorChar + name; 
			}

			bool result=false;
			try
			{
				result = (File.GetAttributes(file) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
			}
			catch (Exception)
			{}

			return result;
		}

		/********************************************************************** Private  Members ***********************************************************************/
		/// <summary>
		/// Convert an array of UTF8 coded bytes to a string. 
		/// </summary>
		private static string UTF8ByteArrayToString(Byte[] characters)
		{

			UTF8Encoding encoding = new UTF8Encoding();
			String constructedString = encoding.GetString(characters);
			return (constructedString);
		}

		/// <summary>
		/// Convert a string to an array of bytes which is UTF8 encoded
		/// </summary>
		private static Byte[] StringToUTF8ByteArray(string pXmlString)
		{
			UTF8Encoding encoding = new UTF8Encoding();
			Byte[] byteArray = encoding.GetBytes(pXmlString);
			return byteArray;
		}
		private static string SerializeObject<T>(T obj) 
		{
			try 
			{
				string xmlString;
				MemoryStream memoryStream = new MemoryStream();
				XmlSerializer xs = new XmlSerializer(typeof(T));
				XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
				xs.Serialize(xmlTextWriter, obj);
				xmlString = UTF8ByteArrayToString(((MemoryStream)xmlTextWriter.BaseStream).ToArray());
				return xmlString;
			}
			catch(Exception) 
			{
				return string.Empty;
			}
		}
		private static T DeserializeObject<T>(string xml) 
		{
			XmlSerializer xs = new XmlSerializer(typeof(T));
			MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(xml));
			XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
			XmlReaderSettings readerSettings = new XmlReaderSettings();
			readerSettings.DtdProcessing = DtdProcessing.Prohibit;
			readerSettings.XmlResolver = null;
			return (T)xs.Deserialize(XmlReader.Create(memoryStream, readerSettings));
		}
		/// <summary>
		/// Example: out?put.txt becomes output.txt so that the returned string can be used as a valid filename
		/// </summary>
		public static string RemoveInvalidFileNameChars(string filename)
		{
			char[] filechars = Path.GetInvalidFileNameChars();
			foreach (char c in filechars)
			{
				filename = filename.Replace(c.ToString() , "");
			}
			return filename;
		}

		/// <summary>
		/// Admits only the types that settings files hold: the program's own types, primitives and strings, arrays of these,
		/// List, Dictionary (with its pairs and default comparer) and Hashtable, the colour, font and dash style of a layer
		/// style and the holder of a Type field. Any other type in a file stops the load before the formatter builds it.
		/// </summary>
		internal class SettingsBinder : SerializationBinder
		{
			private static readonly string[] _frameworkTypes = { "System.Collections.Hashtable", "System.Collections.Generic.List`1", "System.Collections.Generic.Dictionary`2",
				"System.Collections.Generic.KeyValuePair`2", "System.Collections.Generic.GenericEqualityComparer`1", "System.UnitySerializationHolder",
				"System.Drawing.Color", "System.Drawing.Font", "System.Drawing.FontStyle", "System.Drawing.GraphicsUnit", "System.Drawing.Drawing2D.DashStyle" };

			public override Type BindToType(string assemblyName, string typeName)
			{
				Type type = Type.GetType(typeName + ", " + assemblyName, true);
				if (!IsAdmitted(type))
					throw new SerializationException("Type not admitted in a settings file: " + type);
				return type;
			}

			private static bool IsAdmitted(Type type)
			{
				if (type.IsArray)
					return IsAdmitted(type.GetElementType());
				if (type.IsGenericType && !type.IsGenericTypeDefinition)
					return IsAdmitted(type.GetGenericTypeDefinition()) && Array.TrueForAll(type.GetGenericArguments(), IsAdmitted);
				return type.Assembly == typeof(SettingsBinder).Assembly || type.IsPrimitive || type == typeof(string) || Array.IndexOf(_frameworkTypes, type.FullName) > -1;
			}
		}
	}
}
