using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Globalization;

namespace dortavel.geodesy.parsers.ili
{
	/// <summary>
	/// The ILI1File class represents an INTERLIS version 1 transfer file.
	/// It is able to parse the transfer file, and keep its structure (transfer, models, topics, tables, attributes, domains).
	/// </summary>
	public class ILI1File
	{
		/// <summary>
		/// verbose mode
		/// </summary>
		public bool verbose = false;

		/// <summary>
		/// path to the INTERLIS 1 transfer file
		/// </summary>
		public string fileName;
		/// <summary>
		/// represents the transfer file
		/// </summary>
		protected Transfer transfer;
		/// <summary>
		/// represents the current model of the transfer file
		/// </summary>
		protected Model currentModel;
		/// <summary>
		/// represents the current topic of the transfer file
		/// </summary>
		protected Topic currentTopic;
		/// <summary>
		/// represents the current table of the transfer file
		/// </summary>
		protected Table currentTable;
		/// <summary>
		/// STREAMREADER
		/// </summary>
		private StreamReader sr;

		/// <summary>
		/// for the parsing of the .ILI files
		/// </summary>
		protected string currentTableName = "?";

		/// <summary>
		/// The type of file format (FREE or FIX)
		/// </summary>
		public string format = "FREE";
		/// <summary>
		/// The length of a fixed line (as a number of characters). Only valid for fixed line format.
		/// </summary>
		public int lineSize = -1;
		/// <summary>
		/// The code for a blank character at a certain position in a fixed line. Only valid for fixed line format.
		/// The default value is "_".
		/// </summary>
		public string codeBlank = "_";
		/// <summary>
		/// The code for an undefined character at a certain position in a fixed line. Only valid for fixed line format.
		/// The default value is "@".
		/// </summary>
		public string codeUndefined = "@";
		/// <summary>
		/// The code to indicate that a line is continuing on the next line. Only valid for fixed line format.
		/// The default value is "\".
		/// </summary>
		public string codeContinue = "\\";

		/// <summary>
		/// Set by nothing in the shown code, so UpdateFile returns -3 only if a subclass or caller
		/// sets it after the reset at the top of that method.
		/// </summary>
		protected bool outOfBoundsError = false;

		/// <summary>
		/// The line terminator detected while reading the transfer file
		/// </summary>
		protected string lineTerminator = "\r\n";

