/*
 * Reads and writes GeoPackage geometry tables through Mono.Data.Sqlite. An instance keeps only a
 * connection string, and each public method opens and disposes its own connection. Reading goes
 * from GetGeometryColumns to GetPrimaryKeyColumn to GetGeometries, which parses each blob with
 * GpkgStandardBinary.Read and a WKBReader. Writing encodes each geometry as a header plus WKB and
 * updates rows by key. A "no such function" error may lead GetTriggers, DeleteTriggers and
 * CreateTriggers to drop the table's AFTER UPDATE triggers and restore them. CheckRequirements
 * separately validates a file's header, application id and extension.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using Mono.Data.Sqlite;
using System.Runtime.Serialization;
using dortavel.geodesy.parsers.geopackage.Geometry;
using System.Diagnostics.Contracts;
using System.Data;

/// <summary>
/// The top-level namespace containing all GeoPackage concepts.
/// </summary>
namespace dortavel.geodesy.parsers.geopackage
{
	public class GeoPackage
	{
		/// <summary>
		/// Built once in the constructor; every method opens a fresh connection from it, so
		/// MaxPoolSize changes after construction do not affect this instance.
		/// </summary>
		private readonly string _connectionString;

		/// <summary>
		/// Connection pool size used for new connection strings
		/// </summary>
		public static volatile int MaxPoolSize;

		/// <summary>
		/// Reading or writing to/from a GeoPackage
		/// </summary>
		public GeoPackage(string dbPath, string password = null)
		{
			// Opens nothing here; with FailIfMissing set by default, a missing file surfaces only
			// at the first Open.
			this._connectionString = CreateConnectionString(dbPath, password);
		}
		/// <summary>
		/// Returns all of the values of the column dimensions of each geometry 
		/// </summary>
		public GpkgGeometryColumn[] GetGeometryColumns()
		{
			var retVal = new List<GpkgGeometryColumn>();
			using (var cn = new SqliteConnection(_connectionString))
			{
				cn.Open();
				using (var cmd = new SqliteCommand("SELECT * FROM \"gpkg_geometry_columns\";", cn))
				{
					using (var reader = cmd.ExecuteReader())
					{
						while (reader.Read())
						{
							// Ordinals are looked up by name, so the table's column order does not
							// matter.
							var tableNamePos = reader.GetOrdinal("table_name");
							var columnNamePos = reader.GetOrdinal("column_name");
							var geometryTypeNamePos = reader.GetOrdinal("geometry_type_name");
							var srsIdPos = reader.GetOrdinal("srs_id");
							var zPos = reader.GetOrdinal("z");
							var mPos = reader.GetOrdinal("m");

							var tableName = reader.GetString(tableNamePos);
							var columnName = reader.GetString(columnNamePos);
							var geometryTypeName = reader.GetString(geometryTypeNamePos);
							var srsId = reader.GetInt32(srsIdPos);
							var z = reader.GetByte(zPos);
							var m = reader.GetByte(mPos);
							retVal.Add(new GpkgGeometryColumn(tableName, columnName, geometryTypeName, srsId, z, m));
						}
					}
				}
			}
			return retVal.ToArray();
		}

		/// <summary>
		/// Wraps a name in double quotes and doubles any inner quote, so my"tab becomes "my""tab".
		/// A null name becomes an empty quoted identifier.
		/// </summary>
		private static string QuoteIdentifier(string name)
		{
			return "\"" + (name ?? string.Empty).Replace("\"", "\"\"") + "\"";
		}

		/// <summary>
		/// Runs on the caller's connection, so it sees that connection's open transaction. Null or
		/// empty tableNames leaves the filter list empty, and then no trigger is returned.
		/// </summary>
		private GpkgTrigger[] GetTriggers(string[] tableNames, SqliteConnection cn)
		{
			var retVal = new List<GpkgTrigger>();
			var tableNamesList = new List<string>();
			if (tableNames != null && tableNames.Length > 0)
			{
				tableNamesList.AddRange(tableNames);
			}
			var sqlCommand = "select * from sqlite_master where type = 'trigger';";
			using (var cmd = new SqliteCommand(sqlCommand, cn))
			{
				using (var reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						string name = null;
						string sql = null;
						var fields = new Dictionary<string, object>();
						// Splits each sqlite_master row: name and sql are kept apart, and every
						// other column goes into fields, which is where tbl_name is looked up
						// below.
						for (int i = 0; i < reader.FieldCount; i++)
						{
							var key = reader.GetName(i);
							var value = reader.GetValue(i);
							if (key.CompareTo("name") == 0)
								name = value.ToString();
							else if (key.CompareTo("sql") == 0)
								sql = value.ToString();
							else
								fields.Add(key, value);
						}
						if (name != null && (fields["tbl_name"] != null && tableNamesList.Contains(fields["tbl_name"] as string)))
							retVal.Add(new GpkgTrigger(name, sql, fields));
					}
				}
			}
			return retVal.ToArray();
		}
		/// <summary>
		/// A null type drops every given trigger. Otherwise only triggers whose SQL contains the
		/// type in capitals between " AFTER " and a space are dropped; "update" matches " AFTER
		/// UPDATE ". Drop failures are ignored, but the trigger is still returned, so the result is
		/// what CreateTriggers later replays.
		/// </summary>
		private GpkgTrigger[] DeleteTriggers(GpkgTrigger[] triggers, string type, SqliteConnection cn)
		{
			var retVal = new List<GpkgTrigger>();
			for (int i = 0; i < triggers.Length; i++)
			{
				// Single quotes in the name are doubled so the name stays one SQL string literal.
				var sqlCommand = "DROP TRIGGER '" + (triggers[i].Name ?? string.Empty).Replace("'", "''") + "';";
				if (type == null || triggers[i].Sql.IndexOf(" AFTER " + type.ToUpper() + " ") > -1)
				{
					using (var cmd = new SqliteCommand(sqlCommand, cn))
					{
						try
						{
							//trigger might not exist
							cmd.ExecuteNonQuery();
						}
						catch (Exception) { }
					}
					retVal.Add(triggers[i]);
				}
			}
			return retVal.ToArray();
		}
		/// <summary>
		/// Replays each stored CREATE TRIGGER statement and ignores failures. The result is the sum
		/// of the ExecuteNonQuery return values, not a count of triggers created.
		/// </summary>
		private int CreateTriggers(GpkgTrigger[] triggers, SqliteConnection cn)
		{
			var retVal = 0;
			for (int i = 0; i < triggers.Length; i++)
			{
				using (var cmd = new SqliteCommand(triggers[i].Sql, cn))
				{
					try
					{
						retVal += cmd.ExecuteNonQuery();
					}
					catch (Exception) { }
				}
			}
			return retVal;
		}
		/// <summary>
		///  Returns the pKeyColumn of the given table that has a primary key.
		///  We assume that our tables have a single primary key otherwise 
		///   the result set will be blank
		/// </summary>
		public GpkgPrimaryKey GetPrimaryKeyColumn(string tableName)
		{
			// Stays null when tableName is null or when no column is flagged as a key.
			GpkgPrimaryKey retVal = null;

			if (tableName != null)
			{
				var sqlCommand = "SELECT * FROM " + QuoteIdentifier(tableName) + ";";
				using (var cn = new SqliteConnection(_connectionString))
				{
					cn.Open();
					using (var cmd = new SqliteCommand(sqlCommand, cn))
					{
						// Column metadata comes from the schema, so no row needs to be read and
						// an empty table still yields its key column.
						using (var reader = cmd.ExecuteReader(CommandBehavior.SingleRow))
						{
							if (reader.FieldCount > 0)
							{
								var schema = reader.GetSchemaTable();
								for (int i = 0; i < reader.FieldCount; i++)
								{
									var fieldName = reader.GetName(i);
									string dataType = schema.Rows[i]["DataTypeName"] as string;
									// The first column flagged IsKey wins, so for a composite key
									// only its first column is returned.
									bool primaryKey = (bool)schema.Rows[i]["IsKey"];
									if (primaryKey)
									{
										retVal = new GpkgPrimaryKey(tableName, fieldName, dataType);
										break;
									}
								}
							}
						}
					}
				}
			}
			return retVal;
		}
		public Geometry.Geometry[] GetGeometries(string tableName, string geometryColumnName, GpkgPrimaryKey pKeyColumn)
		{
			var geometryList = new List<Geometry.Geometry>();
			// pKeyColumn must not be null. The geometry is read as bytes, since the reader gives a
			// column declared POINT or MULTIPOINT (its type name holds INT) as an Int64.
			var sqlCommand = "SELECT " + QuoteIdentifier(pKeyColumn.ColumnName) + "," + QuoteIdentifier(geometryColumnName) + " FROM " + QuoteIdentifier(tableName) + ";";
			using (var cn = new SqliteConnection(_connectionString))
			{
				cn.Open();
				using (var cmd = new SqliteCommand(sqlCommand, cn))
				{
					using (var reader = cmd.ExecuteReader())
					{
						while (reader.Read())
						{
							// The key value is kept as a boxed object and handed to the parsed
							// geometry as its id.
							var primary_key_id = reader.GetValue(reader.GetOrdinal(pKeyColumn.ColumnName));
							var wkbReader = new WKBReader();
							using (var ms = new MemoryStream(GetBytes(reader, reader.GetOrdinal(geometryColumnName))))
							{
								using (var br = new BinaryReader(ms))
								{
									// GpkgStandardBinary.Read consumes the GeoPackage header and
									// then the WKB body from the same stream.
									geometryList.Add(GpkgStandardBinary.Read(br, wkbReader, primary_key_id));
								}
							}
						}
					}
				}
			}
			return geometryList.ToArray();
		}               

		// This returns the data deep-copied. 
		private static  byte[] GetBytes ( SqliteDataReader reader, int ordinal)
		{
			// Reads column ordinal in 2 KB pieces until GetBytes returns 0; a 5000-byte blob arrives as
			// 2048 + 2048 + 904 bytes.
			const int CHUNK_SIZE = 2 * 1024;
			var buffer = new byte[CHUNK_SIZE];
			long bytesRead;
			long fieldOffset = 0;
			using (var stream = new MemoryStream())
			{
				while ((bytesRead = reader.GetBytes(ordinal, fieldOffset, buffer, 0, buffer.Length)) > 0)
				{
					stream.Write(buffer, 0, (int)bytesRead);
					fieldOffset += bytesRead;
				}
				// ToArray returns a new array sized to the bytes written, so the result does not
				// share the reused chunk buffer.
				return stream.ToArray();
			}
		}		
		
		public void SetGeometries(string tableName, string geometryColumnName, string pkeyColumnName, Geometry.Geometry[] geometries, bool removeTriggersIfNecessary)
		{
			using (var cn = new SqliteConnection(_connectionString))
			{
				cn.Open();
				// All updates share one transaction that is committed only after the loop, so an
				// exception escaping the loop leaves nothing committed.
				using (var trans = cn.BeginTransaction())
				{
					using (var cmd = new SqliteCommand("UPDATE " + QuoteIdentifier(tableName) + " SET " + QuoteIdentifier(geometryColumnName) + " = @Blob WHERE (" + QuoteIdentifier(pkeyColumnName) + " = @Objid)", cn))
					{
						var wkbWriter = new WKBWriter();

						GpkgTrigger[] removedTriggers = null;
						GpkgTrigger[] triggers = null;

						for (var i = 0; i < geometries.Length; i++)
						{
							var wkb = wkbWriter.Write(geometries[i]);
							// The buffer is sized exactly to header plus WKB, for example an
							// 8-byte header and a 21-byte WKB give 29 bytes. The fixed-size
							// MemoryStream cannot grow past that.
							var buf = new byte[geometries[i].GpkgBinaryHeader.GetByteLength() + wkb.Length];
							using (var ms = new MemoryStream(buf))
							{
								using (var br = new BinaryWriter(ms))
								{
									GpkgStandardBinary.Write(br, geometries[i].GpkgBinaryHeader, wkb);
								}
							}
							var blobParam = new SqliteParameter("@Blob", DbType.Binary, wkb.Length, ParameterDirection.Input, true, 0, 0, null, DataRowVersion.Default, buf);
							cmd.Parameters.Add(blobParam);
							cmd.Parameters.AddWithValue("@Objid", geometries[i].ObjectId);
							try
							{
								cmd.ExecuteNonQuery();
							}
							catch (Exception ex)
							{							
								// A "no such function" error comes from a trigger that calls a
								// function not registered on this connection. When
								// removeTriggersIfNecessary is set, the table's AFTER UPDATE
								// triggers are dropped and the same row is retried once;
								// any other error is rethrown.
								if (removeTriggersIfNecessary && ex.Message.ToLower().StartsWith("sqlite error") && ex.Message.ToLower().Contains("no such function"))
								{
									triggers = GetTriggers(new string[] { tableName }, cn);
									removedTriggers = DeleteTriggers(triggers, "UPDATE", cn);
									// Retries the same row once after the triggers are dropped; if
									// it fails again, the exception leaves the catch block.
									cmd.ExecuteNonQuery();
								}
								else
									throw ex;
							}
						}
						// Restored on the same connection before Commit, so the recreated triggers
						// are part of the same transaction.
						if (removedTriggers != null && removedTriggers.Length > 0)						
							CreateTriggers(removedTriggers, cn);
						wkbWriter = null;
					}
					trans.Commit();
				}
			}	 
		}		
		
		
		/// <summary>
		/// Performs the same per-row update without a transaction, so each row commits on its own.
		/// It drops triggers on a "no such function" error whatever removeTriggersIfNecessary
		/// holds.
		/// </summary>
		internal void SetGeometriesSlow(string tableName, string geometryColumnName, string pkeyColumnName, Geometry.Geometry[] geometries, bool removeTriggersIfNecessary)
		{
			var cmdText = "UPDATE " + QuoteIdentifier(tableName) + " SET " + QuoteIdentifier(geometryColumnName) + " = @Blob WHERE (" + QuoteIdentifier(pkeyColumnName) + " = @Objid)";
			var cn = new SqliteConnection(_connectionString);
			cn.Open();
			var cmd = new SqliteCommand(cmdText, cn);
			var wkbWriter = new WKBWriter();
			GpkgTrigger[] removedTriggers = null;
			GpkgTrigger[] triggers = null;

			for (var i = 0; i < geometries.Length; i++)
			{
				var wkb = wkbWriter.Write(geometries[i]);
				var buf = new byte[geometries[i].GpkgBinaryHeader.GetByteLength() + wkb.Length];
				using (var ms = new MemoryStream(buf))
				{
					using (var br = new BinaryWriter(ms))
					{
						GpkgStandardBinary.Write(br, geometries[i].GpkgBinaryHeader, wkb);
					}
				}				
				var blobParam = new SqliteParameter("@Blob", DbType.Binary, wkb.Length, ParameterDirection.Input, true, 0, 0, null, DataRowVersion.Default, buf);
				cmd.Parameters.Add(blobParam);
				cmd.Parameters.AddWithValue("@Objid", geometries[i].ObjectId);
				try
				{
					cmd.ExecuteNonQuery();
				}
				catch (Exception ex)
				{
					if (ex.Message.ToLower().StartsWith("sqlite error") && ex.Message.ToLower().Contains("no such function"))
					{
						triggers = GetTriggers(new string[] { tableName }, cn);
						removedTriggers = DeleteTriggers(triggers, "UPDATE", cn);
						cmd.ExecuteNonQuery();
					}
					else
						throw ex;
				}
			}
			// Triggers dropped during the loop are recreated only after all rows are written.
			if (removedTriggers != null && removedTriggers.Length > 0)
				CreateTriggers(removedTriggers, cn);
			wkbWriter = null;
			cmd.Dispose();
			cn.Close();
			cn.Dispose();
		}

		/// <summary>
		/// Checks that the file meets the basic GeoPackage requirements.
		/// </summary>
		/// <param name="dbPath">The path to the database</param>
		/// <param name="password">The password to the database</param>
		public static void CheckRequirements(string dbPath, string password = null)
		{
			// Strips "file:" so a URI-style path can be checked with File.Exists. The connection
			// string below still uses the original dbPath.
			var path_to_db = dbPath.Replace("file:", "");
			if (!File.Exists(path_to_db)) {
				throw new FileNotFoundException("The geopackage file was not found", path_to_db);
			}

			/* REQUIREMENT: A GeoPackage with version 1.0 SHALL contain 'Sqlite format 3' in the first 16
			 * bytes of the database header. */

			using (var fs = File.OpenRead(path_to_db))
			{
				byte[] db_header = new byte[16];
				// One Read call must return all 16 bytes, so a file shorter than that is rejected
				// here.
				if (fs.Read(db_header, 0, 16) != 16)
				{
					throw new GeoPackageException("File not long enought to hold valid header");
				}

				var decoder = Encoding.ASCII.GetDecoder();
				var charCount = decoder.GetCharCount(db_header, 0, 16);
				var chars = new char[charCount];
				decoder.GetChars(db_header, 0, 16, chars, 0);
				// Compares in lower case, so the header text matches regardless of letter case.
				if (!(new string(chars)).ToLower().Contains("sqlite format 3"))
				{
					throw new GeoPackageException("Violation of requirement 1:\nThe first 16 bytes of a GeoPackage SHALL contain 'Sqlite format 3'");
				}


				/* Check GP10 header. */
				db_header = new byte[4];
				fs.Seek(68, SeekOrigin.Begin);
				fs.Read(db_header, 0, 4);
				fs.Close();
				
				if (BitConverter.ToInt32(db_header, 0) != 808538183)
				{
					throw new GeoPackageException("Violation of requirement 2:\nA GeoPackage SHALL contain 0x47503130 ('GP10' in ASCII) in the application id field of the Sqlite database header to indicate a GeoPackage version 1.0 file.");
				}
			}			
			/* REQUIREMENT: GeoPackage version 1.0 files SHALL contain 0x47503130 ('GP10' in ASCII) in the
			 * application id field of the SQLite database header. */            
			var cnstr = CreateConnectionString(dbPath,password);
			// Starts at -1 so that a value never set fails the check below. Reading the id through
			// SQLite uses the password, so an encrypted file can also be checked.
			var application_id = -1;
			using (var cn = new SqliteConnection(cnstr))			
			{			
				using (var cmd = new SqliteCommand("PRAGMA application_id;", cn))
				{
					cmd.Connection.Open();
					application_id = Convert.ToInt32(cmd.ExecuteScalar());
				}
			}
			
			if (application_id != 1196437808)
			{
				throw new GeoPackageException("Violation of requirement 2:\nA GeoPackage SHALL contain 0x47503130 ('GP10' in ASCII) in the application id field of the Sqlite database header to indicate a GeoPackage version 1.0 file.");
			}

			// The extension is checked last, so a wrongly named file is opened and passes the
			// header checks before being rejected. Both .gpkg and .gpkx are accepted, in any case.
			var ext = Path.GetExtension(path_to_db);
			if (string.IsNullOrEmpty(ext) || (ext.ToLowerInvariant() != ".gpkg" && ext.ToLowerInvariant() != ".gpkx"))
			{

				throw new GeoPackageException("Violation of requirement 3:\nA GeoPackage SHALL have the file extension name '.gpkg'.\nIt is RECOMMENDED that Extended GeoPackages use the file extension '.gpkx', but this is NOT a GeoPackage requirement");
			}
		}
		/// <summary>
		/// Example: ("a.gpkg", null) with MaxPoolSize 0 yields "Data
		/// Source=a.gpkg;version=3;FailIfMissing=True;". Setting mustExist to false omits the last
		/// part.
		/// </summary>
		public static string CreateConnectionString(string filename, string password, bool mustExist = true)
		{
			StringBuilder buf = new StringBuilder(512);
			buf.AppendFormat("Data Source={0};version=3;", filename);
			// The volatile field is read once into a local, so the test and the appended size use
			// the same value. Pooling is added only for sizes above 1.
			var poolSize = MaxPoolSize;
			if( poolSize > 1)
				buf.AppendFormat("Pooling=true;Max Pool Size={0};", poolSize);
			if (!string.IsNullOrWhiteSpace(password))
				buf.AppendFormat("Password={0};", password);
			if (mustExist)
				buf.AppendFormat("FailIfMissing=True;");
			return buf.ToString();
		}
	}
	[Serializable]
	public class GeoPackageException : Exception
	{
		public GeoPackageException() { }
		public GeoPackageException(string message) : base(message) { }
		public GeoPackageException(string message, Exception inner) : base(message, inner) { }
		/// <summary>
		/// Serialization constructor that the [Serializable] attribute relies on to rebuild the
		/// exception.
		/// </summary>
		protected GeoPackageException(
		  SerializationInfo info,
		  StreamingContext context) : base(info, context) { }
	}	
}
