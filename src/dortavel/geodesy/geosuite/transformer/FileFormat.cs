/*
 * Decides which format a data file on disk has and which parser type should read it, and returns
 * the answer as a FileFormatInfo. DetectFileFormat first rejects missing or empty files. It then
 * either uses a file-editor template that matches the file, or opens one shared static FileStream
 * and runs content probes chosen by the file extension. When the extension gives no match, it
 * falls back to a fixed sequence of probes. Each Is... probe wraps the shared stream in a reader,
 * reads only a header or the first lines, and closes the reader, which also closes the stream; the
 * next probe reopens it through ReopenIfClosed, so each probe after a closed one starts again at
 * the beginning of the file.
 */
using System;
using System.Globalization;
using System.IO;
using dortavel.geodesy.geosuite.transformer.formats;
using dortavel.geodesy.parsers.geopackage;

namespace dortavel.geodesy.geosuite.transformer
{

    /// <summary>
    /// Value type holding one detection result: display name, description, broad category, the Type
    /// of the class meant to read the file, and extra data. DetectFileFormat builds a new instance
    /// for every outcome rather than changing fields, since all fields are private and exposed only
    /// through getters.
    /// </summary>
    public struct FileFormatInfo
    {
        private string _name;
        private string _description;
        private FileFormatType _type;
        /// <summary>
        /// For template-based formats this is a one-element array holding the template file path;
        /// every other format passes null.
        /// </summary>
        private object[] _additionalInfo;
        /// <summary>
        /// Parser class for the file; the default result built in DetectFileFormat uses GenericFile
        /// when no probe matches.
        /// </summary>
        private Type _parser;

        public string Name { get { return _name; } }

        public string Description { get { return _description; } }

        public FileFormatType Type { get { return _type; } }

        public Type FileParser { get { return _parser; } }

        public object[] AdditionalInfo { get { return _additionalInfo; } }

        /// <summary>
        /// Stores each argument unchanged; no argument is checked, so null name, description and
        /// extra data are allowed and are used for the Unknown default.
        /// </summary>
        public FileFormatInfo(string name, string description, FileFormatType type, Type parser, object[] additionalInfo)
        {
            _name = name;
            _description = description;
            _type = type;
            _parser = parser;
            _additionalInfo = additionalInfo;
        }
    }

    /// <summary>
    /// All detection members are static and share the static stream below, so creating an instance
    /// adds nothing.
    /// </summary>
    public class FileFormats
    {
        #region Constructor

        public FileFormats()
        {
        }

        #endregion

        #region Functions

        /// <summary>
        /// Every probe reads from this one static stream, which DetectFileFormat opens. A probe
        /// reopens it from its file path when an earlier probe has closed it, so the stream must be
        /// open before the first Is... method runs, and calls must not overlap.
        /// </summary>
        private static FileStream fs;