		/// <summary>
		/// Replaces the model name by newModelName and/or the extents by newExtents in the file and saves it as a new one (outputFile).
		/// </summary>
		/// <param name="outputFile"></param>
		/// <param name="newModelName"></param>
		/// <param name="newExtents"></param>
		/// <returns></returns>
		public int UpdateFile(string outputFile, string newModelName, double[] newExtents)
		{
			// Reset on every call so that a flag left over from an earlier update cannot turn a
			// later success into -3.
			outOfBoundsError = false;
			if (fileName == null)
				return -1;

			// When neither a model name nor extents are given, the file is copied byte for byte
			// further below instead of being rewritten line by line.
			if (newModelName != null || newExtents != null)
			{
				// Returns 0 on success, -1 if no file has been parsed, -2 if the input cannot be
				// opened or the output cannot be created, and -3 if outOfBoundsError is set.
				FileStream f = null;
				FileStream fOut = null;

				try
				{
					f = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
					fOut = new FileStream(outputFile, FileMode.Create);
				}
				catch
				{
					// If opening the output fails after the input was opened, the input stream is
					// left open here.
					return -2;
				}

				Encoding isoEnc = null;
				try
				{
					// use the ISO-8859-1 encoding (needed for special symbols in topographic codes)
					isoEnc = Encoding.GetEncoding("iso-8859-1");
				}
				catch (Exception e)
				{
					// otherwise fall back to the Unicode encoding
					isoEnc = Encoding.Unicode;
				}
				// The reader is kept in the field sr because ReadLine, GetStringUntil and the
				// other helpers read through it rather than through a parameter.
				sr = new StreamReader(f, isoEnc);

				StreamWriter fOutStreamWriter = new StreamWriter(fOut, isoEnc);

				string aLine = "";
				do
				{
					// Every header line is written back with the terminator detected on that same
					// line, so files ending lines in CR, LF or CR+LF keep their style.
					aLine = ReadLineAndDetectLineTerminator(out lineTerminator);
					// "&&" binds tighter than "||", so any line containing MODEL qualifies, and a
					// line containing END qualifies only when it also has a "." after the first
					// character.
					if (newModelName != null && (aLine.IndexOf("MODEL") >= 0 || aLine.IndexOf("END") >= 0 && aLine.IndexOf(".") > 0))
					{
						// check if it is the MODEL description or TOPIC value line -> then replace the model name
						try
						{
							// Only the first model's name is replaced; an empty model list throws
							// here, is swallowed, and the line is written unchanged.
							aLine = aLine.Replace(((Model)transfer.GetModels()[0]).GetName(), newModelName);
						}
						catch (Exception e) {}
						fOutStreamWriter.Write(aLine + lineTerminator);
					}
					else
						if (newExtents != null
							&& (aLine.IndexOf("COORD2") > 0 || aLine.IndexOf("COORD3") > 0))
					{
						// The line is copied unchanged when the "!!" comment starts before the
						// COORD keyword, because the extent is then commented out.
						if (aLine.IndexOf("!!") > 0 && aLine.IndexOf("!!") < aLine.IndexOf("COORD"))
						{
							fOutStreamWriter.Write(aLine + lineTerminator);
						}
						else
						{
							// check if the extent coordinates match the new extents
							string[] tempCoord = new string[6];

							// When the statement continues onto following lines, those lines are
							// appended up to the ';' so that all coordinates are in one string;
							// the ';' is consumed and not kept.
							if (aLine.IndexOf(";") < 0) aLine = aLine + lineTerminator + GetStringUntil(';');
							else aLine = aLine.Replace(";", "");

							// Tabs become spaces and runs of blanks and line breaks collapse to
							// one space, so the words can be split on a single ' '.
							string[] words = KeepOnly1Space(aLine.Replace("\t", " ")).Split(' ');

							for (int i = 0; i < words.Length; i++)
							{
								if (words[i] == "COORD2")
								{
									// The COORD2 layout read here is "COORD2 xmin ymin xmax ymax",
									// so slots 2 and 5 (the z values) are filled with "0" and are
									// never written.
									tempCoord[0] = words[i + 1];
									tempCoord[1] = words[i + 2];
									tempCoord[2] = "0";
									tempCoord[3] = words[i + 3];
									tempCoord[4] = words[i + 4];
									tempCoord[5] = "0";
									// maintain the same decimal format
									string newExtentsFormat = null;
									// The sign is removed so that only the digits and the decimal
									// point decide the format.
									string tempS = tempCoord[0].Replace("-", "");
									// For an original value "600000.000" the format becomes
									// "0.000", so a new value of 598765.4 is written as
									// "598765.400" and the precision matches.
									if (tempS.IndexOf(".") >= 0)
										// ===> zero-padding of decimals up to the format of the original extents (tempS)
										newExtentsFormat = "0." + new String('0', tempS.Length - tempS.IndexOf(".") - 1);
									else
										newExtentsFormat = "0";
									string newExtentsFormat2 = null;
									tempS = tempCoord[1].Replace("-", "");
									if (tempS.IndexOf(".") >= 0)
										// ===> zero-padding of decimals up to the format of the original extents (tempS)
										newExtentsFormat2 = "0." + new String('0', tempS.Length - tempS.IndexOf(".") - 1);
									else
										newExtentsFormat2 = "0";
									// newExtents is read as {xmin, ymin, zmin, xmax, ymax, zmax};
									// for COORD2 indices 2 and 5 are skipped, but the array must
									// still hold at least five values.
									fOutStreamWriter.Write(aLine.Substring(0, aLine.IndexOf("COORD2")) + "COORD2 " + newExtents[0].ToString(newExtentsFormat, CultureInfo.InvariantCulture) + " " + newExtents[1].ToString(newExtentsFormat2, CultureInfo.InvariantCulture) + " " + newExtents[3].ToString(newExtentsFormat, CultureInfo.InvariantCulture) + " " + newExtents[4].ToString(newExtentsFormat2, CultureInfo.InvariantCulture) + ";" + lineTerminator);
									break;
								}
								else if (words[i] == "COORD3")
								{
									// The COORD3 layout read here is "COORD3 xmin ymin zmin xmax
									// ymax zmax".
									tempCoord[0] = words[i + 1];
									tempCoord[1] = words[i + 2];
									tempCoord[2] = words[i + 3];
									tempCoord[3] = words[i + 4];
									tempCoord[4] = words[i + 5];
									tempCoord[5] = words[i + 6];
									// maintain the same decimal format
									string newExtentsFormat = null;
									string tempS = tempCoord[0].Replace("-", "");
									if (tempS.IndexOf(".") >= 0)
										// ===> zero-padding of decimals up to the format of the original extents (tempS)
										newExtentsFormat = "0." + new String('0', tempS.Length - tempS.IndexOf(".") - 1);
									else
										newExtentsFormat = "0";
									string newExtentsFormat2 = null;
									tempS = tempCoord[1].Replace("-", "");
									if (tempS.IndexOf(".") >= 0)
										// ===> zero-padding of decimals up to the format of the original extents (tempS)
										newExtentsFormat2 = "0." + new String('0', tempS.Length - tempS.IndexOf(".") - 1);
									else
										newExtentsFormat2 = "0";
									string newExtentsFormat3 = null;
									tempS = tempCoord[2].Replace("-", "");
									if (tempS.IndexOf(".") >= 0)
										// ===> zero-padding of decimals up to the format of the original extents (tempS)
										newExtentsFormat3 = "0." + new String('0', tempS.Length - tempS.IndexOf(".") - 1);
									else
										newExtentsFormat3 = "0";
									// Everything before the COORD3 keyword, such as the domain
									// name and "=", is kept; the rest of the statement is replaced
									// by the new values and a ';'.
									fOutStreamWriter.Write(aLine.Substring(0, aLine.IndexOf("COORD3")) + "COORD3 " + newExtents[0].ToString(newExtentsFormat, CultureInfo.InvariantCulture) + " " + newExtents[1].ToString(newExtentsFormat2, CultureInfo.InvariantCulture) + " " + newExtents[2].ToString(newExtentsFormat3, CultureInfo.InvariantCulture) + " " + newExtents[3].ToString(newExtentsFormat, CultureInfo.InvariantCulture) + " " + newExtents[4].ToString(newExtentsFormat2, CultureInfo.InvariantCulture) + " " + newExtents[5].ToString(newExtentsFormat3, CultureInfo.InvariantCulture) + ";" + lineTerminator);
									break;
								}
							}
						}
					}
					else if (aLine.Trim().PadRight(6, ' ').Substring(0, 6) != "FORMAT")
					{
						// Lines before FORMAT are copied as they are; the FORMAT line itself is
						// not copied, because it is replaced below.
						fOutStreamWriter.Write(aLine + lineTerminator);
					}
				}
				while (aLine.Trim().PadRight(6, ' ').Substring(0, 6) != "FORMAT");

				// save the new format type
				if (aLine.IndexOf(";") < 0) GetStringUntil(';');

				// The output always declares free format, whatever format the input used; a
				// fixed-format declaration is kept only as a "!!" comment.
				fOutStreamWriter.Write("FORMAT FREE;" + lineTerminator);
				if (aLine.IndexOf("FIX") > 0) fOutStreamWriter.Write("!! " + aLine + lineTerminator); // save the FIXED format as a comment

				// copy the whole file (no parsing anymore)
				do
				{
					// From here on, lines are copied verbatim up to and including the first line
					// that starts with "END." after trimming.
					aLine = ReadLine();
					fOutStreamWriter.Write(aLine + lineTerminator);
				}
				while (aLine.Trim().PadRight(4, ' ').Substring(0, 4) != "END.");

				sr.Close();
				fOutStreamWriter.Close();
				f.Close();
				fOut.Close();

				// The streams are closed before returning.
				if (outOfBoundsError)
					return -3;
				else
					return 0;
			}
			else
			{
				try
				{
					// With nothing to change, the file is copied as is, and an existing output
					// file is overwritten.
					System.IO.File.Copy(fileName, outputFile, true);
					return 0;
				}
				catch
				{
					return -2;
				}
			}
		}