        /// <summary>
        /// Returns true only when a branch sets formatFound. The out value is assigned on every
        /// path, and a false result can still carry a GSI or GeoJSON FileFormatInfo rather than the
        /// Unknown default. Throws FileNotFoundException for a null, empty or missing file name,
        /// FileLoadException for a zero-length file, and FileNotFoundException again when opening
        /// or probing raises any exception not caught inside a probe.
        /// </summary>
        public static bool DetectFileFormat(string filename, CultureInfo langCulture, out FileFormatInfo format)
        {
            // Default result, so the out parameter is set even when every probe fails: type
            // Unknown, parser GenericFile, and no name.
            format = new FileFormatInfo(null, null, FileFormatType.Unknown, typeof(GenericFile), null);

            bool formatFound = false;

            #region Check file existence, length and extension

            // Null and "" are tested before File.Exists, so they get their own message instead of
            // the not-found text.
            if (filename == null || filename == "")
                throw (new FileNotFoundException(FileProcessor.LangResx.GetString("form_msgDetectNoFile", FileProcessor.LangCulture)));

            if (!File.Exists(filename))
                throw (new FileNotFoundException(FileProcessor.LangResx.GetString("form_msgDetectNotFound", FileProcessor.LangCulture).Replace("{FILE}", filename)));

            FileInfo fi = new FileInfo(filename);

            if (fi.Length == 0)
                throw (new FileLoadException(FileProcessor.LangResx.GetString("form_msgDetectEmpty", FileProcessor.LangCulture)));

            // Normalizes the extension to exactly four characters by padding with spaces or
            // cutting, then uppercasing. For example ".db" becomes ".DB ", ".gpkg" becomes ".GPK",
            // ".sqlite" becomes ".SQL", and a name with no extension becomes four spaces. Only the
            // template test below uses this short form; the switch uses the full extension.
            string fileExtension = Path.GetExtension(filename).PadRight(4).Substring(0, 4).ToUpper();

            #endregion

            #region Check for prepared format template

            // fileExtensionLabel stays null unless the template lookup sets it, and that null test
            // decides between the template branch and the probe branch. Extensions whose
            // four-character form is in the list below never consult templates.
            string fileExtensionLabel = null;
            string templateFilename = null;

            // Special handling of files that are not format-templated
            if (fileExtension != ".SHP" && fileExtension != ".DBF"
                && fileExtension != ".TIF" && fileExtension != ".JPG" && fileExtension != ".PNG" && fileExtension != ".BMP" && fileExtension != ".ECW" && fileExtension != ".JP2"
                && fileExtension != ".GSC" && fileExtension != ".LAS"
                && fileExtension != ".DB " && fileExtension != ".DB3" && fileExtension != ".GPK" && fileExtension != ".SQL")
            {
                // It may be a file formatted by the GeoSuite FileEditor...?!
                templateFilename = dortavel.geodesy.fileeditor.formats.Templates.GetTemplateForFile(filename, langCulture, out fileExtensionLabel);
            }

            if (fileExtensionLabel != null)
            {
                // Loads all format definitions from the template file that was found, then picks
                // the summary matching the label the lookup returned.
                dortavel.geodesy.fileeditor.formats.FileFormats formatSupportedFileFormats = new dortavel.geodesy.fileeditor.formats.FileFormats();
                formatSupportedFileFormats.ReadFromTemplate(templateFilename, langCulture);

                dortavel.geodesy.fileeditor.formats.FileFormatSummary fileFormatfound = formatSupportedFileFormats.GetFormatSummary(fileExtensionLabel);
                // Only a summary named exactly LTOP_ME gets the LtopMesFile parser; every other
                // templated format gets GeoSuiteFile. Both are marked Ascii and carry the template
                // path as their only extra data.
                if (fileFormatfound.Name.CompareTo("LTOP_ME") == 0)
                {
                    format = new FileFormatInfo(fileFormatfound.Name, fileFormatfound.Description, FileFormatType.Ascii, typeof(LtopMesFile), new object[] { templateFilename });
                }
                else
                {
                    format = new FileFormatInfo(fileFormatfound.Name, fileFormatfound.Description, FileFormatType.Ascii, typeof(GeoSuiteFile), new object[] { templateFilename });
                }

                formatFound = true;
            }
            #endregion

            #region Check KOO, ASCII, image, database and other specific (shapefile, ILI,...) formats
            else
            {
                // The catch turns any failure in opening or probing into the localized not-found
                // message and drops the original exception; the finally closes whatever stream fs
                // refers to at that point.
                try
                {
                    // Probes read this stream starting at position 0; FileShare.ReadWrite lets the
                    // file open even while another handle holds it open for writing.
                    fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

                    // First: Check the file extension
                    switch (Path.GetExtension(filename).ToUpper())
                    {
                        // GeoSuite native binary KOO file
                        case ".GSC":

                            // Inside the switch only one probe runs for a given extension, and it
                            // reads the freshly opened stream.
                            if (IsGeoSuiteKoo(filename)) 
                            {
                                format = new FileFormatInfo("GSC", "GeoSuite KOO", FileFormatType.Binary, typeof(GeoSuiteBinaryFile), null);
                                formatFound = true;
                            }

                            break;

                        // ECW image
                        case ".ECW":

                            if (IsEcwImage(filename)) 
                            {
                                format = new FileFormatInfo("ECW", "ECW", FileFormatType.Image, typeof(RasterImage), null);
                                formatFound = true;
                            }

                            break;

                        // GeoTiff image
                        case ".TIF":
                        // Case labels compare the full uppercase extension, so ".TIFF" and other
                        // long extensions match here even though the template test cut them to
                        // four characters.
                        case ".TIFF":

                            if (IsGeotiffImage(filename)) 
                            {
                                format = new FileFormatInfo("GEOTIFF", "GeoTIFF", FileFormatType.Image, typeof(RasterImage), null);
                                formatFound = true;
                            }

                            break;

                        // Esri Worldfile for an image files
                        case ".TFW":
                        // All these extensions go to the same world-file probe, which checks
                        // content only and ignores which image type the extension names.
                        case ".TIFW":
                        case ".GIFW":
                        case ".JPW":
                        case ".JGW":
                        case ".BPW":
                        case ".BMPW":
                        case ".PGW":
                        case ".JPGW":
                        case ".PNGW":
                        case ".GFW":
                        case ".J2W":
                        case ".JP2W":
                        case ".EWW":
                        case ".ECWW":

                            if (IsEsriWorldFile(filename)) 
                            {
                                format = new FileFormatInfo("WORLDFILE", "ESRI World file", FileFormatType.ImageMetadata, typeof(RasterImage), null);
                                formatFound = true;
                            }

                            break;

                        // AutoCAD DXF vector file
                        case ".DXF":

                            if (IsDxf(filename)) 
                            {
                                format = new FileFormatInfo("DXF", "AutoCAD DXF", FileFormatType.Ascii, typeof(DxfFile), null);
                                formatFound = true;
                            }

                            break;

                        // INTERLIS ILI file
                        case ".ILI":

                            if (IsInterlisIli(filename)) 
                            {
                                format = new FileFormatInfo("INTERLIS", "Interlis ILI", FileFormatType.Ascii, typeof(GenericFile), null);
                                formatFound = true;
                            }

                            break;

                        // INTERLIS 1 file
                        case ".ITF":

                            if (IsInterlis1(filename)) 
                            {
                                format = new FileFormatInfo("INTERLIS1", "Interlis 1", FileFormatType.Ascii, typeof(Interlis1File), null);
                                formatFound = true;
                            }

                            break;

                        // ADALIN ONE file
                        case ".ONE": 

                            if (IsAdalinOne(filename)) 
                            {
                                format = new FileFormatInfo("ADALINONE", "Adalin One", FileFormatType.Ascii, typeof(Interlis1File), null);
                                formatFound = true;
                            }

                            break;

                        // INTERLIS  2 file
                        case ".XML":
                        case ".XTF":

                            if (IsInterlis2(filename)) 
                            {
                                format = new FileFormatInfo("INTERLIS2", "Interlis 2", FileFormatType.Ascii, typeof(Interlis2File), null);
                                formatFound = true;
                            }

                            break;

                        // ESRI Shapefile
                        case ".SHP":

                            if (IsShapefile(filename)) 
                            {
                                format = new FileFormatInfo("SHAPEFILE", "ESRI Shapefile", FileFormatType.Binary, typeof(EsriShapeFile), null);
                                formatFound = true;
                            }

                            break;

                        // ASPRS LAS file
                        case ".LAS":

                            if (IsLasFile(filename)) 
                            {
                                format = new FileFormatInfo("LAS", "ASPRS LAS", FileFormatType.Binary, typeof(AsprsLasFile), null);
                                formatFound = true;
                            }

                            break;

                        // Topobase
                        case ".K":

                            if (IsTopobaseK(filename)) 
                            {
                                format = new FileFormatInfo("TOPOBASE", "Topobase K", FileFormatType.Ascii, typeof(TopobaseKFile), null);
                                formatFound = true;
                            }

							break;

						// Leica GSI
						case ".GSI":

							if (IsLeicaGsi(filename)) 
							{
								format = new FileFormatInfo("GSI", "Leica GSI", FileFormatType.Ascii, typeof(GenericFile), null);
								// The caller therefore receives false together with a GSI
								// FileFormatInfo, so callers should not treat false as meaning
								// format is still the default.
								formatFound = false;	// Use parser, because menu/button for TachyKons can only be enabled by file detection
							}

							break;

                        // GeoJSON
						case ".JSON":
						case ".GEOJSON":

							if (IsGeoJson(filename)) 
							{
								format = new FileFormatInfo("GeoJSON", "GeoJSON", FileFormatType.Ascii, typeof(GeoJSONFile), null);
								formatFound = true;
							}

							break;

                        // OGC GeoPackage
						case ".GPKG":
						// IsGeoPackage works from the file name and does not read the shared
						// stream.
						case ".SQLITE":
						case ".SQLITE3":
						case ".DB":
						case ".DB3":
                            if (IsGeoPackage(filename))
                            {
	                            format = new FileFormatInfo("GeoPackage", "OGC GeoPackage", FileFormatType.Binary, typeof(GeoPackageFile), null);
	                            formatFound = true;
                            }
                            break;
                    }

                    // Maybe some files are missing extensions and have binary format
                    if (!formatFound)
                    {
                        // GeoSuite native binary KOO file
                        if (IsGeoSuiteKoo(filename))
                        {
                            // Reached when the switch found nothing, both for unlisted extensions
                            // and for listed ones whose probe failed. The first three tests are
                            // separate ifs, and the world-file test that follows starts a new
                            // chain, so a later match overwrites format. From the world-file test
                            // on, an else-if chain stops at the first hit. For example, a file
                            // that passes both IsGeoSuiteKoo and IsGeoPackage ends up described as
                            // a GeoPackage.
                            format = new FileFormatInfo("GSC", "GeoSuite KOO", FileFormatType.Binary, typeof(GeoSuiteBinaryFile), null);
                            formatFound = true;
                        }

                        // ASPRS LAS file
                        if (IsLasFile(filename))
                        {
                            format = new FileFormatInfo("LAS", "ASPRS LAS", FileFormatType.Binary, typeof(AsprsLasFile), null);
                            formatFound = true;
                        }

                        // OGC GeoPackage       
                        if (IsGeoPackage(filename))
                        {
                            format = new FileFormatInfo("GeoPackage", "OGC GeoPackage", FileFormatType.Binary, typeof(GeoPackageFile), null);
                            formatFound = true;
                        }

                        // Esri Worldfile
                        if (IsEsriWorldFile(filename))
                        {
                            // Start of the else-if chain; its order matters because IsAdalinOne is
                            // tried before IsInterlis1, and the Interlis 1 test also accepts the
                            // header an Adalin One file has.
                            format = new FileFormatInfo("WORLDFILE", "ESRI World file", FileFormatType.ImageMetadata, typeof(RasterImage), null);
                            formatFound = true;
                        }

                        // AutoCAD DXF vector file
                        else if (IsDxf(filename))
                        {
                            format = new FileFormatInfo("DXF", "AutoCAD DXF", FileFormatType.Ascii, typeof(DxfFile), null);
                            formatFound = true;
                        }

                        // Topobase
                        else if (IsTopobaseK(filename))
                        {
                            format = new FileFormatInfo("TOPOBASE", "Topobase K", FileFormatType.Ascii, typeof(TopobaseKFile), null);
                            formatFound = true;
                        }

                        // INTERLIS ILI file
                        else if (IsInterlisIli(filename))
                        {
                            format = new FileFormatInfo("INTERLIS", "Interlis ILI", FileFormatType.Ascii, typeof(GenericFile), null);
                            formatFound = true;
                        }

                        // ADALIN ONE file
                        else if (IsAdalinOne(filename))
                        {
                            format = new FileFormatInfo("ADALINONE", "Adalin One", FileFormatType.Ascii, typeof(Interlis1File), null);
                            formatFound = true;
                        }

                        // INTERLIS 1 file
                        else if (IsInterlis1(filename))
                        {
                            format = new FileFormatInfo("INTERLIS1", "Interlis 1", FileFormatType.Ascii, typeof(Interlis1File), null);
                            formatFound = true;
                        }

                        // INTERLIS 2 file
                        else if (IsInterlis2(filename))
                        {
                            format = new FileFormatInfo("INTERLIS2", "Interlis 2", FileFormatType.Ascii, typeof(Interlis2File), null);
                            formatFound = true;
                        }

						// Leica GSI
						else if (IsLeicaGsi(filename))
						{
							format = new FileFormatInfo("GSI", "Leica GSI", FileFormatType.Ascii, typeof(GenericFile), null);
							formatFound = false;	// Use parser, because menu/button for TachyKons can only be enabled by file detection
						}

                        // GeoJSON
						else if (IsGeoJson(filename))
						{
							format = new FileFormatInfo("GeoJSON", "GeoJSON", FileFormatType.Ascii, typeof(GeoJSONFile), null);
							// Found by content alone, GeoJSON gives false, whereas the .JSON or
							// .GEOJSON extension path above gives true for the same file.
							formatFound = false;	// Use parser, because GeoJSON will handled by parser and not by piped commands like others parsers
						}
                    }
                }
                catch (Exception)
                {
                    // This also covers failures of the FileStream constructor, such as denied
                    // access, which are reported with the same not-found text.
                    throw (new FileNotFoundException(FileProcessor.LangResx.GetString("form_msgDetectNotFound", FileProcessor.LangCulture).Replace("{FILE}", filename)));
                }
                finally
                {
                    // Usually the last probe has already closed fs; closing a FileStream again has
                    // no effect.
                    if (fs != null) fs.Close();
                }
            }
            #endregion

            // The value found by the branches above; the format details are in the out parameter.
            return (formatFound);
        }