		/// <summary>
		/// Parse an INTERLIS file and model his structure into an INTERLIS class
		/// </summary>
		/// <param name="iliFile">filename of the INTERLIS transfer file</param>
		public void ParseFile(string iliFile)
		{
			// Kept so that UpdateFile can reopen the same file later and so that both structure
			// dumps can name it.
			fileName = iliFile;

			FileStream f = null;
			try
			{
				f = new FileStream(iliFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			}
			catch
			{
				// The original cause is dropped; the caller gets only an IOException without its
				// message.
				throw new IOException();
			}

			Encoding isoEnc = null;
			try
			{
				// use the ISO-8859-1 encoding (needed for special symbols in topographic codes)
				isoEnc = Encoding.GetEncoding("iso-8859-1");
			}
			catch (Exception e)
			{
				// otherwise fall back to the Unicode encoding
				isoEnc = Encoding.Unicode;
			}
			sr = new StreamReader(f, isoEnc);

			string tempS = "";
			string input = "";

			// Words before the TRANSFER keyword are skipped; running out of input before it is
			// found makes GetNextWord return "".
			while (tempS != "TRANSFER")
			{
				tempS = GetNextWord();
				if (tempS == "")
				{
					sr.Close();
					f.Close();
					// Every error path closes the reader and the file before throwing, so a failed
					// parse leaves no open handle. The outer exception message is a key and its
					// inner exception carries the missing tag or name.
					throw new Exception("msgInterlisTagMissing", new Exception("TRANSFER"));
				}
			}

			// get transferName
			Transfer newTransfer = ParseTransfer();
			if (newTransfer == null)
			{
				sr.Close();
				f.Close();
				throw new Exception("msgInterlisNameMissing", new Exception("TRANSFER"));
			}
			this.transfer = newTransfer;

			// get domains
			// Domain = Name ( ( "(" ( "ABSTRACT" | "FINAL" ) ")" )? Metaattributswert
			// ( ( "(" "BASED" "ON" Name ")" ) | ( "EXTENDS" Name ) )? )? ";".
			while (tempS != "MODEL")
			{
				// Words are skipped until DOMAIN or MODEL turns up; an empty word from the end of
				// the file means MODEL is missing.
				if (tempS != "DOMAIN")
				{
					tempS = GetNextWord();
					if (tempS == "")
					{
						sr.Close();
						f.Close();
						throw new Exception("msgInterlisTagMissing", new Exception("MODEL"));
					}
				}
				else
				{
					// Inside this branch tempS is always "DOMAIN", so this check is never true.
					if (tempS == "")
					{
						sr.Close();
						f.Close();
						throw new Exception("msgInterlisTagMissing", new Exception("MODEL"));
					}
					else if (tempS == "DOMAIN")
					{
						// After DOMAIN, each word that is not MODEL is taken as a domain name and
						// parsed; tempS stays "DOMAIN", so the next pass reads the next domain
						// name.
						input = GetNextWord();
						if (input == "")
						{
							sr.Close();
							f.Close();
							throw new Exception("msgInterlisNameMissing", new Exception("MODEL"));
						}
						else
						{
							if (input == "MODEL")
							{
								tempS = "MODEL";
								continue;
							}
							else
							{
								Domain d = ParseDomain(input);
								// A domain whose type cannot be recognised is dropped without
								// raising an error.
								if (d != null) newTransfer.AddDomain(d);
							}
						}
					}
				}
			}

			// parse models
			while (tempS == "MODEL")
			{
				input = GetNextWord();
				if (input == "")
				{
					sr.Close();
					f.Close();
					throw new Exception("msgInterlisNameMissing", new Exception("MODEL"));
				}

				// currentModel must be set before its domains are parsed, because GetDomainByName
				// searches currentModel while the model is not yet in the transfer.
				currentModel = new Model(input);
				if (this.verbose) Console.WriteLine("MODEL " + input);

				// check DOMAIN statements in the file header
				while (tempS != "TOPIC")
				{
					if (tempS != "DOMAIN")
					{
						tempS = GetNextWord();
					}
					else
					{
						// Always false in this branch, as tempS is "DOMAIN" here.
						if (tempS == "")
						{
							sr.Close();
							f.Close();
							throw new Exception("msgInterlisTopicTagMissing", new Exception(currentModel.GetName()));
						}
						else if (tempS == "DOMAIN")
						{
							input = GetNextWord();
							if (input == "")
							{
								sr.Close();
								f.Close();
								throw new Exception("msgInterlisDomainNameMissing", new Exception(currentModel.GetName()));
							}

							if (input == "TOPIC")
							{
								tempS = "TOPIC";
								continue;
							}
							else
							{
								Domain d = ParseDomain(input);
								if (d != null)
								{
									// If the parsed domain came back under a different name, for
									// example as a copy of a referenced domain, it is renamed to
									// the name declared here.
									if (d.GetName() != input.Split('=')[0]) { d.SetName(input.Split('=')[0]); }
									currentModel.AddDomain(d);
								}
							}
						}
					}
				}

				while (tempS == "TOPIC")
				{
					// The topic name is read up to '=', so "TOPIC Name =" and "TOPIC Name=" both
					// work.
					input = GetStringUntil('=').Trim();
					if (input == "")
					{
						sr.Close();
						f.Close();
						throw new Exception("msgInterlisTopicNameMissing", new Exception(currentModel.GetName()));
					}

					currentTopic = new Topic(input);
					if (this.verbose) Console.WriteLine("TOPIC " + input);

					// check if the optional keyword has been used as prefix for the TABLE statement
					bool tableIsOptional = false;
					// check if there are DOMAIN statements in the current parsing line
					while (tempS != "TABLE")
					{
						if (tempS != "DOMAIN")
						{
							tempS = GetNextWord();
							if (tempS == "OPTIONAL") tableIsOptional = true;
						}
						else
						{
							// Always false in this branch; an OPTIONAL prefix is caught by the
							// word-skipping branch above or through the "DOMAIN" path
							// below.
							if (tempS == "")
							{
								sr.Close();
								f.Close();
								throw new Exception("msgInterlisTableTagMissing", new Exception(currentTopic.GetName()));
							}
							else if (tempS == "OPTIONAL")
							{
								// the next table is declared optional
								tableIsOptional = true;
								tempS = GetNextWord();
							}
							else if (tempS == "DOMAIN")
							{
								input = GetNextWord();
								if (input == "")
								{
									sr.Close();
									f.Close();
									throw new Exception("msgInterlisDomainNameMissingInTopic", new Exception(currentTopic.GetName()));
								}

								if (input == "TABLE")
								{
									tempS = input;
									continue;
								}

								// check if the optional keyword has been used as prefix for the TABLE statement
								if (input == "OPTIONAL")
								{
									// the next table is declared optional
									tableIsOptional = true;
									// tempS becomes "OPTIONAL" so that the next pass skips words
									// until TABLE or DOMAIN turns up.
									tempS = input;
								}
								else
								{
									Domain d = ParseDomain(input);
									if (d != null) currentTopic.AddDomain(d);
								}
							}
						}
					}

					// parse tables
					while (tempS == "TABLE")
					{
						// The flag set from a preceding OPTIONAL keyword applies to this table
						// only.
						currentTable = ParseTable(tableIsOptional);
						if (currentTable == null)
						{
							sr.Close();
							f.Close();
							throw new Exception("msgInterlisTableError", new Exception(currentTableName));
						}

						currentTopic.AddTable(currentTable);
						// After a table, the next word decides whether another TABLE follows;
						// OPTIONAL marks that next table and is then skipped.
						tempS = GetNextWord();

						// check if the optional keyword has been found
						if (tempS == "OPTIONAL")
						{
							// the next table is also declared optional
							tableIsOptional = true;
							tempS = GetNextWord();
						}
						else
						{
							tableIsOptional = false;
						}
					}

					// get end of topic name
					input = GetStringUntil('.').TrimEnd(' ');
					if (input != currentTopic.GetName())
					{
						sr.Close();
						f.Close();
						throw new Exception("msgInterlisTagMissing", new Exception("ETOP " + currentTopic.GetName()));
					}

					currentModel.AddTopic(currentTopic);
					tempS = GetNextWord();
				}

				// get end of model name
				input = GetStringUntil('.');
				if (input != currentModel.GetName())
				{
					sr.Close();
					f.Close();
					throw new Exception("msgInterlisTagMissing", new Exception("EMOD " + currentModel.GetName()));
				}
				// The model is added only after all its topics have been parsed.
				transfer.AddModel(currentModel);

				tempS = GetNextWord();
			}

			// check for format related statements and LINESIZE (FIX)
			do
			{
				// An empty word means the end of the file was reached before the "END." closing
				// the header.
				if (tempS == "")
				{
					sr.Close();
					f.Close();
					throw new Exception("END. tag missing");
				}
				else if (tempS == "FORMAT")
				{
					// check the format type
					tempS = GetNextWord().Replace(";", "");
					if (tempS == "FIX") format = "FIX";
				}
				else if (tempS.PadRight(8, ' ').Substring(0, 8).CompareTo("LINESIZE") == 0 && format.CompareTo("FIX") == 0)
				{
					// LINESIZE is accepted as "LINESIZE=", "LINESIZE=n" or "LINESIZE = n".
					if (tempS.IndexOf("=") > 0)
					{
						if (tempS.Substring(tempS.Length - 1, 1) == "=") // case: "LINESIZE = {;|..}"
						{
							tempS = GetNextWord();
						}
						else // case: "LINESIZE = xxx;" (allows no blank between "=" and "{;|..}"
						{
							tempS = tempS.Substring(tempS.IndexOf("=") + 1, tempS.Length - tempS.IndexOf("=") - 1);
						}
					}
					else // case LINESIZE = xxx
					{
						tempS = GetNextWord();
						// The first word read is "=", the second is the value.
						tempS = GetNextWord();
					}

					// clean up the value
					tempS = tempS.Replace(";", "").Replace(",", "");

					try
					{
						// A LINESIZE that is not a number switches back to free format and clears
						// the line size, rather than failing the parse.
						lineSize = Convert.ToInt32(tempS);
					}
					catch
					{
						// From here on LINESIZE is only honoured after a FIX format line has been
						// read.
						format = "FREE"; // switch back to free format
						lineSize = -1;
					}
				}
				else if (tempS == "UNDEFINED")
				{
					// look for a specific undefined code
					tempS = GetNextWord(); // wait for "="
					// For "UNDEFINED = @;" this yields "@"; the value DEFAULT keeps the built-in
					// code.
					tempS = GetNextWord().Replace(";", "").Replace(",", ""); // extract the code

					// must be different from "DEFAULT"
					if (tempS != "DEFAULT") codeUndefined = tempS;
				}
				else if (tempS == "CONTINUE")
				{
					// look for a specific continue code
					tempS = GetNextWord(); // wait for "="
					tempS = GetNextWord().Replace(";", "").Replace(",", ""); // extract the code

					// must be different from "DEFAULT"
					if (tempS != "DEFAULT") codeContinue = tempS;
				}
				else if (tempS == "BLANK")
				{
					// look for a specific blank code
					tempS = GetNextWord(); // wait for "="
					tempS = GetNextWord().Replace(";", "").Replace(",", ""); // extract the code

					// must be different from "DEFAULT"
					if (tempS != "DEFAULT") codeBlank = tempS;
				}

				tempS = GetNextWord();
			}
			while (tempS != "END.");

			// finish the parsing by reset the object references
			currentModel = null;
			currentTopic = null;
			currentTable = null;
			sr.Close();
			sr = null;
			// The caller gets no exception on this path; sr is set to null, so the helpers cannot
			// read again until the next parse or update opens the file.
			f.Close();
		}


		/// <summary>
		/// Print the structure parsed from the INTERLIS 1 file
		/// </summary>
		public void PrintStructure()
		{
			// Writes only names: transfer domains, models, model domains, topics, topic domains
			// and tables. Throws if ParseFile has not succeeded first.
			Console.WriteLine(fileName + " file contents:");
			Console.WriteLine("TRANSFER " + transfer.GetName());
			foreach (Domain domain in transfer.GetDomains())
			{
				Console.WriteLine("DOMAIN " + domain.GetName());
			}

			ArrayList _models = transfer.GetModels();
			ArrayList _domains = null;
			ArrayList _topics = null;
			ArrayList _tables = null;
			foreach (Model model in _models)
			{
				Console.WriteLine();
				Console.WriteLine("MODEL " + model.GetName());
				_domains = model.GetDomains();
				foreach (Domain d in _domains)
				{
					Console.WriteLine("DOMAIN " + d.GetName());
				}
				_topics = model.GetTopics();
				foreach (Topic topic in _topics)
				{
					Console.WriteLine();
					Console.WriteLine("TOPIC " + topic.GetName());
					_domains = topic.GetDomains();
					foreach (Domain d in _domains)
					{
						Console.WriteLine("DOMAIN " + d.GetName());
					}
					_tables = topic.GetTables();
					foreach (Table table in _tables)
					{
						Console.WriteLine("TABLE " + table.GetName());
					}
				}
			}
		}

		/// <summary>
		/// Writes a fuller dump than PrintStructure in UTF-16: optional tables and attributes in
		/// brackets, geometry attributes with their type, IDENT lists and the format settings.
		/// </summary>
		public void SaveStructureToFile(string filename)
		{
			FileStream f = new FileStream(filename, FileMode.Create);
			StreamWriter sw = new StreamWriter(f, Encoding.Unicode);
			sw.WriteLine(fileName + " file contents:");
			sw.WriteLine("TRANSFER " + transfer.GetName());
			foreach (Domain domain in transfer.GetDomains())
			{
				sw.WriteLine("DOMAIN " + domain.GetName());
			}

			ArrayList _models = transfer.GetModels();
			ArrayList _domains = null;
			ArrayList _topics = null;
			ArrayList _tables = null;
			ArrayList _attributes = null;
			foreach (Model model in _models)
			{
				sw.WriteLine();
				sw.WriteLine("MODEL " + model.GetName());
				_domains = model.GetDomains();
				foreach (Domain d in _domains)
				{
					sw.WriteLine("DOMAIN " + d.GetName());
				}
				_topics = model.GetTopics();
				foreach (Topic topic in _topics)
				{
					sw.WriteLine();
					sw.WriteLine("TOPIC " + topic.GetName());
					_domains = topic.GetDomains();
					foreach (Domain d in _domains)
					{
						sw.WriteLine("DOMAIN " + d.GetName());
					}
					_tables = topic.GetTables();

					foreach (Table table in _tables)
					{
						sw.WriteLine();
						if (!table.IsOptional()) sw.Write("TABLE " + table.GetName());
						else sw.Write("[TABLE " + table.GetName() + "]");
						ArrayList geometryList = table.ContainsGeometry();
						if (geometryList != null)
						{
							String s = " (Geometry in ";
							foreach (Attribute attribute in geometryList)
							{
								s += attribute.GetName() + ", ";
							}
							// Removes the last ", " before closing the bracket.
							s = s.Substring(0, s.Length - 2) + ")";
							sw.Write(s);
						}
						sw.Write("\r\n");
						_attributes = table.GetAttributes();
						foreach (Attribute attribute in _attributes)
						{
							if (!attribute.IsOptional()) sw.Write("ATTRIBUTE " + attribute.GetName());
							else sw.Write("[ATTRIBUTE " + attribute.GetName() + "]");
							if (attribute.IsGeometry()) sw.Write(" (" + attribute.GetDomain().GetGeometry() + ": " + attribute.GetDomain().GetName() + ")");
							sw.Write("\r\n");
						}
						foreach (Ident entry in table.GetIdents())
						{
							sw.Write("IDENT ");
							foreach (string identName in entry.GetNames())
								sw.Write(identName + " ");
							sw.Write("\r\n");
						}
					}
				}
			}
			sw.WriteLine("\r\nFormat: " + format);
			if (format == "FIX") sw.WriteLine("LINESIZE: " + lineSize.ToString() + ", BLANK: " + codeBlank + ", UNDEFINED: " + codeUndefined + ", CONTINUE: " + codeContinue);
			sw.Close();
			f.Close();
		}

		/// <summary>
		/// Parse the transfer statement in an INTERLIS 1 file.
		/// <code>TRANSFER Name ( "(" "ABSTRACT" ")" )? ";".</code>
		/// </summary>
		/// <returns></returns>
		private Transfer ParseTransfer()
		{
			// The transfer name is everything up to the ';', including any blanks or line breaks
			// in between.
			string tr = GetStringUntil(';');
			if (tr == "") return null;
			if (this.verbose) Console.WriteLine("TRANSFER " + tr);
			return new Transfer(tr);
		}

		/// <summary>
		/// Parse a domain statement in an INTERLIS 1A file.
		/// <code>DOMAIN Name "(" "ABSTRACT" ")" AttrValueType "EXTENDS" Name.</code>
		/// 
		/// </summary>
		/// <param name="name">the name of the domain</param>
		/// <returns>the Domain object that was found</returns>
		protected Domain ParseDomain(string name)
		{
			if (this.verbose) Console.WriteLine("  DOMAIN " + name);

			string line;
			// A name without ';' means the definition continues in the stream; it is read up to
			// the next ';' with "!!" comments skipped.
			if (name.Substring(name.Length - 1, 1) != ";")
			{
				line = name + " " + GetStringUntil(';', true);

				// check for the occasional LINEATTR keyword
				if (line.IndexOf("LINEATTR") >= 0)
				{
					string temp = "";
					// repeat until END keyword found
					while (temp.PadLeft(3, ' ').Substring(temp.PadLeft(3, ' ').Length - 3, 3) != "END")
					{
						temp = GetStringUntil(';');
						line += temp;
					}
				}
			}
			else line = name;

			// special case: the type is given in the domain name (for example: "Name=TEXT;")
			if (name.IndexOf("=TEXT") > -1)
			{
				name = name.Substring(0, name.IndexOf("=TEXT"));
				// "Name=TEXT*20" becomes name "Name" and a line containing " = TEXT*20", so it
				// matches the TEXT cases below.
				line = line.Replace("=TEXT", " = TEXT");
			}

			// remove all comments
			line = RemoveComments(line);

			// remove line breaks
			line = line.Replace("\r\n", " ");

			name = name.TrimEnd('=');
			if (line.IndexOf("=") > 0 && line.IndexOf("LINEATTR") < 0)
			{
				// Removes the first occurrence of the domain name and every '=' so that the type
				// keyword comes first.
				int nameIndex = line.IndexOf(name, StringComparison.Ordinal);
				line = (nameIndex >= 0 ? line.Remove(nameIndex, name.Length) : line).Replace("=", "");
			}

			line = line.Replace("\t", " ").Trim();
			// check for a specific pattern
			switch (line.PadRight(5, ' ').Substring(0, 5))
			{
				// Switching on the first five characters, padded with blanks, keeps "TEXT*" and
				// "TEXT " apart and lets "DATE;" match a bare type.
				case "DATE;":
				case "DATE ":
				case "TEXT*":
				case "TEXT ":
				case "DIM1 ":
				case "DIM2 ":
				case "RADIA": //	angle,	cotangent	or	sine
				case "GRADS": //	angle,	cotangent	or	sine
				case "DEGRE": //	angle,	cotangent	or	sine
					// "BOOLEAN"(" true "|" false ")"
					// "DATE"
					// "TEXT*"0..127
					// "TEXT" 0..512
					// 1..2	1	-	-
					// CLASS DIM1 = 1..2; (* one-dimensional geometries *)
					// CLASS DIM2 = TUPLE DIM1 END; (* two-dimensional geometries *)
					return new Domain(name, null, line);
				case "COORD":
					line = KeepOnly1Space(line).Trim();
					// With single spaces, "COORD2 xmin ymin xmax ymax" splits into exactly 5
					// entries; any other count is rejected.
					if (line.Substring(0, 6) == "COORD2") // "COORD2 x.. (min) y.. (max);"
					{
						string[] entries = line.Split(' ');
						if (entries.Length == 5)
						{
							Domain d = null;

							try
							{
								// The constructor arguments are ordered xmin, xmax, ymin, ymax,
								// which is why the indices are 1, 3, 2, 4.
								d = new COORD2(name, "POINT", entries[1], entries[3], entries[2], entries[4]);
							}
							catch
							{
								// A constructor failure, for example on a bound that is not a
								// number, gives null and not an exception.
								d = null;
							}
							return d;
						}
						else return null;
					}
					else if (line.Substring(0, 6) == "COORD3") // "TYPE x.. (min) y.. (max);"
					{
						string[] entries = line.Split(' ');
						if (entries.Length == 7)
						{
							Domain d = null;

							try
							{
								// The arguments are in pairs, so the order is xmin, xmax, ymin,
								// ymax, zmin, zmax.
								d = new COORD3(name, "POINT", entries[1], entries[4], entries[2], entries[5], entries[3], entries[6]);
							}
							catch
							{
								d = null;
							}
							return d;
						}
						else return null;
					}
					return null;
				case "POLIT":
					{
						//ignores attribute of PolitischeGrenze.Grenzpunkt and uses instead CH1903.Koord Datatype
						Domain defaultDomain = null;
						// This only works if a domain named "Koord" has already been parsed;
						// otherwise null is returned.
						GetDomainByName("Koord", ref defaultDomain);
						if (defaultDomain != null)
						{
							Domain temp = defaultDomain.Duplicate();
							temp.SetGeometry("POLITEM");
							return temp;
						}

						return null;
					}
				case "SURFA":
				case "AREA ":
				case "POLYL":
					line = KeepOnly1Space(line).Trim();
					// For "SURFACE WITH (...) VERTEX Dom ..." the word after VERTEX names either a
					// known domain or an inline COORD type.
					string[] temps = line.Split(' ');
					for (int i = 0; i < temps.Length - 1; i++)
					{
						if (temps[i] == "VERTEX")
						{
							string domainName = temps[i + 1];

							// check if the domain has already been defined
							Domain d = null;
							GetDomainByName(domainName, ref d);
							if (d != null)
							{
								// check if the geometric type is correct
								Domain temp = d.Duplicate();
								// A copy is made so that renaming it and setting its geometry does
								// not change the shared domain.
								temp.SetName(name);
								temp.SetGeometry(temps[0]);
								return temp;
							}


							if (temps[i + 1] == "COORD2")
							{
								try
								{
									// The same ordering applies as for a plain COORD2: min then
									// max for each axis.
									d = new COORD2(name, temps[0], temps[i + 2], temps[i + 4], temps[i + 3], temps[i + 5]);
								}
								catch
								{
									d = null;
								}
								return d;
							}
							else if (temps[i + 1] == "COORD3")
							{
								try
								{
									d = new COORD3(name, temps[0], temps[i + 2], temps[i + 5], temps[i + 3], temps[i + 6], temps[i + 4], temps[i + 7]);
								}
								catch
								{
									d = null;
								}
								return d;
							}
							return null;
						}
					}
					return null;
				default:
					name = name.Replace(";", "");
					// These two names give a domain without a type definition.
					if (name == "HALIGNMENT" || name == "VALIGNMENT")
						return new Domain(name, null);
					else if (name.Substring(0, 1) == "(" || name.Substring(0, 1) == "[")
						return new Domain(name, null, name + line);
					else if (line.Substring(0, 1) == "(" || line.Substring(0, 1) == "[")
						return new Domain(name, null, line);
					else
					{
						// get a table style
						Domain d = new Domain();
						// Falls back to a named, already known domain, returned as a copy; an
						// unknown name gives null.
						if (GetDomainByName(name, ref d))
						{
							return d.Duplicate();
						}
						else return null;
					}
			}
		}


		/// <summary>
		/// Parses the table with its attributes and identification
		/// </summary>
		/// <param name="isOptional">a boolean whether the Table is optional or not</param>
		/// <returns>the created Table object</returns>
		private Table ParseTable(bool isOptional)
		{
			// Nothing before the '=' means the name is missing, which ParseFile reports as a table
			// error.
			string input = GetStringUntil('=').Trim();
			if (input == "") return null;

			Table table = new Table(input, isOptional);
			currentTableName = input;
			if (this.verbose) Console.WriteLine("\r\nTABLE " + input);

			do
			{
				input = GetNextWord();
				// A ';' standing alone is skipped so that it is not taken for an attribute name.
				if (input == ";") input = GetNextWord();
				if (input == "") return null;

				// get the attributes of the table
				if (input == "NO")
				{
					input = GetNextWord();
					// Only "NO IDENT" is accepted; anything else after NO fails the whole table.
					if (input != "IDENT") return null; // "NO IDENT" keyword ignored

					while (input != "END")
					{
						input = GetNextWord();
						if (input == "") return null;
					} // "END" keyword ignored
					// IDENT and NO IDENT both close the attribute part of the table, so attributes
					// listed after them are not read.
					break; // there's nothing more to read
				}
				else
					if (input == "IDENT")
				{
					Ident identEntry = null;
					do
					{
						input = GetNextWord();
						if (input == "") return null;
						if (input == "END") break;
						// A word ending in ',' adds to the open key; a word ending in ';' closes the
						// current key and stores it, so "IDENT a, b; c;" gives keys [a b] and [c].
						if (input.Substring(input.Length - 1, 1) == ",") // if comma at the end
						{
							if (identEntry == null) identEntry = new Ident(input.Replace(",", ""));
							else identEntry.AddIdentName(input.Replace(",", ""));
						}
						else if (input.Substring(input.Length - 1, 1) == ";")
						{
							if (identEntry == null) identEntry = new Ident(input.Replace(";", ""));
							else identEntry.AddIdentName(input.Replace(";", ""));
							table.AddIdent(identEntry);
							identEntry = null;
						}
						else if (input == ",")
						{
							// ignore that case
						}
						else if (input == ";")
						{
							// A ';' standing alone after a key stores it; if no key is open, null
							// is added.
							table.AddIdent(identEntry);
							identEntry = null;
						}
						else
						{
							if (identEntry == null) identEntry = new Ident(input);
							else identEntry.AddIdentName(input);
						}
					}
					while (input != "END");
					break;
				}
				else
				{
					Attribute attribute = ParseAttribute(input, ref table);
					if (attribute != null) table.AddAttribute(attribute);
					else return null;
				}
			}
			while (input != "END"); // "END" keyword ignored

			// The "END Name;" closing the table must repeat the table name exactly after trimming.
			input = GetStringUntil(';').Trim();
			if (input != table.GetName()) return null;

			return table;
		}


		/// <summary>
		/// Parse an attribute statement in an INTERLIS 1A file.
		/// <code>"(" | ")" "OPTIONAL"? Name (":" | ":" "OPTIONAL" | ":" "->")attributeDomain. </code>
		/// </summary>
		/// <param name="name">string with attribute name and further statements</param>
		/// <param name="table">a referenced Table in order to insert a new domain</param>
		/// <returns>the Attribute object that was found</returns>
		protected Attribute ParseAttribute(string name, ref Table table)
		{
			string input;
			// there is no space permitted between the attribute name
			// and the :/:->/:OPTIONAL

			//check for ':' between "ATTRIBUTE" and the following `string':
			if (name.IndexOf(':') == name.Length - 1)
			{//if ":" is at index name.Length-1 remove it from the end of string name
				name = name.Substring(0, name.Length - 1);
				input = GetNextWord();
			}
			else if (name.IndexOf(':') > 0)
			{//if ":" but not at Index name.Lenth-1 then need to retain part of name and pull "ATTRIBUTE" off name into input
				input = name.Substring(name.IndexOf(':') + 1, name.Length - name.IndexOf(':') - 1);
				name = name.Substring(0, name.IndexOf(':'));
			}
			else//if no ":"
			{
				// The text up to ':' is thrown away, so a blank between name and colon works.
				GetStringUntil(':');
				input = GetNextWord();
			}

			bool isOptional = false;
			if (input == "OPTIONAL")
			{
				isOptional = true;
				input = GetNextWord();
			}
			else if (input == "OPTIONAL->")
			{
				// see CRAX.ILI example: 'ATTRIBUTE Unstetigkeit: OPTIONAL->p1.NUMID;'
				isOptional = true;
				input = "->";
			}
			else if (input.StartsWith("OPTIONAL->"))
			{
				// see PK200R.ILI example: 'ATTRIBUTE oereinhorst :OPTIONAL->Ber_Oerlichkeit;'
				isOptional = true;
				// Cutting 8 characters removes "OPTIONAL" but keeps "->" in front of the target
				// for the check below.
				input = input.Substring(8); // remove OPTIONAL from ->whatever
			}

			if (this.verbose) Console.WriteLine("ATTRIBUTE " + name);

			// get the attribute domain
			Domain domain = new Domain();
			// A "->" reference keeps a new Domain with no type; the referenced name is read but
			// not stored.
			if (input.Trim().PadRight(2, ' ').Substring(0, 2) == "->")
			{
				// domain is part of another domain (structure)
				if (input.Trim() == "->") input = GetNextWord();
				else input = input.Replace("->", "").Trim(); // clean up structure attribute
			}
			else
			{
				// get the attribute type
				domain = ParseDomain(input);
				// Inline types are registered on the table so that they stay reachable from the
				// structure.
				if (domain != null) table.AddDomain(domain);
				else if (!GetDomainByName(input.Replace(";", ""), ref domain)) return null;
			}

			Attribute attribute = new Attribute(name, isOptional, ref domain);

			return attribute;
		}


		/// <summary>
		/// Returns the identification string of the INTERLIS 1 file.
		/// </summary>
		/// <returns>the transfer name (identification string) of the INTERLIS 1 file</returns>
		public string GetTransferName()
		{
			// Throws if ParseFile has not succeeded first.
			return transfer.GetName();
		}


		/// <summary>
		/// Each lookup returns the first match by exact name and sets the ref argument to null when
		/// nothing matches.
		/// </summary>
		public bool GetModelByName(string modelName, ref Model searchedModel)
		{
			ArrayList models = transfer.GetModels();
			foreach (Model m in models)
			{
				if (m.GetName() == modelName)
				{
					searchedModel = m;
					return true;
				}
			}
			searchedModel = null;
			return false;
		}


		public bool GetTopicByName(string topicName, ref Model model, ref Topic searchedTopic)
		{
			ArrayList topics = model.GetTopics();
			foreach (Topic t in topics)
			{
				if (t.GetName() == topicName)
				{
					searchedTopic = t;
					return true;
				}
			}
			searchedTopic = null;
			return false;
		}


		public bool GetTableByName(string tableName, ref Topic topic, ref Table searchedTable)
		{
			ArrayList tables = topic.GetTables();
			foreach (Table t in tables)
			{
				if (t.GetName() == tableName)
				{
					searchedTable = t;
					return true;
				}
			}
			searchedTable = null;
			return false;
		}

		/// <summary>
		/// Search for a domain in the model of the INTERLIS 1 file.
		/// If the domain name has not be found, we try to find it in another namespace.
		/// </summary>
		/// <param name="name">the name of the domain</param>
		/// <param name="domain">the referenced Domain object</param>
		/// <returns>true, if domain has been found</returns>
		private bool GetDomainByName(string name, ref Domain domain)
		{
			ArrayList _domains = transfer.GetDomains();
			foreach (Domain d in _domains)
			{
				if (d.GetName() == name)
				{
					domain = d;
					return true;
				}
			}
			ArrayList _models = transfer.GetModels();
			foreach (Model model in _models)
			{
				ArrayList _modelDomains = model.GetDomains();
				foreach (Domain d in _modelDomains)
				{
					if (d.GetName() == name)
					{
						domain = d;
						return true;
					}
					// The topics are searched inside the loop over the model's domains, so a model
					// without its own domains never has its topic domains searched here.
					ArrayList _topics = model.GetTopics();
					foreach (Topic topic in _topics)
					{
						ArrayList _topicDomains = topic.GetDomains();
						foreach (Domain d2 in _topicDomains)
						{
							if (d2.GetName() == name)
							{
								domain = d2;
								return true;
							}
						}
					}
				}
			}
			if (currentModel != null)
			{
				ArrayList _modelDomains = currentModel.GetDomains();
				foreach (Domain d in _modelDomains)
				{
					if (d.GetName() == name)
					{
						domain = d;
						return true;
					}
					ArrayList _topics = currentModel.GetTopics();
					foreach (Topic topic in _topics)
					{
						ArrayList _topicDomains = topic.GetDomains();
						foreach (Domain d2 in _topicDomains)
						{
							if (d2.GetName() == name)
							{
								domain = d2;
								return true;
							}
						}
					}
				}
				if (currentTopic != null)
				{
					ArrayList _topicDomains = currentTopic.GetDomains();
					foreach (Domain d in _topicDomains)
					{
						if (d.GetName() == name)
						{
							domain = d;
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Read a line of the file
		/// </summary>
		/// <returns>a string</returns>
		private string ReadLine()
		{
			string tempS = "";
			int i;
			while (sr.Peek() >= 0)
			{
				i = sr.Read();
				// deal with old Macs using "CR" as end of Line
				if (i == 10)
				{ // LF, new line, is detected
					// The line terminator is not part of the returned text; at the end of the file
					// the last partial line is returned, or "" once nothing is left.
					return tempS;
				}
				else if (i == 13)
				{ // CR (old Mac EOL) detected, need to check the next char
					// A CR+LF pair counts as one line end rather than adding an empty line.
					if (sr.Peek() == 10) i = sr.Read(); // ignore if CR is followed by LF
					return tempS;
				}
				tempS += (char)i;
			}
			return tempS;
		}

		/// <summary>
		/// Read a line of the file and detect the kind of line terminator that is used
		/// </summary>
		/// <param name="lineTerminator">the detected line terminator</param>
		/// <returns>a string</returns>
		private string ReadLineAndDetectLineTerminator(out string lineTerminator)
		{
			string tempS = "";
			int i;
			// If the file ends without a terminator, "\r\n" is reported so that the rewritten last
			// line still gets one.
			lineTerminator = "\r\n";    // default
			while (sr.Peek() >= 0)
			{
				i = sr.Read();
				// deal with old Macs using "CR" as end of Line
				if (i == 10)
				{   // LF, new line, is detected
					lineTerminator = "\n";
					return tempS;
				}
				else if (i == 13)
				{   // CR (old Mac EOL) detected, need to check the next char
					if (sr.Peek() == 10)
					{   // ignore if CR is followed by LF
						lineTerminator = "\r\n";
						i = sr.Read();
					}
					else
					{
						lineTerminator = "\r";
					}
					return tempS;
				}
				tempS += (char)i;
			}

			return tempS;
		}

		/// <summary>
		/// Read the next word of the file.
		/// </summary>
		/// <returns>a string</returns>
		private string GetNextWord()
		{
			string tempS;
			// read chars until space, tab or eol
			int i;
			while (true)
			{
				tempS = "";
				i = 0;
				while (sr.Peek() >= 0)
				{
					// A '(' ends the current word without being consumed, so "COORD2(...)" yields
					// "COORD2" and then a word starting with "(".
					if (sr.Peek() == '(' && tempS != "")
					{   // classification of coordinate reference system found after second word?
						break;
					}
					i = sr.Read();
					// deal with old Macs using "CR" as end of Line
					if (i == ' ' || i == 9)
					{   // SPACE or TAB detected
						if (tempS != "") break;
					}
					else if (i == 10)
					{   // LF, new line, is detected
						// An LF followed by CR is also treated as one line end.
						if (sr.Peek() == 13) i = sr.Read(); // ignore if LF is followed by CR
						if (tempS != "") break;
					}
					else if (i == 13)
					{   // CR (old Mac EOL) detected, need to check the next char
						if (sr.Peek() == 10) i = sr.Read(); // ignore if CR is followed by LF
						if (tempS != "") break;
					}
					else
						tempS += (char)i;
				}

				// check for comments
				if (tempS.Length > 1 && (tempS.Substring(0, 2) == "!!" || tempS.Substring(0, 2) == "//"))
				{
					// ignore comments
					if (i != 10 && i != 13) GetStringUntilEOL();
				}
				else break;
			}

			// trim off any leading/trailing comments (if there is no delimiter in between the text and the comment sign)
			if (tempS.IndexOf("!!") > 0)
			{
				// A comment sign inside a word cuts the word there and throws away the rest of the
				// line.
				tempS = tempS.Substring(0, tempS.IndexOf("!!"));
				if (i != 10 && i != 13) GetStringUntilEOL();
			}
			else if (tempS.IndexOf("//") > 0)
			{
				tempS = tempS.Substring(0, tempS.IndexOf("//"));
				if (i != 10 && i != 13) GetStringUntilEOL();
			}
			// Returns "" only at the end of the file, which callers use as their end-of-input
			// signal.
			return tempS;
		}

		/// <summary>
		/// Get whole string until a delimiter is found.
		/// </summary>
		/// <param name="delimiter"></param>
		/// <returns></returns>
		private string GetStringUntil(char delimiter)
		{
			// The delimiter is consumed and not returned; at the end of the file everything left
			// is returned.
			string tempS = "";
			while (sr.Peek() >= 0)
			{
				int i = sr.Read();
				if (i == delimiter)
				{
					break;
				}
				else tempS += (char)i;
			}
			return tempS;
		}


		/// <summary>
		/// Get whole string until a delimiter is found.
		/// Comments ("!!" up to the end of the line) are ignored if requested.
		/// </summary>
		/// <param name="delimiter"></param>
		/// <param name="ignoreComment"></param>
		/// <returns></returns>
		private string GetStringUntil(char delimiter, bool ignoreComment)
		{
			string tempS = "";
			while (sr.Peek() >= 0)
			{
				int i = sr.Read();
				if (i == delimiter)
				{
					break;
				}
				else if (ignoreComment && i == '!' && tempS.EndsWith("!"))
				{
					tempS = tempS.TrimEnd('!');
					GetStringUntilEOL();
				}
				else tempS += (char)i;
			}
			return tempS;
		}


		/// <summary>
		/// Get whole string until a new line is started.
		/// </summary>
		/// <returns></returns>
		private string GetStringUntilEOL()
		{
			string tempS = "";
			while (sr.Peek() >= 0)
			{
				int i = sr.Read();
				if (i == 10)
				{ // LF, new line, is detected
					break;
				}
				else if (i == 13)
				{ // CR (old Mac EOL) detected, ...
					if (sr.Peek() != 10) break; // if CR is not followed by LF, break
					i = sr.Read(); // ignore if CR is followed by LF
					break;
				}
				else tempS += (char)i;
			}
			return tempS;
		}


		/// <summary>
		/// Keep only 1 space between words and erase all newlines in order to easily parse the coordinate system
		/// </summary>
		/// <param name="text">the string to work on</param>
		/// <returns>the string without multiple blanks and newlines</returns>
		private string KeepOnly1Space(string text)
		{
			string tempS = "";
			for (int i = 0; i < text.Length; i++)
			{
				// Spaces, CR and LF all collapse into one space, and leading blanks are dropped;
				// tabs are kept, which is why callers replace them first.
				if (text.Substring(i, 1) != " " && text.Substring(i, 1).CompareTo(new string((Char)10, 1)) != 0 && text.Substring(i, 1).CompareTo(new string((Char)13, 1)) != 0)
					tempS += text.Substring(i, 1);
				else if (tempS.Length > 0 && tempS.Substring(tempS.Length - 1, 1) != " ") tempS += " ";
			}
			return tempS;
		}


		/// <summary>
		/// Remove all comments (using the "!!" comment sign)
		/// comments must be surrounded by line feeds.
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		private string RemoveComments(string text)
		{
			// A "!!" at position 0 is not detected, so the text is then returned unchanged.
			if (text.IndexOf("!!") > 0)
			{
				string tempS = "";
				bool removeline = false;
				for (int i = 0; i < text.Length - 1; i++)
				{
					// From a "!!" up to the next line break everything is dropped, while the line
					// break itself is kept.
					if (text.Substring(i, 2) == "!!")
					{
						removeline = true;
					}
					else if (removeline)
					{
						// deal with old Macs using "CR" as end of Line
						if (text.Substring(i, 1) == new string((Char)10, 1))
						{   // LF, new line, is detected
							removeline = false;
							tempS += text.Substring(i, 1);
						}
						else if (text.Substring(i, 1) == new string((Char)13, 1))
						{   // CR (old Mac EOL) detected, ...
							removeline = false;
							tempS += text.Substring(i, 1);
							// Reading i + 1 is valid because the loop stops one character before
							// the end.
							if (text.Substring(i + 1, 1) == new string((Char)10, 1))
							{
								i++;
								tempS += text.Substring(i, 1);
							}
						}
					}
					else tempS += text.Substring(i, 1);
				}
				// The last character is added outside the loop, even when it is inside a comment.
				tempS += text.Substring(text.Length - 1, 1);
				return tempS;
			}
			return text;
		}
	}
}