        /// <summary>
        /// Determines if the specified file is an OGC GeoPackage.
        /// </summary>
        /// <param name="filename">Name of the file.</param>
        /// <returns></returns>
        private static bool IsGeoPackage(string filename)
        {
            // Relies on GeoPackage.CheckRequirements throwing when the file does not qualify; any
            // exception counts as not a GeoPackage.
            var isFile = false;
            try
            {
                GeoPackage.CheckRequirements(filename, null);
                isFile = true;
            }
            catch (Exception)
            {
            }

            return isFile;
        }


        /// <summary>
        /// Determines if the specified file is a ASPRS LAS file.
        /// </summary>
        /// <param name="filename">Name of the file.</param>
        /// <returns></returns>
        private static bool IsLasFile(string filename)
        {
            // Requires fs to be assigned already; DetectFileFormat opens it before any probe runs.
            ReopenIfClosed(filename);
            bool matches = false;
            BinaryReader largeReader = null;

            try
            {
                // Closing this reader in the finally also closes fs, which is why later probes
                // reopen it.
                largeReader = new BinaryReader(fs);

                // The first four bytes, decoded as ASCII, must read "LASF"; a shorter file throws
                // EndOfStreamException, which the catch turns into false.
                if (System.Text.Encoding.ASCII.GetString(largeReader.ReadBytes(4)).CompareTo("LASF") == 0)		// File signature
                {
                    // Skips 2+2+4+2+2+8 = 20 bytes after the signature, so the two version bytes
                    // read next sit at offsets 24 and 25.
                    largeReader.ReadUInt16();			// Reserved
                    largeReader.ReadUInt16();			// Source ID
                    largeReader.ReadUInt32();			// Global encoding
                    largeReader.ReadUInt16();			// Project ID - GUID data 1
                    largeReader.ReadUInt16();			// Project ID - GUID data 2
                    largeReader.ReadBytes(8);			// Project ID - GUID data 3
                    sbyte major = largeReader.ReadSByte();			// Version major
                    sbyte minor = largeReader.ReadSByte();			// Version minor
                    // Any major version 1 is accepted; for example 1.2 or 1.4 match, while 2.0
                    // does not.
                    if (major == 1 && minor >= 0)
                    {
                        matches = true;
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (largeReader != null) largeReader.Close();
            }

            return (matches);
        }

        /// <summary>
        /// Determines if the specified file is a ECW image.
        /// </summary>
        /// <param name="filename">Name of the file.</param>
        /// <returns></returns>
        private static bool IsEcwImage(string filename)
        {
            ReopenIfClosed(filename);
            bool matches = false;
            BinaryReader largeReader = null;

            try
            {
                largeReader = new BinaryReader(fs);

                // BinaryReader decodes this character with its default UTF-8 encoding; the first
                // character must be 'e'.
                string signaturePath = largeReader.ReadChar().ToString();
                if (signaturePath == "e") // Path from _WEBSRV_WINDOWS_
                {
                    // The version byte decides how much more header must be present.
                    int version = Convert.ToInt32(largeReader.ReadByte());
                    largeReader.ReadBytes(4);
                    // The big-endian values are reversed and converted but then discarded; these
                    // reads only confirm that enough bytes exist.
                    BitConverter.ToInt32(InvertBytes(largeReader.ReadBytes(4)), 0);
                    BitConverter.ToInt32(InvertBytes(largeReader.ReadBytes(4)), 0);
                    BitConverter.ToInt16(InvertBytes(largeReader.ReadBytes(2)), 0);
                    BitConverter.ToInt16(InvertBytes(largeReader.ReadBytes(2)), 0);
                    BitConverter.ToInt16(InvertBytes(largeReader.ReadBytes(2)), 0);
                    BitConverter.ToInt16(InvertBytes(largeReader.ReadBytes(2)), 0);

                    // Only version 2 or higher can match. The further 2+1+32 bytes and 32
                    // characters must all be readable, otherwise EndOfStreamException makes the
                    // result false.
                    if (version > 1)
                    {
                        BitConverter.ToInt16(InvertBytes(largeReader.ReadBytes(2)), 0);
                        Convert.ToInt32(largeReader.ReadByte());
                        largeReader.ReadDouble();
                        largeReader.ReadDouble();
                        largeReader.ReadDouble();
                        largeReader.ReadDouble();
                        largeReader.ReadChars(16);
                        largeReader.ReadChars(16);
                        matches = true;
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (largeReader != null) largeReader.Close();
            }

            return (matches);
        }

        /// <summary>
        /// Determines if the specified file is a GeoTIFF image.
        /// </summary>
        /// <param name="filenme">The filenme.</param>
        /// <returns></returns>
        private static bool IsGeotiffImage(string filenme)
        {
            ReopenIfClosed(filenme);
            bool matches = false;
            BinaryReader largeReader = null;

            try
            {
                largeReader = new BinaryReader(fs);
                // The first two bytes give the byte order: "II" means little-endian and "MM" means
                // big-endian.
                string btiffEndian = new string(largeReader.ReadChars(2));
                if (btiffEndian == "II" || btiffEndian == "MM")
                {
                    // BTiff is found, character order is little endian (intel) or big endian (motorola, sun)
                    bool btiffLittleEndian = btiffEndian == "II";
                    int btiffTag = 0;
                    long btiffImageDirectory = 0;
                    // BinaryReader always reads little-endian, so the big-endian branch reverses
                    // each field with InvertBytes before converting.
                    if (btiffLittleEndian)
                    {
                        btiffTag = largeReader.ReadUInt16();
                        btiffImageDirectory = largeReader.ReadUInt32();
                    }
                    else
                    {
                        btiffTag = BitConverter.ToUInt16(InvertBytes(largeReader.ReadBytes(2)), 0);
                        btiffImageDirectory = BitConverter.ToUInt32(InvertBytes(largeReader.ReadBytes(4)), 0);
                    }

                    // The two bytes after the byte-order mark must equal 42; the next four give
                    // the offset of the first image directory.
                    if (btiffTag == 42)
                    {
                        // Check all image dicrectories for availability of geo information
                        largeReader.BaseStream.Seek(btiffImageDirectory, SeekOrigin.Begin);
                        // Only the directory at the header offset is scanned. Each entry is 12
                        // bytes: tag id, 2-byte type, 4-byte count and 4-byte value or offset, and
                        // only the tag id is kept.
                        int directoryEntryCount = 0;

                        if (btiffLittleEndian)
                        {
                            directoryEntryCount = largeReader.ReadUInt16();
                        }
                        else
                        {
                            directoryEntryCount = BitConverter.ToUInt16(InvertBytes(largeReader.ReadBytes(2)), 0);
                        }

                        bool geoTiffModelPixelScale = false;
                        bool geoTiffModelTransformation = false;

                        // A count larger than the data present makes a read throw, which ends the
                        // probe with false.
                        for (int directoryEntry = 0; directoryEntry < directoryEntryCount; directoryEntry++)
                        {
                            int tagId = 0;

                            if (btiffLittleEndian)
                            {
                                tagId = largeReader.ReadUInt16();
                                largeReader.ReadUInt16();
                                largeReader.ReadUInt32();
                                largeReader.ReadUInt32();
                            }
                            else
                            {
                                tagId = BitConverter.ToUInt16(InvertBytes(largeReader.ReadBytes(2)), 0);
                                BitConverter.ToUInt16(InvertBytes(largeReader.ReadBytes(2)), 0);
                                BitConverter.ToUInt32(InvertBytes(largeReader.ReadBytes(4)), 0);
                                BitConverter.ToUInt32(InvertBytes(largeReader.ReadBytes(4)), 0);
                            }

                            if (tagId == 33550)
                            {
                                geoTiffModelPixelScale = true;
                            }
                            if (tagId == 33922)
                            {
                                geoTiffModelTransformation = true;
                            }

                            // Both tag ids must occur, in any order, and the loop stops at the
                            // second one. For example, entries 256, 257, 33550, 33922 match after
                            // the fourth entry.
                            if (geoTiffModelPixelScale && geoTiffModelTransformation)
                            {
                                matches = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (largeReader != null) largeReader.Close();
            }

            return (matches);
        }

        /// <summary>
        /// Determines if the specified file is an ESRI world file,
        /// which used for Image files.
        /// </summary>
        /// <param name="filename">Name of the file.</param>
        /// <returns></returns>
        private static bool IsEsriWorldFile(string filename)
        {
            ReopenIfClosed(filename);
            bool matches = false;
            StreamReader reader = null;

            try
            {
                // Encoding.Default is the system code page, so non-ASCII text depends on the
                // machine.
                reader = new StreamReader(fs, System.Text.Encoding.Default);

                // ReadLine returns "" rather than null at end of stream, so a file with fewer than
                // six lines fails in double.Parse below instead of with a null reference.
                string line1 = ReadLine(ref reader);
                string line2 = ReadLine(ref reader);
                string line3 = ReadLine(ref reader);
                string line4 = ReadLine(ref reader);
                string line5 = ReadLine(ref reader);
                string line6 = ReadLine(ref reader);

                // double.Parse uses the current culture; any line that does not parse throws, and
                // the catch makes the result false.
                Convert.ToDouble(double.Parse(line1.Trim()));
                Convert.ToDouble(double.Parse(line2.Trim()));
                Convert.ToDouble(double.Parse(line3.Trim()));
                // The fourth value must be negative. After the sixth line the reader must also be
                // at end of stream, so an extra trailing line break makes Peek return a character
                // and the probe fails.
                double yPixelSize = double.Parse(line4.Trim());
                Convert.ToDouble(double.Parse(line5.Trim()));
                Convert.ToDouble(double.Parse(line6.Trim()));

                // Empty next line in world file and yPixelSize (entry line 4) is a value below zero
                if (reader.Peek() == -1 && yPixelSize < 0)
                    matches = true;
            }
            catch (Exception)
            {
            }
            finally
            {
                if (reader != null) reader.Close();
            }

            return (matches);
        }

		/// <summary>
		/// Determines if the specified file is a AutoCAD Drawing Exchange Format (DXF).
		/// </summary>
		/// <param name="filename">Name of the file.</param>
		/// <returns></returns>
        private static bool IsDxf(string filename)
        {
            ReopenIfClosed(filename);
            bool matches = false;
            StreamReader reader = null;

            try
            {
                reader = new StreamReader(fs, System.Text.Encoding.Default);

                // The loop scans lines until one equals SECTION after trimming and uppercasing, or
                // until the end. lastValue1 keeps the line before it. If SECTION never appears,
                // the test below fails.
                string lastValue1 = "";
                string lastKey1 = "";
                string lastValue = "";
                string lastKey = "";
                do
                {
                    if (reader.Peek() < 0)
                        break;

                    lastValue1 = lastKey1;
                    lastKey1 = ReadLine(ref reader).Trim().ToUpper();
                }
                while (lastKey1.ToString() != "SECTION");

                // The two lines after SECTION are read as the group code and the section name; at
                // end of stream they stay "".
                if (reader.Peek() >= 0)
                    lastValue = ReadLine(ref reader).Trim();

                if (reader.Peek() >= 0)
                    lastKey = ReadLine(ref reader).Trim().ToUpper();

                // Matches a sequence such as "0", "SECTION", "2", "HEADER", where the last line
                // may also be "ENTITIES". Any other first section, or a missing group code 2,
                // gives false.
                if (lastValue1.CompareTo("0") == 0 && lastKey1.CompareTo("SECTION") == 0 && lastValue.CompareTo("2") == 0)
                    if (lastKey.CompareTo("HEADER") == 0 || lastKey.CompareTo("ENTITIES") == 0)
                        matches = true;
            }
            catch (Exception)
            {
            }
            finally
            {
                if (reader != null) reader.Close();
            }

            return (matches);
        }

		/// <summary>
		/// Determines if the specified file is a Interlis ILI file.
		/// </summary>
		/// <param name="filename">Name of the file.</param>
		/// <returns></returns>
        private static bool IsInterlisIli(string filename)
        {
            ReopenIfClosed(filename);
            bool matches = false;
            StreamReader reader = null;

            try
            {
                reader = new StreamReader(fs, System.Text.Encoding.Default);

                string key = "";

                if (reader.Peek() >= 0)  // peek initial line
                {
                    key = ReadLine(ref reader).Trim().ToUpper();
                    // The first line, uppercased, must start with "TRANSFER " and contain a
                    // semicolon after the word. Substring needs at least nine characters, so a
                    // shorter first line ends the probe through the catch with false.
                    if (key.Substring(0, 9) == "TRANSFER " && key.IndexOf(";") > key.IndexOf("TRANSFER"))
                    {
                        while (reader.Peek() >= 0)
                        {
                            // Later lines are not uppercased, so MODEL and TOPIC must be written
                            // in capitals. Substring needs six characters, so a shorter line ends
                            // the probe through the catch with false.
                            if (ReadLine(ref reader).Trim().Substring(0, 6) == "MODEL ")
                            {
                                while (reader.Peek() >= 0)
                                {
                                    if (ReadLine(ref reader).Trim().Substring(0, 6) == "TOPIC ")
                                    {
                                        matches = true;
                                        break;
                                    }
                                }
                                // Stops after the first MODEL line whether or not a TOPIC line
                                // followed.
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (reader != null) reader.Close();
            }

            return (matches);
        }

		/// <summary>
		/// Determines if the specified file is a Interlis 1 file.
		/// </summary>
		/// <param name="filename">Name of the file.</param>
		/// <returns></returns>
        private static bool IsInterlis1(string filename)
        {
            ReopenIfClosed(filename);
            bool matches = false;
            StreamReader reader = null;

            try
            {
                reader = new StreamReader(fs, System.Text.Encoding.Default);

                string line = "";

                // peek initial and further lines
                if (reader.Peek() >= 0 && (ReadLine(ref reader).Trim().ToUpper().Substring(0, 4) == "SCNT"))
                {
                    while (reader.Peek() >= 0)
                    {
                        // PadRight lets short lines be tested without throwing; scanning stops at
                        // the first line starting with "////".
                        if (ReadLine(ref reader).Trim().PadRight(4).Substring(0, 4) == "////")
                        {
                            line = ReadLine(ref reader).Trim();
                            // Only the line right after "////" is checked. It must start with MTID
                            // or "MODL ", and only the first test that fails is evaluated further,
                            // so a short line that is not MTID can throw.
                            if (line.Substring(0, 4) != "MTID" && line.Substring(0, 5) != "MODL ") // peek final lines
                                break;
                            
                            matches = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (reader != null) reader.Close();
            }

            return (matches);
        }

		/// <summary>
		/// Determines if the specified file is a Adalin One file.
		/// </summary>
		/// <param name="filename">Name of the file.</param>
		/// <returns></returns>
		private static bool IsAdalinOne(string filename)
		{
            ReopenIfClosed(filename);
            bool matches = false;
            StreamReader reader = null;

            try
            {
                reader = new StreamReader(fs, System.Text.Encoding.Default);

                string line = "";

                // Peek initial and further lines
                if (reader.Peek() >= 0 && (ReadLine(ref reader).Trim().ToUpper().Substring(0, 4) == "SCNT"))
                {
                    while (reader.Peek() >= 0)
                    {
                        if (ReadLine(ref reader).Trim().PadRight(4).Substring(0, 4) == "////")
                        {
							line = ReadLine(ref reader).Trim();

							// When the line after "////" is MTID, the line after that must start
							// with MODL ADALINONEONE once uppercased. Otherwise the line itself
							// must start with it.
							if (line.Substring(0, 4) == "MTID")
							{
								if (!ReadLine(ref reader).ToUpper().StartsWith("MODL ADALINONEONE")) // peek final lines
									break;
                            
								matches = true;
								break;
							}
							else if (!line.ToUpper().StartsWith("MODL ADALINONEONE"))
							{
								break;
							}
							else
							{
								matches = true;
								break;
							}
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (reader != null) reader.Close();
            }

            return (matches);
		}

		/// <summary>
		/// Determines if the specified file is a Interlis 2 file.
		/// </summary>
		/// <param name="filename">Name of the file.</param>
		/// <returns></returns>
        private static bool IsInterlis2(string filename)
        {
            ReopenIfClosed(filename);
            bool matches = false;
            StreamReader reader = null;

            try
            {
                reader = new StreamReader(fs, System.Text.Encoding.Default);

                string line1 = "";
                string line2 = "";

                do
                {
                    if (reader.Peek() < 0)
                        break;

                    // Lines are skipped until one starts with "<?xml" in any letter case; if none
                    // exists, line1 holds the last line read and the tests below usually fail.
                    line1 = ReadLine(ref reader).Trim();
                }
                while ((line1.Length < 5 || (line1.Substring(0, 5).ToLower() != "<?xml")));

                // Covers files whose declaration and transfer element share one line; the test is
                // on the lowercased line, so letter case is ignored.
                if (line1.ToLower().IndexOf("<transfer xmlns=\"http://www.interlis.ch/interlis2.") > -1)
                {
                    matches = true;
                }
                else
                {
                    while (reader.Peek() >= 0)
                    {
                        line2 = ReadLine(ref reader).Trim();

                        // Otherwise a later line must start with the same 50-character transfer
                        // prefix; the length check keeps Substring from throwing on shorter lines.
                        if (line2.Length >= 50 && line2.Substring(0, 50).ToLower() == "<transfer xmlns=\"http://www.interlis.ch/interlis2.")
                        {
                            matches = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (reader != null) reader.Close();
            }

            return (matches);
        }

		/// <summary>
		/// Determines if the specified file is a Topobase K file.
		/// </summary>
		/// <param name="filename">Name of the file.</param>
		/// <returns></returns>
        private static bool IsTopobaseK(string filename)
        {
            ReopenIfClosed(filename);
            bool matches = false;
            StreamReader reader = null;

            try
            {
                reader = new StreamReader(fs, System.Text.Encoding.Default);

                // Lines whose trimmed text starts with "*" are skipped. An empty line makes
                // Substring throw, so the probe returns false.
                string line = ReadLine(ref reader);

                while (line.Trim().Substring(0, 1) == "*")
                {
                    line = ReadLine(ref reader);
                }
                
                // The key includes the leading space. ReadLine collapses runs of spaces, so "   K
                // 1234" arrives as " K 1234" and its key " K " matches.
                string key = line.PadRight(3).Substring(0, 3);
                if (key == " K " || key == " LH" || key == " NL" || key == " NH")
                    matches = true;
            }
            catch (Exception)
            {
            }
            finally
            {
                if (reader != null) reader.Close();
            }

            return (matches);
        }

		/// <summary>
		/// Determines if the specified file is a Leica GSI file.
		/// </summary>
		/// <param name="filename">Name of the file.</param>
		/// <returns></returns>
		private static bool IsLeicaGsi(string filename)
		{
            ReopenIfClosed(filename);
            bool matches = false;
            StreamReader reader = null;

            try
            {
                reader = new StreamReader(fs, System.Text.Encoding.Default);

                string line = ReadLine(ref reader);
				// A leading asterisk is removed so the fixed positions below count from the first
				// data character.
				if (line.StartsWith("*"))
					line = line.Substring(1);

                // Requires "11" at the start, "+" at index 6, and a space at index 15 or 23. These
                // positions refer to the line after ReadLine has collapsed repeated spaces. A
                // shorter line throws and gives false.
                if (line.StartsWith("11") && 
					(line.Substring(6, 1).CompareTo("+") == 0))
				{
					if (line.Substring(15, 1).CompareTo(" ") == 0 ||
						line.Substring(23, 1).CompareTo(" ") == 0)
					{
							matches = true;
					}
				}
            }
            catch (Exception)
            {
            }
            finally
            {
                if (reader != null) reader.Close();
            }

            return (matches);
		}

        /// <summary>
		/// Determines if the specified file is a GeoJSON file.
        /// </summary>
		/// <param name="filename">Name of the file.</param>
		/// <returns></returns>
        private static bool IsGeoJson(string filename)
        {
            ReopenIfClosed(filename);
            bool matches = false;
            StreamReader reader = null;

            try
            {
                reader = new StreamReader(fs, System.Text.Encoding.Default);

                string line1 = "";
                string line2 = "";

                // - GeoJSON FeatureCollection:
                // "{ "type": "FeatureCollection", "features": [ { "type": "Feature"..."
                while (reader.Peek() >= 0)
                {
                    line1 = ReadLine(ref reader).Trim();

                    // First pass: a line starting with "{" that contains "type": and either
                    // "Feature", or "FeatureCollection", with the trailing comma. There must be no
                    // space before the colon.
                    if (line1.PadRight(1).Substring(0, 1).CompareTo("{") == 0 && (line1.IndexOf("\"type\":") > -1 && (line1.IndexOf("\"Feature\",") > -1 || line1.IndexOf("\"FeatureCollection\",") > -1)))
                    {
                        matches = true;
                        break;
                    }
                }

                // - Other GeoJSON objects (alternating order):
                // "{ "type": "Feature"..." --> we already found this!
                // "{ "features": [ {..."
                // "{ "geometry": {..."
                // "{ "properties": {..."
                if (!matches)
                {
                    // Seeking the base stream alone is not enough because StreamReader has already
                    // buffered data ahead. DiscardBufferedData makes Peek and Read continue from
                    // the new position 0.
                    reader.BaseStream.Seek(0, SeekOrigin.Begin);
                    reader.DiscardBufferedData();
                    while (reader.Peek() >= 0)
                    {
                        line2 = ReadLine(ref reader).Trim();

                        // Second, looser pass: the brace and comma are no longer required, so keys
                        // in any order on any line can match. ReadLine returns at most 1000
                        // characters per call, so a match split across such a boundary is missed.
                        if (line2.IndexOf("\"type\":") > -1 && (line2.IndexOf("\"Feature\"") > -1 || line2.IndexOf("\"FeatureCollection\"") > -1))
                        {
                            matches = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (reader != null) reader.Close();
            }

            return matches;
        }

		/// <summary>
		/// Determines if the specified file is a ESRI Shapefile.
		/// </summary>
		/// <param name="filename">Name of the file.</param>
		/// <returns></returns>
        private static bool IsShapefile(string filename)
        {
            ReopenIfClosed(filename);
            bool matches = false;
            BinaryReader largeReader = null;

            try
            {
                largeReader = new BinaryReader(fs);

                // The first seven header integers are big-endian, so SwapInt32 reverses them. The
                // value must be 9994, followed by five zeros.
                int magicNumber = SwapInt32(largeReader.ReadInt32());
                int unusedInt32_1 = SwapInt32(largeReader.ReadInt32());
                int unusedInt32_2 = SwapInt32(largeReader.ReadInt32());
                int unusedInt32_3 = SwapInt32(largeReader.ReadInt32());
                int unusedInt32_4 = SwapInt32(largeReader.ReadInt32());
                int unusedInt32_5 = SwapInt32(largeReader.ReadInt32());
                // The length is read but not tested. Version and shape type are read only so that
                // a file shorter than 36 bytes throws and fails.
                int fileLength = SwapInt32(largeReader.ReadInt32());
                largeReader.ReadInt32();    // Version
                largeReader.ReadInt32();    // ShapeType

                // Check for shapefile definition
                if (magicNumber.CompareTo(9994) == 0 &&
                        unusedInt32_1 == 0 &&
                        unusedInt32_2 == 0 &&
                        unusedInt32_3 == 0 &&
                        unusedInt32_4 == 0 &&
                        unusedInt32_5 == 0)
                    matches = true;
            }
            catch (Exception)
            {
            }
            finally
            {
                if (largeReader != null) largeReader.Close();
            }

            return (matches);
        }

		/// <summary>
		/// Determines if the specified file is a GeoSuite KOO file.
		/// </summary>
		/// <param name="filename">Name of the file.</param>
		/// <returns></returns>
        private static bool IsGeoSuiteKoo(string filename)
        {
            ReopenIfClosed(filename);
            bool matches = false;
            float version = 1f;

            BinaryReader largeReader = null;

            try
            {
                // With Encoding.Unicode, ReadString reads a 7-bit encoded byte count and then that
                // many UTF-16 bytes. A nonsensical count either throws or produces a header that
                // does not match.
                largeReader = new BinaryReader(fs, System.Text.Encoding.Unicode);

                string header = largeReader.ReadString();
                version = largeReader.ReadSingle();

                // Both the exact header text and a float version of exactly 1 are required.
                if (header.CompareTo("dortavel.geodesy.geosuite.files.coordinates3d") == 0 && version == 1f)
                {
                    matches = true;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (largeReader != null) largeReader.Close();
            }

            return (matches);
        }

        #endregion

        #region Helper functions

        /// <summary>
        /// Opens the shared stream again from the start when an earlier probe has closed it.
        /// </summary>
        private static void ReopenIfClosed(string filename)
        {
            // Requires fs to be non-null. CanRead turns false once the stream is closed, and the
            // new stream starts at position 0.
            if (!fs.CanRead)
                fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        }

        /// <summary>
        /// Gets a line from a file.
        /// </summary>
        /// <param name="sr"></param>
        /// <returns></returns>
        public static string ReadLine(ref StreamReader sr)
        {
            // Collects characters until LF, CR or CRLF, none of which are returned. At end of
            // stream it returns what was collected, "" when nothing, and never null.
            int ch;
            string line = "";

            // At most 1000 characters are read per call, counting dropped spaces. The rest of a
            // longer line comes back from the next call as if it were a new line.
            for (int i = 0; i < 1000; i++)
            {
                if (sr.Peek() < 0)
                {
                    break;
                }

                ch = sr.Read();

                // Line end
                if (ch == 10)
                {
                    return (line);
                }
                // Line end
                else if (ch == 13)
                {
                    // Also consumes the LF of a CRLF pair, so the next call does not return an
                    // empty line.
                    if (sr.Peek() == 10)
                    {
                        ch = sr.Read();
                    }

                    return (line);
                }
                // Replace multiple spaces with one space
                else if (ch == 32)
                {
                    // A space is kept only when the next character is not a space, so "a   b"
                    // becomes "a b" and leading runs shrink to one space; tabs are left alone.
                    if (sr.Peek() != 32)
                    {
                        line += ((char)ch).ToString();
                    }
                }
                // Character
                else
                {
                    line += ((char)ch).ToString();
                }
            }

            return (line);
        }

        /// <summary>
        /// Convert a big endian 32 bit value to a little endian.
        /// </summary>
        /// <param name="intVal"></param>
        /// <returns></returns>
        private static int SwapInt32(int intVal)
        {
            byte[] input = new byte[4];
            byte[] output = new byte[4];

            // BitConverter uses machine byte order, so reversing turns a big-endian field into its
            // value on a little-endian machine. For example, 9994 is stored as 00 00 27 0A, read
            // as 0x0A270000, and becomes 0x0000270A after the swap.
            input = BitConverter.GetBytes(intVal);
            for (int i = 0; i <= 3; i++)
            {
                output[i] = input[3 - i];
            }

            return BitConverter.ToInt32(output, 0);
        }

        /// <summary>
        /// Convert the order of bytes in a byte array
        /// e.g. (for integers) from higher-order to lower-order (little endian)
        /// or otherwise
        /// </summary>
        private static byte[] InvertBytes(byte[] bytes)
        {
            // Returns a new reversed array and leaves the input unchanged; for example {1, 2, 3,
            // 4} becomes {4, 3, 2, 1}, and an empty array gives an empty array.
            byte[] result = new byte[bytes.Length];
            for (int i = 0; i < bytes.Length; i++)
            {
                result[(bytes.Length - i - 1)] = bytes[i];
            }

            return result;
        }

        #endregion
    }
}
