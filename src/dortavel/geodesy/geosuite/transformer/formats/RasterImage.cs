/*
 * Reads the georeference of a raster image from a six-line world file, an ECW header or the tags
 * of a GeoTIFF, moves it by the shift a transformer gives for one fix point, and writes it back in
 * the format it was read as. ParseImage fills the shared fields: pixel size, rotation, the
 * upper-left pixel position in _x0/_y0, image size and the GeoTIFF tiepoints. For a world file,
 * the size helpers read width and height from the image header. PostProcess and ProcessOnTheFly
 * first copy these fields from the settings' parsed RasterImage through SetProperties, then pick a
 * fix point, transform it, call TranslateGeoreference and finally WriteFile. WriteFile depends on
 * the offsets, byte order, digit counts and line terminator recorded during a parse, and
 * SetProperties carries them over.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using dortavel.geodesy.geosuite.transformer.formats;
using System.Drawing;

namespace dortavel.geodesy.geosuite.transformer.formats
{
  /// <summary>
  /// Holds one raster's georeference as the six world-file parameters. For world files and ECW,
  /// _x0/_y0 is the centre of the upper-left pixel: ParseEcwFile adds half a cell to the corner it
  /// reads, and GetXUpperLeft takes half a pixel off again.
  /// </summary>
  public class RasterImage : GenericFile
  {
    /// <summary>
    /// Path of the image data. For ECW and GeoTIFF, both this and _worldFile are the input file
    /// itself. For a world file it comes from GetImageFileFromWorld and is null when the extension
    /// is not known.
    /// </summary>
    private string _imageFile;
    private string _worldFile;

    /// <summary>
    /// Pixel counts. Zero means unknown, which makes GetXCenter and GetYCenter return 0 and makes
    /// the post-processing use the upper-left corner as fix point.
    /// </summary>
    private int _width;
    private int _height;
    /// <summary>
    /// Set only by SetImageSize. GetRasterImageObjectFromFile parses an image again when its size
    /// was set this way.
    /// </summary>
    private bool _manualSize;

    /// <summary>
    /// Pixel size and rotation terms. ECW and GeoTIFF Y cell sizes are stored negated, so a
    /// positive cell size in the file gives a negative _ySize.
    /// </summary>
    private double _xSize;
    private double _ySize;
    private double _xRot;
    private double _yRot;

    private double _x0;
    private double _y0;

    /// <summary>
    /// File offset of the first ModelTiepointTag double. It stays 0 when no tiepoint tag with at
    /// least six values was found, and WriteGeotiffFile then refuses to write.
    /// </summary>
    private long _geotiffCoordsOffset;
    private long _geotiffAsciiParamsTagOffset;
    private char[] _geotiffAsciiParamsTag;
    /// <summary>
    /// One entry per tiepoint, six doubles each, in the order raster I, J, K and model X, Y, Z.
    /// TranslateGeoreference moves elements 3 and 4.
    /// </summary>
    private double[][] _geotiffModelTiepointTagCoords;
    /// <summary>
    /// Byte order of the GeoTIFF that was read, so that WriteGeotiffFile writes the tiepoints in
    /// the order the file uses.
    /// </summary>
    private bool _geotiffLittleEndian = true;

    /// <summary>
    /// Digits after the decimal point for world-file output. ParseWorldFile replaces these defaults
    /// with the digit counts of the input lines, so the output keeps the input precision.
    /// </summary>
    private int _decimalPlacesSize = 6;
    private int _decimalPlacesRot = 6;
    private int _decimalPlacesCoord = 3;
    /// <summary>
    /// Replaced by the terminator found on the first line of the input world file, then reused for
    /// every output line.
    /// </summary>
    private string _lineTerminator = "\r\n";


    private object _threadLock = new object();


    /// <summary>
    /// The options array must hold a RasterTransformationSettings at index 1, because PostProcess
    /// and ProcessOnTheFly cast that element without a check.
    /// </summary>
    public RasterImage(string filename, FileFormatInfo format, Object[] formatOptions)
      : base(filename, format, formatOptions)
    {
      _filename = filename;
      _format = format;
      _formatOptions = formatOptions;
    }

    /// <summary>
    /// Returns true once the georeference is read. Any exception becomes a localised message with
    /// {FILE} replaced: FileNotFound and FileLoad exceptions give the access message, all others
    /// the format message. ParseEcwFile and ParseGeotiffFile rethrow their own failures as
    /// FileLoadException, so a damaged ECW or GeoTIFF reports an access error.
    /// </summary>
    public bool ParseImage(out String error)
    {
      try
      {
        // A null name marks a default FileFormatInfo, as GetRasterImageObjectFromFile passes, so
        // the format is detected from the file first.
        if (_format.Name == null)
        {
          FileFormats.DetectFileFormat(_filename, FileProcessor.LangCulture, out _format);
        }

        if (_format.Type == FileFormatType.ImageMetadata)
        {
          // Das WorldFile hat den lesbaren Inhalt.
          _worldFile = _filename;
          // The image is found by swapping the world file's extension. Its size is needed only for
          // the centre, so a missing or unreadable image is ignored below, and width and height
          // then stay 0 or are reset to 0.
          _imageFile = GetImageFileFromWorld(_filename);

          ParseWorldFile();
          try
          {
            ReadImageSize();
          }
          catch (Exception) { }
          error = null;
          return true;
        }

        else
        {
          // A missing file raises FileLoadException and so gets the access message. A format name
          // other than ECW or GEOTIFF gets the format message.
          if (File.Exists(_filename))
          {
            switch (_format.Name)
            {
              case "ECW":
                _imageFile = _filename;
                _worldFile = _filename;
                ParseEcwFile();
                error = null;
                return true;

              case "GEOTIFF":
                _imageFile = _filename;
                _worldFile = _filename;
                ParseGeotiffFile();
                error = null;
                return true;

              default:
                throw new NotSupportedException();
            }
          }
          else
          {
            throw new FileLoadException();
          }
        }
      }
      catch (FileNotFoundException)
      {
        error = FileProcessor.LangResx.GetString("proc_msgFileAccessError", FileProcessor.LangCulture).Replace("{FILE}", _filename);
        return false;
      }
      catch (FileLoadException)
      {
        error = FileProcessor.LangResx.GetString("proc_msgFileAccessError", FileProcessor.LangCulture).Replace("{FILE}", _filename);
        return false;
      }
      catch (NotSupportedException)
      {
        error = FileProcessor.LangResx.GetString("proc_msgFileFormatError", FileProcessor.LangCulture).Replace("{FILE}", _filename);
        return false;
      }
      catch (FormatException)
      {
        error = FileProcessor.LangResx.GetString("proc_msgFileFormatError", FileProcessor.LangCulture).Replace("{FILE}", _filename);
        return false;
      }
      catch (Exception)
      {
        error = FileProcessor.LangResx.GetString("proc_msgFileFormatError", FileProcessor.LangCulture).Replace("{FILE}", _filename);
        return false;
      }
    }


    private void ParseWorldFile()
    {
      // Expects exactly six lines in the order A, D, B, E, C, F: x size, y rotation, x rotation, y
      // size, then x and y of the upper-left pixel. WriteWorldFile writes the same order. A
      // missing file gives FileNotFoundException, and every read or number error becomes
      // FormatException.
      if (File.Exists(_worldFile))
      {
        FileStream fs = null;
        try
        {
          fs = new FileStream(_worldFile, FileMode.Open, FileAccess.Read, FileShare.Read);
        }
        catch (Exception)
        {
          throw new FileNotFoundException();
        }

        Encoding encoder = null;
        try
        {
          encoder = Encoding.ASCII;
        }
        catch (Exception)
        {
          encoder = Encoding.Unicode;
        }
        StreamReader sr = new StreamReader(fs, encoder);

        try
        {
          // Only the first line detects the terminator. The others go through ReadLine, which
          // accepts LF, CR and CR LF alike, so a file with mixed terminators still parses.
          string xSize = ReadLineAndDetectLineTerminator(sr, out _lineTerminator).TrimEnd();
          string yRot = ReadLine(sr).TrimEnd();
          string xRot = ReadLine(sr).TrimEnd();
          string ySize = ReadLine(sr).TrimEnd();
          string x0 = ReadLine(sr).TrimEnd();
          string y0 = ReadLine(sr).TrimEnd();

          // Anything left after the sixth line makes the file invalid, even a second empty line. A
          // single terminator after the last value is consumed by ReadLine and passes.
          if (sr.Peek() > -1)
          {
            sr.Close();
            fs.Close();
            throw new FormatException();
          }

          _xSize = Convert.ToDouble(xSize);
          _yRot = Convert.ToDouble(yRot);
          _xRot = Convert.ToDouble(xRot);
          _ySize = Convert.ToDouble(ySize);
          _x0 = Convert.ToDouble(x0);
          _y0 = Convert.ToDouble(y0);

          // Counts the digits after the decimal point so output can reuse them. For example,
          // "0.500000" has length 8 with the point at index 1, giving 8 - 1 - 1 = 6. A line
          // without a point gives IndexOf -1, so its whole length counts: "25" gives 2.
          _decimalPlacesSize = xSize.Length - xSize.IndexOf(".") - 1;
          _decimalPlacesRot = yRot.Length - yRot.IndexOf(".") - 1;
          _decimalPlacesCoord = x0.Length - x0.IndexOf(".") - 1;

          sr.Close();
          fs.Close();
        }
        catch (Exception)
        {
          // Fehler bei der Erkennung.
          if (fs != null)
            fs.Close();
          throw new FormatException();
        }
      }
      else
      {
        throw new FileNotFoundException();
      }
    }


    /// <summary>
    /// Reads one character at a time up to LF, CR or CR LF and returns the text without the
    /// terminator. At the end of the stream it returns what it has collected, so an empty stream
    /// gives an empty string.
    /// </summary>
    private static string ReadLine(StreamReader sr)
    {
      int b;
      string s = "";
      while (sr.Peek() >= 0)
      {
        b = sr.Read();

        //  10 --> LF (Unix)
        //  13 --> CR (Mac - obsolete)
        //  13 10 --> CR LF (Windows)
        if (b == 10)
        {
          return s;
        }
        else if (b == 13)
        {
          // Peeking first keeps a lone CR from swallowing the first character of the next line.
          if (sr.Peek() == 10)
            b = sr.Read();
          return s;
        }
        else
        {
          s += ((char)b).ToString();
        }
      }
      return s;
    }


    /// <summary>
    /// Works like ReadLine but also reports which terminator ended the line: LF, CR or CR LF. If
    /// the stream ends before any terminator, the reported terminator stays CR LF.
    /// </summary>
    private static string ReadLineAndDetectLineTerminator(StreamReader sr, out string lineTerminator)
    {
      int b;
      string s = "";
      lineTerminator = "\r\n";

      while (sr.Peek() >= 0)
      {
        b = sr.Read();

        //  10 --> LF (Unix)
        //  13 --> CR (Mac - obsolete)
        //  13 10 --> CR LF (Windows)
        if (b == 10)
        {
          lineTerminator = "\n";
          return s;
        }
        else if (b == 13)
        {
          if (sr.Peek() == 10)
          {
            lineTerminator = "\r\n";
            b = sr.Read();
          }
          else
            lineTerminator = "\r";

          return s;
        }
        else
        {
          s += ((char)b).ToString();
        }
      }
      return s;
    }


    /// <summary>
    /// Reads width, height, cell size and origin from an ECW header. Width and height are four-byte
    /// big-endian fields, reversed before BitConverter (which uses machine byte order) so they
    /// convert correctly on a little-endian machine. Every failure inside, including a wrong
    /// verification character, leaves as FileLoadException.
    /// </summary>
    private void ParseEcwFile()
    {
      if (File.Exists(_imageFile))
      {
        FileStream fs = null;
        BinaryReader binRead = null;
        try
        {
          fs = new FileStream(_imageFile, FileMode.Open, FileAccess.Read, FileShare.Read);
          binRead = new BinaryReader(fs);

          // VerificationCode (ASCIIString)             Offset	0	Nbytes	1
          // Dieser String muss für alle ECW-Dateien 'e' und für alle JP2000-Dateien 'j' sein. Der String muss für jeden Client überprüft werden, um sicherzustellen, dass es sich um eine gültige Datei handelt.

          if (binRead.ReadChar().ToString() == "e")
          {
            // Version (UChar)	Offset	1	Nbytes	1
            // Die Versionsnummer sollte '2' sein (für ECW 2.0). In diesem Format sind keine nachträglichen Änderungen zu erwarten, doch erwarten Sie neue ECW-Versionen mit erweiterten Funktionalitäten. Im letztgenannten Fall sollten Clients vor dem Herunterladen der gesamten Datei ein Versionsupgrade verlangen.
            int version = Convert.ToInt32(binRead.ReadByte());

            // ProcessingLevel (UInt32)	Offset	2	Nbytes	4
            // Stufe der auf die Daten angewendeten Verarbeitung. 0 = Unverarbeitet. Sonstige Codes können in Zukunft dazugefügt werden.
            binRead.ReadBytes(4);

            _width = BitConverter.ToInt32(InvertBytes(binRead.ReadBytes(4)), 0);
            _height = BitConverter.ToInt32(InvertBytes(binRead.ReadBytes(4)), 0);

            binRead.ReadBytes(8);

            if (version > 1)
            {
              // LastEditNumber (UInt16)	Nbytes	2
              binRead.ReadBytes(2);

              // Compression (UInt8)	Nbytes 1
              Convert.ToInt32(binRead.ReadByte());

              // CellIncrementX (Double)	Nbytes 8
              // Die horizontalen und vertikalen Dimensionen der einzelnen Eingabepixel für das Kartenprojektionssystem des Datensatzes.
              _xSize = binRead.ReadDouble();
              // Rotation is set to zero because the header holds only cell increments. The Y
              // increment is stored negated, as the GeoTIFF pixel scale is.
              _ySize = -binRead.ReadDouble();
              _xRot = 0;
              _yRot = 0;

              // OriginX (Double)	Nbytes	8
              // Koordinate X der linken oberen Ecke (NW) des Bereichs, der auf Ausgabepixel (0,0) auf Ebene 0 abgebildet wird.
              // OriginY (Double) Nbytes 8
              // Koordinate Y der linken oberen Ecke (NW) des Bereichs, der auf Ausgabepixel (0,0) auf Ebene 0 abgebildet wird.
              _x0 = binRead.ReadDouble() + _xSize / 2;
              // The origin is the outer corner of the first cell. In X, half a cell is added to
              // reach the cell centre: origin 1000 with cell 0.5 gives 1000.25. In Y, half of the
              // negated size is subtracted. WriteEcwFile reverses both steps exactly.
              _y0 = binRead.ReadDouble() - _ySize / 2;

              binRead.ReadChars(16);
              binRead.ReadChars(16);

              binRead.Close(); fs.Close();
              return;
            }
            else
            {
              // Headers of version 1 or lower stop here. Width and height are kept, the
              // georeference fields are left as they were, and ParseImage still reports success.
              binRead.Close(); fs.Close();
            }
          }
          else
          {
            binRead.Close(); fs.Close();
            throw new FormatException();
          }
        }
        catch (Exception)
        {
          // Fehler bei der Erkennung.
          try
          {
            binRead.Close();
            fs.Close();
          }
          catch { }
          // Either reader may still be null or already closed, so closing is wrapped. The original
          // exception is replaced by FileLoadException.
          throw new FileLoadException();
        }
      }
      else
      {
        throw new FileNotFoundException();
      }
    }


    /// <summary>
    /// Reads only the first IFD of a TIFF. Each 12-byte entry holds tag, type, count and a
    /// four-byte value or offset. Every branch of the switch consumes exactly those last four
    /// bytes, so the next entry starts in step. For tag data stored elsewhere, the position is
    /// saved, the data is read at its offset, and the position is restored. Any exception inside,
    /// including the marker and version checks, leaves as FileLoadException.
    /// </summary>
    private void ParseGeotiffFile()
    {
      if (File.Exists(_imageFile))
      {
        FileStream fs = null;
        BinaryReader binRead = null;
        try
        {
          fs = new FileStream(_imageFile, FileMode.Open, FileAccess.Read, FileShare.Read);
          binRead = new BinaryReader(fs);

          // Byte order indication: II (for little-endian), MM (for big-endian)

          string byteOrderString = new string(binRead.ReadChars(2));
          // Both byte-order markers are accepted. For MM, every later multi-byte value is reversed
          // before conversion.
          if (byteOrderString == "II" | byteOrderString == "MM")
          {
            bool littleEndian = (byteOrderString == "II");

            _geotiffLittleEndian = littleEndian;

            // TIFF Version number (fixed): 42

            int version = 0;
            // This variable first holds the IFD offset and is later reused for the data offset of
            // each tag that is read.
            long byteOffsetFirstIFD = 0;
            if (littleEndian)
            {
              version = binRead.ReadUInt16();
              byteOffsetFirstIFD = binRead.ReadUInt32();
            }
            else
            {
              version = BitConverter.ToUInt16(InvertBytes(binRead.ReadBytes(2)), 0);
              byteOffsetFirstIFD = BitConverter.ToUInt32(InvertBytes(binRead.ReadBytes(4)), 0);
            }

            if (version == 42)
            {
              // Offset to first IFD --> Read all IFD's
              binRead.BaseStream.Seek(byteOffsetFirstIFD, SeekOrigin.Begin);

              int nmbrOfTags = 0;
              if (littleEndian)
              {
                nmbrOfTags = binRead.ReadUInt16();
              }
              else
              {
                nmbrOfTags = BitConverter.ToUInt16(InvertBytes(binRead.ReadBytes(2)), 0);
              }

              // Loop through all tags and read those tags that are of interest.
              for (int s = 0; s < nmbrOfTags; s++)
              {
                int tag = 0;
                long count = 0;
                if (littleEndian)
                {
                  tag = binRead.ReadUInt16();
                  // The field type is skipped. Each case reads its value in the layout it expects.
                  binRead.ReadUInt16();
                  count = binRead.ReadUInt32();
                }
                else
                {
                  tag = BitConverter.ToUInt16(InvertBytes(binRead.ReadBytes(2)), 0);
                  BitConverter.ToUInt16(InvertBytes(binRead.ReadBytes(2)), 0);
                  count = BitConverter.ToUInt32(InvertBytes(binRead.ReadBytes(4)), 0);
                }

                switch (tag)
                {
                  // 256 (100.H)	ImageWidth	1	(SHORT or LONG)	Number of columns in the image, i.e., the number of pixels per scanline.
                  // 257 (101.H)	ImageLength	1	(SHORT or LONG)	Number of rows (sometimes described as scanlines) of pixels in the image.

                  case 0x100:
                    if (littleEndian)
                    {
                      // Reads the first two bytes of the value field as a SHORT and skips the
                      // other two. In little-endian files, a SHORT stored in the value field sits
                      // in those first two bytes.
                      _width = BitConverter.ToUInt16(binRead.ReadBytes(2), 0);
                    }
                    else
                    {
                      _width = BitConverter.ToUInt16(InvertBytes(binRead.ReadBytes(2)), 0);
                    }
                    binRead.ReadBytes(2);
                    break;

                  case 0x101:
                    if (littleEndian)
                    {
                      _height = BitConverter.ToUInt16(binRead.ReadBytes(2), 0);
                    }
                    else
                    {
                      _height = BitConverter.ToUInt16(InvertBytes(binRead.ReadBytes(2)), 0);
                    }
                    binRead.ReadBytes(2);
                    break;

                  // 33550 - ModelPixelScaleTag (optional tag) - 0x830E
                  // This double-precision tag specifies the size of raster pixel spacing in the model space units, when the raster space can be embedded in the model space coordinate system without rotation. 
                  // ModelPixelScaleTag = (ScaleX, ScaleY, ScaleZ) 
                  //  where ScaleX and ScaleY give the horizontal and vertical spacing of raster pixels. The ScaleZ is primarily used to map the pixel values of a DEM into the correct Z-scale, and so For most normal 2D images, the ScaleZ should be set to zero.

                  case (0x830E):
                    // The value field gives the offset of the scale doubles. A count other than 3
                    // leaves pixel size and rotation unchanged. ScaleY is stored negated, like the
                    // ECW Y cell size.
                    if (littleEndian)
                    {
                      byteOffsetFirstIFD = BitConverter.ToUInt32(binRead.ReadBytes(4), 0);
                    }
                    else
                    {
                      byteOffsetFirstIFD = BitConverter.ToUInt32(InvertBytes(binRead.ReadBytes(4)), 0);
                    }
                    long position = binRead.BaseStream.Position;
                    binRead.BaseStream.Seek(byteOffsetFirstIFD, SeekOrigin.Begin);
                    if (count == 3)
                    {
                      double[] doubleValues = new double[count];
                      for (int i = 0; i < count; i++)
                      {
                        if (littleEndian)
                        {
                          doubleValues[i] = BitConverter.ToDouble(binRead.ReadBytes(8), 0);
                        }
                        else
                        {
                          doubleValues[i] = BitConverter.ToDouble(InvertBytes(binRead.ReadBytes(8)), 0);
                        }
                      }
                      _xSize = doubleValues[0];
                      _ySize = -doubleValues[1];
                      _xRot = 0;
                      _yRot = 0;
                    }
                    binRead.BaseStream.Seek(position, SeekOrigin.Begin);

                    break;

                  // 33922 - ModelTiepointTag (optional tag) - 0x8482
                  //
                  // pixel(I,J,K) -> location(X,Y,Z)
                  //
                  // Pixel In     -->       Location
                  // ----------------------------------------
                  // I                   * ScaleX    + TiePointX
                  // J                   * ScaleY    + TiePointY
                  // K                   * ScaleZ    + TiePointZ
                  //
                  case (0x8482):
                    if (littleEndian)
                    {
                      byteOffsetFirstIFD = BitConverter.ToUInt32(binRead.ReadBytes(4), 0);
                    }
                    else
                    {
                      byteOffsetFirstIFD = BitConverter.ToUInt32(InvertBytes(binRead.ReadBytes(4)), 0);
                    }
                    position = binRead.BaseStream.Position;
                    binRead.BaseStream.Seek(byteOffsetFirstIFD, SeekOrigin.Begin);
                    // Rejects a tiepoint count that would read past the end of the file, since
                    // each value is an 8-byte double. For example, a 1000-byte file with data at
                    // offset 952 allows at most 48 / 8 = 6 values.
                    if (count > (binRead.BaseStream.Length - byteOffsetFirstIFD) / 8)
                    {
                      throw new FormatException();
                    }
                    // Fewer than six values do not form a tiepoint and are ignored. The offset
                    // recorded here is where WriteGeotiffFile later rewrites the array in place.
                    if (count >= 6)
                    {
                      _geotiffCoordsOffset = byteOffsetFirstIFD;
                      double[] doubleValues = new double[count];
                      for (int i = 0; i < count; i++)
                      {
                        if (littleEndian)
                        {
                          doubleValues[i] = BitConverter.ToDouble(binRead.ReadBytes(8), 0);
                        }
                        else
                        {
                          doubleValues[i] = BitConverter.ToDouble(InvertBytes(binRead.ReadBytes(8)), 0);
                        }
                      }

                      // Values are grouped in sixes. When the count is not a multiple of six, the
                      // trailing values are dropped: a count of 14 gives 2 tiepoints.
                      _geotiffModelTiepointTagCoords = new double[count / 6][];
                      int geotiffTieIndex = 0;
                      for (int i = 0; i + 6 <= count; i += 6)
                      {
                        _geotiffModelTiepointTagCoords[geotiffTieIndex] = new double[6] { doubleValues[i], doubleValues[i + 1], doubleValues[i + 2], doubleValues[i + 3], doubleValues[i + 4], doubleValues[i + 5] };
                        // A tiepoint at raster (0, 0, 0) gives the origin directly; the tiepoints
                        // after it are kept as well.
                        if (doubleValues[i] == 0 & doubleValues[i + 1] == 0 & doubleValues[i + 2] == 0)
                        {
                          _x0 = doubleValues[i + 3];
                          _y0 = doubleValues[i + 4];
                          geotiffTieIndex++;
                        }
                        else
                        {
                          geotiffTieIndex++;
                        }
                      }

                      // With no tiepoint at raster 0,0,0, the origin comes from the first tiepoint
                      // and the pixel size. For example, I 10, J 20, X 5000, Y 8000 with _xSize 2
                      // and _ySize -2 give _x0 = 5000 - 20 = 4980 and _y0 = 8000 + 40 = 8040. This
                      // relies on the pixel scale being read first, which TIFF's ascending tag
                      // order provides. Without a scale, the tiepoint's X and Y are used as they
                      // stand.
                      if (_x0 == 0 & _y0 == 0)
                      {
                        _x0 = doubleValues[3] - doubleValues[0] * _xSize;
                        _y0 = doubleValues[4] - doubleValues[1] * _ySize;
                      }
                    }
                    binRead.BaseStream.Seek(position, SeekOrigin.Begin);

                    break;

                  // 34735 - GeoKeyDirectoryTag (mandatory tag if GeoTIFF image) - 0x87AF
                  // This tag is simply an array of all the key values that will follow; it has the general format:
                  //
                  // GeoKeyDirectoryTag = { KeyDirectoryVersion, KeyRevision, MinorRevision, NumberOfKeys, < KeyEntry >+ }
                  //
                  //    KeyDirectoryVersion - The current software version is "1".
                  //    KeyRevision - The current GeoTIFF key definition.
                  //    MinorRevision - The minor bit of the revision number.
                  //    NumberOfKeys - The number of Keys present in this tag.
                  //
                  //        KeyEntry = {  KeyID, TIFFTagLocation,  Count,  Value_Offset }
                  //
                  //             KeyID - The ID assigned to given key. This tag defines its format and interpretation.
                  //             TIFFTagLocation - Is zero when value is short value that is stored in the "Value_Offset" position, otherwise, this field contains the TIFF Tag number of value array to be found in the file.
                  //             Count - If the TIFFTagLocation is zero, this value is always 1; otherwise, it specifies the number of values associated with this tag.
                  //             Value_Offset - If TIFFTagLocation is 0 (that is DIRECT short value), then this value is the actual SHORT value associated with the key; otherwise, it specifies the offset within the tag array (TIFFTagLocation) in which value is stored.

                  case (0x87AF):
                    if (littleEndian)
                    {
                      byteOffsetFirstIFD = BitConverter.ToUInt32(binRead.ReadBytes(4), 0);
                    }
                    else
                    {
                      byteOffsetFirstIFD = BitConverter.ToUInt32(InvertBytes(binRead.ReadBytes(4)), 0);
                    }
                    position = binRead.BaseStream.Position;
                    binRead.BaseStream.Seek(byteOffsetFirstIFD, SeekOrigin.Begin);

                    // header[3] is the number of keys. Each key entry that follows is four
                    // unsigned shorts.
                    ushort[] header = new ushort[4];
                    if (littleEndian)
                    {
                      for (int i = 0; i < 4; i++)
                      {
                        header[i] = BitConverter.ToUInt16(binRead.ReadBytes(2), 0);
                      }
                    }
                    else
                    {
                      for (int i = 0; i < 4; i++)
                      {
                        header[i] = BitConverter.ToUInt16(InvertBytes(binRead.ReadBytes(2)), 0);
                      }
                    }

                    // The size of an array depends on (NumberOfKeys global in the Geotiff).
                    ushort[][] dir = new ushort[header[3]][];
                    for (int i = 0; i < header[3]; i++)
                    {
                      dir[i] = new ushort[4];
                      if (littleEndian)
                      {
                        for (int j = 0; j < 4; j++)
                        {
                          dir[i][j] = BitConverter.ToUInt16(binRead.ReadBytes(2), 0);
                        }
                      }
                      else
                      {
                        for (int j = 0; j < 4; j++)
                        {
                          dir[i][j] = BitConverter.ToUInt16(InvertBytes(binRead.ReadBytes(2)), 0);
                        }
                      }
                    }
                    binRead.BaseStream.Seek(position, SeekOrigin.Begin);
                    break;

                  // Other tags only need their four-byte value field skipped to stay aligned with
                  // the next entry.
                  default:
                    binRead.ReadBytes(4);
                    break;
                }
              }
              binRead.Close(); fs.Close();
            }
            else
            {
              //  Fixed 42
              binRead.Close(); fs.Close();
              // A version other than 42 is rejected. The catch below still turns this into
              // FileLoadException.
              throw new NotSupportedException();
            }
          }
          else
          {
            binRead.Close(); fs.Close();
            throw new FormatException();
          }
        }
        catch (Exception)
        {
          // Fehler bei der Erkennung.
          try
          {
            binRead.Close();
            fs.Close();
          }
          catch { }
          throw new FileLoadException();
        }
      }
      else
      {
        throw new FileNotFoundException();
      }
    }


    /// <summary>
    /// Maps a world-file extension, ignoring case, to the image extension beside it, joining
    /// directory and name with a backslash. For example, C:\data\map.tfw gives C:\data\map.tif. An
    /// unknown extension, or a path that the Path methods reject, gives null.
    /// </summary>
    private static string GetImageFileFromWorld(string worldFile)
    {
      try
      {
        string imageStub = Path.GetDirectoryName(worldFile) + @"\" + Path.GetFileNameWithoutExtension(worldFile);
        switch (Path.GetExtension(worldFile).ToLower())
        {
          case (".tfw"):
          case (".tifw"):
            return imageStub + ".tif";
          case (".jgw"):
          // A .jpg name maps to itself, so the returned image path equals the given path.
          case (".jpg"):
          case (".jpgw"):
            return imageStub + ".jpg";
          case (".j2w"):
          case (".jp2w"):
            return imageStub + ".jp2";
          case (".j2kw"):
            return imageStub + ".j2k";
          case (".pgw"):
          case (".pngw"):
            return imageStub + ".png";
          case (".bpw"):
          case (".bmw"):
          case (".bmpw"):
            return imageStub + ".bmp";
          case (".gfw"):
          case (".gifw"):
            return imageStub + ".gif";
          case (".eww"):
          case (".ecww"):
            return imageStub + ".ecw";

          default:
            return null;
        }
      }
      catch (Exception)
      {
        return null;
      }
    }


    /// <summary>
    /// Runs only while width or height is still 0, reading the size from the image header chosen by
    /// extension. An extension without a reader, or a header giving a side that is not positive,
    /// ends as FileLoadException. A missing image ends as FileNotFoundException. ParseImage ignores
    /// both.
    /// </summary>
    private void ReadImageSize()
    {
      if (_width == 0 | _height == 0)
      {
        if (File.Exists(_imageFile))
        {
          try
          {
            Size size = new Size(0, 0);
            switch (Path.GetExtension(_imageFile).ToLower())
            {
              case (".bmp"):
                size = GetBitmapSize(_imageFile);
                break;
              case (".ecw"):
                size = GetEcwSize(_imageFile);
                break;
              case (".gif"):
                size = GetGifSize(_imageFile);
                break;
              case (".jpg"):
                size = GetJpegSize(_imageFile);
                break;
              case (".jp2"):
                size = GetJpeg2000Size(_imageFile);
                break;
              case (".png"):
                size = GetPngSize(_imageFile);
                break;
              case (".tif"):
                size = GetTiffSize(_imageFile);
                break;
            }
            // The size is stored even when it is invalid, so a failed read leaves both sides at 0
            // rather than keeping an earlier value.
            _width = size.Width;
            _height = size.Height;

            if (size.Width > 0 && size.Height > 0)
              return;
            else
              throw new FormatException();
          }
          catch (Exception)
          {
            throw new FileLoadException();
          }
        }
        else
        {
          throw new FileNotFoundException();
        }
      }
    }

    /// <summary>
    /// For use when the image header cannot supply a size. The flag makes
    /// GetRasterImageObjectFromFile parse the file again rather than rely on this object.
    /// </summary>
    public void SetImageSize(int width, int height)
    {
      _width = width;
      _height = height;
      _manualSize = true;
    }

    public bool SizeDefinedManually()
    {
      return _manualSize;
    }


    /// <summary>
    /// Copies the georeference of another instance. Each tiepoint is copied, so TranslateGeoreference
    /// leaves the source object's values as they were read.
    /// </summary>
    private void SetProperties(RasterImage image)
    {
      // Format and filename are not copied, so WriteFile and the image-copy step still act on this
      // instance's own format and input name.
      _imageFile = image._imageFile;
      _worldFile = image._worldFile;

      _width = image._width;
      _height = image._height;
      _manualSize = image._manualSize;

      _xSize = image._xSize;
      _ySize = image._ySize;
      _xRot = image._xRot;
      _yRot = image._yRot;

      _x0 = image._x0;
      _y0 = image._y0;

      _geotiffModelTiepointTagCoords = image._geotiffModelTiepointTagCoords == null ? null : Array.ConvertAll(image._geotiffModelTiepointTagCoords, t => (double[])t.Clone());

      _geotiffLittleEndian = image._geotiffLittleEndian;
      _geotiffCoordsOffset = image._geotiffCoordsOffset;
      // The ASCII parameter array is shared by reference, unlike the tiepoints.
      _geotiffAsciiParamsTag = image._geotiffAsciiParamsTag;
      _geotiffAsciiParamsTagOffset = image._geotiffAsciiParamsTagOffset;
      _decimalPlacesSize = image._decimalPlacesSize;
      _decimalPlacesRot = image._decimalPlacesRot;
      _decimalPlacesCoord = image._decimalPlacesCoord;
      _lineTerminator = image._lineTerminator;
    }


    /// <summary>
    /// Returns a new array in reverse order, leaving the input as it is: {1, 2, 3, 4} gives {4, 3,
    /// 2, 1}. BitConverter uses machine order and BinaryReader/BinaryWriter always use
    /// little-endian order, so reversing converts big-endian file fields on a little-endian
    /// machine.
    /// </summary>
    private static byte[] InvertBytes(byte[] bytes)
    {
      byte[] invertBytes = new byte[bytes.Length];
      for (int i = 0; i < bytes.Length; i++)
      {
        invertBytes[bytes.Length - i - 1] = bytes[i];
      }
      return invertBytes;
    }


    /// <summary>
    /// Each size reader returns 0 by 0 when the signature does not match or any read fails, and
    /// swallows the exception. ReadImageSize treats that result as an unreadable size.
    /// </summary>
    private static Size GetBitmapSize(string filename)
    {
      FileStream fs = null;
      BinaryReader binRead = null;
      Size size = new Size(0, 0);

      try
      {
        fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
        binRead = new BinaryReader(fs);

        // After the two-byte signature, 16 bytes are skipped to reach width and height, read
        // little-endian as signed Int32.
        if (binRead.ReadInt16() == 19778)
        {
          binRead.ReadBytes(16);
          int width = binRead.ReadInt32();
          int height = binRead.ReadInt32();
          size = new Size(width, height);
        }

        binRead.Close();
        fs.Close();
      }
      catch (Exception)
      {
        try
        {
          binRead.Close();
          fs.Close();
        }
        catch { }
      }

      return size;
    }


    /// <summary>
    /// Uses the same header layout as ParseEcwFile but keeps only the big-endian width and height,
    /// whatever the version byte says.
    /// </summary>
    private static Size GetEcwSize(string filename)
    {
      FileStream fs = null;
      BinaryReader binRead = null;
      Size size = new Size(0, 0);

      try
      {
        fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
        binRead = new BinaryReader(fs);

        if (binRead.ReadChar().ToString() == "e")
        {
          binRead.ReadByte();
          binRead.ReadBytes(4);
          int width = BitConverter.ToInt32(InvertBytes(binRead.ReadBytes(4)), 0);
          int height = BitConverter.ToInt32(InvertBytes(binRead.ReadBytes(4)), 0);
          size = new Size(width, height);
        }

        binRead.Close();
        fs.Close();
      }
      catch (Exception)
      {
        try
        {
          binRead.Close();
          fs.Close();
        }
        catch { }
      }

      return size;
    }


    /// <summary>
    /// After the three-character signature and three version characters, width and height follow as
    /// little-endian 16-bit values. BinaryReader.ReadInt16 always reads little-endian.
    /// </summary>
    private static Size GetGifSize(string filename)
    {
      FileStream fs = null;
      BinaryReader binRead = null;
      Size size = new Size(0, 0);

      try
      {
        fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
        binRead = new BinaryReader(fs);

        if (new string(binRead.ReadChars(3)) == "GIF")
        {
          binRead.ReadBytes(3);
          int width = binRead.ReadInt16();
          int height = binRead.ReadInt16();
          size = new Size(width, height);
        }

        binRead.Close();
        fs.Close();
      }
      catch (Exception)
      {
        try
        {
          binRead.Close();
          fs.Close();
        }
        catch { }
      }

      return size;
    }


    /// <summary>
    /// Checks the eight-byte signature, skips the first chunk's length and requires that chunk to
    /// be IHDR. IHDR data starts with big-endian width, then height.
    /// </summary>
    private static Size GetPngSize(string filename)
    {
      FileStream fs = null;
      BinaryReader binRead = null;
      Size size = new Size(0, 0);

      try
      {
        fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
        binRead = new BinaryReader(fs);

        byte[] pngSig = binRead.ReadBytes(8);
        if (pngSig[0] == 137 && pngSig[1] == 80 && pngSig[2] == 78 && pngSig[3] == 71 && pngSig[4] == 13 && pngSig[5] == 10 && pngSig[6] == 26 && pngSig[7] == 10)
        {
          binRead.ReadInt32();

          if (new string(binRead.ReadChars(4)) == "IHDR")
          {
            int width = BitConverter.ToInt32(InvertBytes(binRead.ReadBytes(4)), 0);
            int height = BitConverter.ToInt32(InvertBytes(binRead.ReadBytes(4)), 0);
            size = new Size(width, height);
          }
        }

        binRead.Close();
        fs.Close();
      }
      catch (Exception)
      {
        try
        {
          binRead.Close();
          fs.Close();
        }
        catch { }
      }

      return size;
    }


    /// <summary>
    /// Requires the file to start with the marker pair checked below, with the JFIF segment next.
    /// Segments are then skipped by their big-endian length, which counts its own two bytes, until
    /// a start-of-frame marker of either listed kind. In that frame, height comes before width. If
    /// the file ends before such a marker, the two-byte read returns an empty array, and the index
    /// error ends in the 0 by 0 result.
    /// </summary>
    private static Size GetJpegSize(string filename)
    {
      FileStream fs = null;
      BinaryReader binRead = null;
      Size size = new Size(0, 0);

      try
      {
        fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
        binRead = new BinaryReader(fs);

        byte[] soi = binRead.ReadBytes(2);
        if (soi[0] == 0xFF && soi[1] == 0xD8)
        {
          byte[] blockId = binRead.ReadBytes(2);
          if (blockId[0] == 0xFF && blockId[1] == 0xE0) // JFIF
          {
            while (!(blockId[0] == 0xFF && (blockId[1] == 0xC0 || blockId[1] == 0xC2))) // start of frame
            {
              int length = BitConverter.ToInt16(InvertBytes(binRead.ReadBytes(2)), 0);
              binRead.ReadBytes(length - 2);
              blockId = binRead.ReadBytes(2);
            }
            // Skips the frame's two-byte length and one further byte to reach the height.
            binRead.ReadBytes(3);
            int height = BitConverter.ToInt16(InvertBytes(binRead.ReadBytes(2)), 0);
            int width = BitConverter.ToInt16(InvertBytes(binRead.ReadBytes(2)), 0);
            size = new Size(width, height);
          }
        }

        binRead.Close();
        fs.Close();
      }
      catch (Exception)
      {
        try
        {
          binRead.Close();
          fs.Close();
        }
        catch { }
      }

      return size;
    }

    /// <summary>
    /// Requires a first box of length 12 whose type and first content bytes match the signature. It
    /// then skips the next box and further bytes up to an ihdr box, whose data gives height before
    /// width, both big-endian Int32.
    /// </summary>
    private static Size GetJpeg2000Size(string filename)
    {
      FileStream fs = null;
      BinaryReader binRead = null;
      Size size = new Size(0, 0);

      try
      {
        fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
        binRead = new BinaryReader(fs);

        int length = BitConverter.ToInt32(InvertBytes(binRead.ReadBytes(4)), 0);
        if (length == 12 && (new string(binRead.ReadChars(8)).Substring(0, 6) == "jP  \r\n"))
        {
          length = BitConverter.ToInt32(InvertBytes(binRead.ReadBytes(4)), 0);

          binRead.ReadChars(4);
          binRead.ReadBytes(length - 4);

          binRead.ReadChars(4);

          binRead.ReadBytes(4);

          if (new string(binRead.ReadChars(4)) == "ihdr")
          {
            int height = BitConverter.ToInt32(InvertBytes(binRead.ReadBytes(4)), 0);
            int width = BitConverter.ToInt32(InvertBytes(binRead.ReadBytes(4)), 0);
            size = new Size(width, height);
          }
        }

        binRead.Close();
        fs.Close();
      }
      catch (Exception)
      {
        try
        {
          binRead.Close();
          fs.Close();
        }
        catch { }
      }

      return size;
    }


    /// <summary>
    /// Reads the first IFD like ParseGeotiffFile, but takes the whole four-byte value field for
    /// ImageWidth and ImageLength and stops scanning once both are positive. A wrong byte-order
    /// marker or version leaves 0 by 0.
    /// </summary>
    private static Size GetTiffSize(string filename)
    {
      FileStream fs = null;
      BinaryReader binRead = null;
      Size size = new Size(0, 0);

      try
      {
        fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
        binRead = new BinaryReader(fs);

        // Byte order indication: II (for little-endian), MM (for big-endian)

        string byteOrderString = new string(binRead.ReadChars(2));
        if (byteOrderString == "II" | byteOrderString == "MM")
        {
          bool littleEndian = (byteOrderString == "II");

          // TIFF Version number (fixed): 42
          int version = 0;
          long byteOffsetFirstIFD = 0;
          if (littleEndian)
          {
            version = binRead.ReadUInt16();
            byteOffsetFirstIFD = binRead.ReadUInt32();
          }
          else
          {
            version = BitConverter.ToUInt16(InvertBytes(binRead.ReadBytes(2)), 0);
            byteOffsetFirstIFD = BitConverter.ToUInt32(InvertBytes(binRead.ReadBytes(4)), 0);
          }

          if (version == 42)
          {
            // Offset to first IFD --> Read all IFD's
            binRead.BaseStream.Seek(byteOffsetFirstIFD, SeekOrigin.Begin);

            int nmbrOfTags = 0;
            if (littleEndian)
            {
              nmbrOfTags = binRead.ReadUInt16();
            }
            else
            {
              nmbrOfTags = BitConverter.ToUInt16(InvertBytes(binRead.ReadBytes(2)), 0);
            }
            // Loop through all tags and read those tags that are of interest.
            int width = 0;
            int height = 0;
            for (int s = 0; s < nmbrOfTags; s++)
            {
              int tag = 0;
              long valueOrOffset = 0;

              if (littleEndian)
              {
                tag = binRead.ReadUInt16();
                binRead.ReadUInt16();
                binRead.ReadUInt32();
                valueOrOffset = binRead.ReadUInt32();
              }
              else
              {
                tag = BitConverter.ToUInt16(InvertBytes(binRead.ReadBytes(2)), 0);
                BitConverter.ToUInt16(InvertBytes(binRead.ReadBytes(2)), 0);
                BitConverter.ToUInt32(InvertBytes(binRead.ReadBytes(4)), 0);
                valueOrOffset = BitConverter.ToUInt32(InvertBytes(binRead.ReadBytes(4)), 0);
              }
              // Convert.ToInt32 throws for values above Int32.MaxValue, which also ends in the 0
              // by 0 result.
              switch (tag)
              {
                // 256 (100.H)	ImageWidth	1	(SHORT or LONG)	Number of columns in the image, i.e., the number of pixels per scanline.
                // 257 (101.H)	ImageLength	1	(SHORT or LONG)	Number of rows (sometimes described as scanlines) of pixels in the image.

                case 0x100:
                  width = Convert.ToInt32(valueOrOffset);
                  break;
                case 0x101:
                  height = Convert.ToInt32(valueOrOffset);
                  break;
              }

              if (width > 0 && height > 0)
                break;
            }

            size = new Size(width, height);
          }
        }

        binRead.Close();
        fs.Close();
      }
      catch (Exception)
      {
        try
        {
          binRead.Close();
          fs.Close();
        }
        catch { }
      }

      return size;
    }


    /// <summary>
    /// Returns the X of the middle of the pixel grid: half of (width - 1) pixel steps plus half of
    /// (height - 1) rotation steps from _x0. For example, _xSize 2, width 101, _xRot 0 and _x0 1000
    /// give 1000 + 2 * 100 / 2 = 1100. Only width is checked; with width 0 the result is 0.
    /// </summary>
    public double GetXCenter()
    {
      if (_width > 0)
      {
        return ((_xSize * (_width - 1)) / 2) + ((_xRot * (_height - 1)) / 2) + _x0;
      }
      else
      {
        return 0;
      }
    }
    /// <summary>
    /// Mirrors GetXCenter with the Y terms, and checks only the height.
    /// </summary>
    public double GetYCenter()
    {
      if (_height > 0)
      {
        return ((_yRot * (_width - 1)) / 2) + ((_ySize * (_height - 1)) / 2) + _y0;
      }
      else
      {
        return 0;
      }
    }

    /// <summary>
    /// Steps back half a pixel in both directions from _x0 to reach the outer corner. For example,
    /// _x0 1000.25 with _xSize 0.5 and no rotation gives 1000.0.
    /// </summary>
    public double GetXUpperLeft()
    {
      return _xSize * -0.5 + _xRot * -0.5 + _x0;
    }

    /// <summary>
    /// Same half-pixel step for Y. With a negative _ySize, this moves towards larger Y.
    /// </summary>
    public double GetYUpperLeft()
    {
      return _yRot * -0.5 + _ySize * -0.5 + _y0;
    }

    public double GetXSize()
    {
      return _xSize;
    }
    public double GetYSize()
    {
      return _ySize;
    }

    public Size GetSize()
    {
      return new Size(_width, _height);
    }
    public int GetWidth()
    {
      return _width;
    }
    public int GetHeight()
    {
      return _height;
    }

    public string GetFormatName()
    {
      return _format.Name;
    }

    internal string GetWorldFilename()
    {
      return _worldFile;
    }

    internal string GetImageFilename()
    {
      return _imageFile;
    }



    /// <summary>
    /// Builds a fresh instance with a default format so that ParseImage detects the format itself.
    /// Parsing is skipped only when the definition already holds an object with a size that is
    /// non-zero and not set manually. Parse errors and exceptions are swallowed, so the caller may
    /// get an object with zero size or georeference, or null if construction throws.
    /// </summary>
    private static RasterImage GetRasterImageObjectFromFile(RasterImageDefinition imageDef)
    {
      RasterImage object2return = null;
      try
      {
        object2return = new RasterImage(imageDef.Filename, default(FileFormatInfo), null);
        if (imageDef.RasterImageObject == null || imageDef.RasterImageObject.SizeDefinedManually() || imageDef.RasterImageObject.GetWidth() == 0 || imageDef.RasterImageObject.GetHeight() == 0)
        {
          String errorMessage;
          object2return.ParseImage(out errorMessage);
        }
      }
      catch (Exception) { }
      return object2return;
    }


    /// <summary>
    /// Shifts the whole raster by one vector: a fix point is transformed and its displacement is
    /// added to the georeference, so pixel size and rotation stay as they were. Runs only when
    /// CompatibilityWithRasterTransformation is above -1; otherwise an error warning with
    /// maxObjectsProcessed is raised. Unlike ProcessOnTheFly, the shift comes from the file-level
    /// Execute call with input and output names, and is applied only if that call returns exactly
    /// one point.
    /// </summary>
    internal override void PostProcess(ref Transformer transformer, string outputfile, string reportfile, string differencesfile, string drawingfile, double progressPercentFactor, int maxObjectsProcessed)
    {
      base.PostProcess(ref transformer, outputfile, reportfile, differencesfile, drawingfile, progressPercentFactor, maxObjectsProcessed);

      if (transformer.TransformerSettings.CompatibilityWithRasterTransformation > -1)
      {
        Point fixPoint = null;
        Point transPoint = null;

        _currentObjectId = 0;

        RasterTransformationSettings rasterTransformationSettings = (RasterTransformationSettings)_formatOptions[1];

        // The settings' raster definition is parsed on first need and stored on the definition,
        // then copied into this object, so later calls reuse that parse.
        if (rasterTransformationSettings.RasterImage.RasterImageObject == null)
        {
          RasterImage rImage = GetRasterImageObjectFromFile(rasterTransformationSettings.RasterImage);
          rasterTransformationSettings.RasterImage.SetRasterImageObject(ref rImage);
        }
        SetProperties(rasterTransformationSettings.RasterImage.RasterImageObject);

        // Point-Object generieren.
        if (rasterTransformationSettings.TransformationMode == RasterTransformationSettings.RasterTransformationMode.LocalMosaic && rasterTransformationSettings.MosaicCenter != null)
        {
          // In LocalMosaic mode every image uses the given mosaic centre as fix point, so all of
          // them get the same shift.
          fixPoint = new Point(rasterTransformationSettings.MosaicCenter[0], rasterTransformationSettings.MosaicCenter[1]);
        }
        else
        {
          // Without a known size the centre cannot be computed, so the upper-left corner serves as
          // fix point and a warning is raised.
          if (GetWidth() == 0 || GetHeight() == 0)
          {
            fixPoint = new Point(GetXUpperLeft(), GetYUpperLeft());
            OnWarning(new WarningMessage(MessageType.ValueMissing, FileProcessor.LangResx.GetString("proc_msgImageSizeUnknown", FileProcessor.LangCulture), null, MessageSource.Processing, null, MessageImportance.Warning, -1));
          }
          else
          {
            fixPoint = new Point(GetXCenter(), GetYCenter());
          }
        }
        // Transforms the fix point on its own and counts it as one processed point before the
        // file-level call.
        transformer.Execute(fixPoint, 0, false, out transPoint);
        _procPoints++;
        OnProgressing(50, -1);


        Point[] transformedPoints = null;
        // The transformer is held in _currentTransformer only for the duration of the file-level
        // Execute call.
        _currentTransformer = transformer;
        if (rasterTransformationSettings.TransformationMode != RasterTransformationSettings.RasterTransformationMode.GlobalMosaic)
        {
          transformer.Execute(null, null, new string[] { _filename, outputfile }, false, out transformedPoints);
        }
        else
        {
          // GlobalMosaic skips the transformer and applies the constant shift from the settings.
          // For example, fix point E 2600000 with shift 100 gives E 2600100, so dx is 100.
          transformedPoints = new Point[1];
          transformedPoints[0] = new Point(fixPoint.E + rasterTransformationSettings.ConstantShift[0], fixPoint.N + rasterTransformationSettings.ConstantShift[1]);
        }
        _currentTransformer = null;
        _currentObjectId = 0;


        if (transformedPoints != null && transformedPoints.Length == 1)
        {
          // dx and dy are the displacement of the fix point, and the same shift is applied to the
          // whole georeference.
          TranslateGeoreference(transformedPoints[0].E - fixPoint.E, transformedPoints[0].N - fixPoint.N, rasterTransformationSettings.RoundToPixelSize);
          _currentObjectId++;

          // An unsupported format or a failed write ends processing with IOException.
          if (!WriteFile(outputfile))
          {
            throw new IOException();
          }

          // For a world file, the image can be copied next to the output under the output's name
          // with the image's extension. For example, output D:\out\new.tfw and image map.tif give
          // D:\out\new.tif. An existing target is overwritten, and copy errors are ignored.
          if (rasterTransformationSettings.CopyImageToOutput & _format.Name == "WORLDFILE")
          {
            try
            {
              if (_imageFile == null) _imageFile = GetImageFileFromWorld(_filename);
              if (_imageFile != null && File.Exists(_imageFile))
              {
                string targetImageFile = Path.GetDirectoryName(outputfile) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(outputfile) + Path.GetExtension(_imageFile);
                File.Copy(_imageFile, targetImageFile, true);
              }
            }
            catch (Exception) { }
          }
        }
        OnProgressing(100, 0);
      }
      else
      {
        OnWarning(new WarningMessage(MessageType.CalculationProblem, FileProcessor.LangResx.GetString("proc_msgRasterTransformerError", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsProcessed.ToString()), null, MessageSource.Processing, null, MessageImportance.Error, -1));
        return;
      }
    }


    /// <summary>
    /// Returns the four outer corners in the order upper-left, upper-right, lower-left,
    /// lower-right, each half a pixel beyond the corner pixel's centre. For example, _xSize 1,
    /// width 10, _x0 0.5 and no rotation give X 0 on the left and 10 on the right.
    /// </summary>
    public Point[] GetExtents()
    {
      double x1 = _xSize * -0.5 + _xRot * -0.5 + _x0;          // UpperLeft
      double x2 = _xSize * ((double)_width - .5) + _xRot * -0.5 + _x0;   // UpperRight
      double x3 = _xSize * -0.5 + _xRot * ((double)_height - .5) + _x0;  // LowerLeft
      double x4 = _xSize * ((double)_width - .5) + _xRot * ((double)_height - .5) + _x0;   // LowerRight

      double y1 = _yRot * -0.5 + _ySize * -0.5 + _y0;          // UpperLeft
      double y2 = _yRot * ((double)_width - .5) + _ySize * -0.5 + _y0;   // UpperRight
      double y3 = _yRot * -0.5 + _ySize * ((double)_height - .5) + _y0;  // LowerLeft
      double y4 = _yRot * ((double)_width - .5) + _ySize * ((double)_height - .5) + _y0;   // LowerRight

      return new Point[4] { new Point(x1, y1), new Point(x2, y2), new Point(x3, y3), new Point(x4, y4) };
    }


    /// <summary>
    /// Works like PostProcess, but only with exactly one transformer. The shift comes from
    /// transforming the fix point alone, or from the constant shift in GlobalMosaic mode. After
    /// writing, the transformer is asked for report and drawing output when either file is given.
    /// </summary>
    internal override void ProcessOnTheFly(ref List<Transformer> transformers, string outputfile, string reportfile, string differencesfile, string drawingfile, double progressPercentFactor, int maxObjectsProcessed)
    {
      base.ProcessOnTheFly(ref transformers, outputfile, reportfile, differencesfile, drawingfile, progressPercentFactor, maxObjectsProcessed);
      if (transformers.Count == 1 && transformers[0].TransformerSettings.CompatibilityWithRasterTransformation > -1)
      {
        _currentObjectId = 0;

        RasterTransformationSettings rasterTransformationSettings = (RasterTransformationSettings)_formatOptions[1];

        if (rasterTransformationSettings.RasterImage.RasterImageObject == null)
        {
          RasterImage rImage = GetRasterImageObjectFromFile(rasterTransformationSettings.RasterImage);
          rasterTransformationSettings.RasterImage.SetRasterImageObject(ref rImage);
        }
        SetProperties(rasterTransformationSettings.RasterImage.RasterImageObject);

        // Point-Object generieren.
        Point fixPoint = null;
        Point transPoint = null;
        if (rasterTransformationSettings.TransformationMode == RasterTransformationSettings.RasterTransformationMode.LocalMosaic && rasterTransformationSettings.MosaicCenter != null)
        {
          fixPoint = new Point(rasterTransformationSettings.MosaicCenter[0], rasterTransformationSettings.MosaicCenter[1]);
        }
        else
        {
          if (GetWidth() == 0 || GetHeight() == 0)
          {
            fixPoint = new Point(GetXUpperLeft(), GetYUpperLeft());
            OnWarning(new WarningMessage(MessageType.ValueMissing, FileProcessor.LangResx.GetString("proc_msgImageSizeUnknown", FileProcessor.LangCulture), null, MessageSource.Processing, null, MessageImportance.Warning, -1));
          }
          else
          {
            fixPoint = new Point(GetXCenter(), GetYCenter());
          }
        }
        if (rasterTransformationSettings.TransformationMode != RasterTransformationSettings.RasterTransformationMode.GlobalMosaic)
        {
          transformers[0].Execute(fixPoint, 0, false, out transPoint);
        }
        else
        {
          transPoint = new Point(fixPoint.E + rasterTransformationSettings.ConstantShift[0], fixPoint.N + rasterTransformationSettings.ConstantShift[1]);
        }
        // The shift is applied even in LocalMosaic mode with a mosaic centre, where the fix point
        // need not lie on this image.
        TranslateGeoreference(transPoint.E - fixPoint.E, transPoint.N - fixPoint.N, rasterTransformationSettings.RoundToPixelSize);
        _procPoints++;
        OnProgressing(50, -1);

        if (!WriteFile(outputfile))
        {
          throw new IOException();
        }

        if (rasterTransformationSettings.CopyImageToOutput & _format.Name == "WORLDFILE")
        {
          try
          {
            if (_imageFile == null) _imageFile = GetImageFileFromWorld(_filename);
            if (_imageFile != null && File.Exists(_imageFile))
            {
              string targetImageFile = Path.GetDirectoryName(outputfile) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(outputfile) + Path.GetExtension(_imageFile);
              File.Copy(_imageFile, targetImageFile, true);
            }
          }
          catch (Exception) { }
        }

        if (drawingfile != null || reportfile != null)
        {
          Point[] unusedPoints = null;

          for (int i = 0; i < transformers.Count; i++)
          {
            // Each call receives the input name, the output name and the processed point count.
            transformers[i].Execute(reportfile, drawingfile, new Object[] { _filename, outputfile, _procPoints }, false, out unusedPoints);
          }
        }
        OnProgressing(100, 0);
      }
      else
      {
        OnWarning(new WarningMessage(MessageType.CalculationProblem, FileProcessor.LangResx.GetString("proc_msgRasterTransformerError", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsProcessed.ToString()), null, MessageSource.Processing, null, MessageImportance.Error, -1));
        return;
      }
      OnProgressing(100, 0);
    }


    /// <summary>
    /// Adds the shift to _x0/_y0 and to the model X and Y of every tiepoint. Rounding is applied
    /// only when the remainder of _x0 by _xSize, or of _y0 by _ySize, is above zero; C# % keeps the
    /// dividend's sign, so a negative coordinate gives no positive remainder. Each value is then
    /// moved half a pixel back, rounded to a whole number of pixels and moved forward again. For
    /// example, _x0 1000.3 with _xSize 0.5: 1000.05 / 0.5 = 2000.1, rounded to 2000, gives 1000,
    /// plus 0.25 gives 1000.25.
    /// </summary>
    private void TranslateGeoreference(double dx, double dy, bool roundToPixSize)
    {
      _x0 = _x0 + dx;
      _y0 = _y0 + dy;
      if (_geotiffModelTiepointTagCoords != null)
      {
        for (int i = 0; i < _geotiffModelTiepointTagCoords.Length; i++)
        {
          _geotiffModelTiepointTagCoords[i][3] = _geotiffModelTiepointTagCoords[i][3] + dx;
          _geotiffModelTiepointTagCoords[i][4] = _geotiffModelTiepointTagCoords[i][4] + dy;
        }
      }

      if (roundToPixSize)
      {
        if (_x0 % _xSize > 0 || _y0 % _ySize > 0)
        {
          _x0 = _x0 - (_xSize / 2);
          _y0 = _y0 - (_ySize / 2);

          // Convert.ToInt32 rounds halves to the even number and throws OverflowException when the
          // quotient is outside the Int32 range.
          _x0 = Convert.ToInt32(_x0 / _xSize) * _xSize;
          _y0 = Convert.ToInt32(_y0 / _ySize) * _ySize;


          _x0 = _x0 + (_xSize / 2);
          _y0 = _y0 + (_ySize / 2);

          // Tiepoints are snapped by the same steps whatever their own remainders are.
          if (_geotiffModelTiepointTagCoords != null)
          {
            for (int i = 0; i < _geotiffModelTiepointTagCoords.Length; i++)
            {
              _geotiffModelTiepointTagCoords[i][3] = _geotiffModelTiepointTagCoords[i][3] - _xSize / 2;
              _geotiffModelTiepointTagCoords[i][4] = _geotiffModelTiepointTagCoords[i][4] - _ySize / 2;

              _geotiffModelTiepointTagCoords[i][3] = Convert.ToInt32(_geotiffModelTiepointTagCoords[i][3] / _xSize) * _xSize;
              _geotiffModelTiepointTagCoords[i][4] = Convert.ToInt32(_geotiffModelTiepointTagCoords[i][4] / _ySize) * _ySize;

              _geotiffModelTiepointTagCoords[i][3] = _geotiffModelTiepointTagCoords[i][3] + (_xSize / 2);
              _geotiffModelTiepointTagCoords[i][4] = _geotiffModelTiepointTagCoords[i][4] + (_ySize / 2);
            }
          }
        }
      }
    }


    /// <summary>
    /// Writes in the format the input was read as. Any other format name returns false, which the
    /// callers turn into IOException.
    /// </summary>
    private bool WriteFile(string filename)
    {
      if (_format.Name == "WORLDFILE")
      {
        return WriteWorldFile(filename);
      }
      else if (_format.Name == "ECW")
      {
        return WriteEcwFile(filename);
      }
      else if (_format.Name == "GEOTIFF")
      {
        return WriteGeotiffFile(filename);
      }
      else
      {
        return false;
      }
    }


    /// <summary>
    /// Creates or truncates the target and writes the six values in the order they were read, using
    /// the digit counts and line terminator taken from the input. Returns false if the file cannot
    /// be created or a value cannot be formatted.
    /// </summary>
    private bool WriteWorldFile(string filename)
    {
      FileStream fs = null;
      try
      {
        fs = new FileStream(filename, FileMode.Create);
      }
      catch (Exception)
      {
        return false;
      }
      Encoding encoder = null;
      try
      {
        encoder = Encoding.ASCII;
      }
      catch (Exception)
      {
        encoder = Encoding.Unicode;
      }
      StreamWriter sr = new StreamWriter(fs, encoder);

      try
      {
        // Builds format strings such as "0.000000" for six places, so 0.5 is written as 0.500000.
        string sizeFormat = "0." + new string('0', _decimalPlacesSize);
        string rotFormat = "0." + new string('0', _decimalPlacesRot);
        string coordFormat = "0." + new string('0', _decimalPlacesCoord);

        int coordDigits = _decimalPlacesCoord;
        // Math.Round accepts at most 15 fractional digits and throws above that, so the rounding
        // is capped while the format string still uses the full count.
        if (coordDigits > 15) coordDigits = 15;

        sr.Write(_xSize.ToString(sizeFormat) + _lineTerminator);        // A: X-component of pixel width (x-scale)
        sr.Write(_yRot.ToString(rotFormat) + _lineTerminator);        // D: Y-component of rotation (y-skew)
        sr.Write(_xRot.ToString(rotFormat) + _lineTerminator);        // B: X-component of rotation (x-skew)
        sr.Write(_ySize.ToString(sizeFormat) + _lineTerminator);        // E: Y-component of pixel height (y-scale)
        sr.Write(Math.Round(_x0, coordDigits).ToString(coordFormat) + _lineTerminator);   // C: X-coord of pixel's upper-left reference point
        sr.Write(Math.Round(_y0, coordDigits).ToString(coordFormat) + _lineTerminator);   // F: Y-coord of pixel's upper-left reference point
      }
      catch (Exception)
      {
        return false;
      }
      sr.Close();
      fs.Close();
      return true;
    }


    private bool WriteGeotiffFile(string filename)
    {
      // Without tiepoints read from the input there is no place to write them, and offset 0 is the
      // TIFF header.
      if (_geotiffCoordsOffset == 0)
        return false;
      // The input image is copied to the output path first, and the copy is patched in place. When
      // both paths are equal, the input itself is modified.
      if (_imageFile != filename)
      {
        try
        {
          File.Copy(_imageFile, filename, true);
        }
        catch (Exception)
        {
          return false;
        }
      }

      FileStream fs = null;
      BinaryWriter binWriter = null;
      try
      {
        fs = new FileStream(filename, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
        binWriter = new BinaryWriter(fs);

        binWriter.BaseStream.Seek(_geotiffCoordsOffset, SeekOrigin.Begin);
        // With no tiepoint or only one, a single tiepoint is written that ties raster 0,0,0 to the
        // shifted _x0/_y0 with Z 0. Otherwise every tiepoint is written with its shifted X and Y,
        // in the same count as read, so the array keeps its size at the recorded offset.
        if (_geotiffModelTiepointTagCoords == null || _geotiffModelTiepointTagCoords.Length == 1)
        {
          // BinaryWriter writes doubles little-endian, so for big-endian files each value's bytes
          // are reversed first.
          if (_geotiffLittleEndian)
          {
            for (int i = 0; i < 3; i++)
              binWriter.Write(0.0);
            binWriter.Write(_x0);
            binWriter.Write(_y0);
            binWriter.Write(0.0);
          }
          else
          {
            for (int i = 0; i < 3; i++)
              binWriter.Write(InvertBytes(BitConverter.GetBytes(0.0)));

            binWriter.Write(InvertBytes(BitConverter.GetBytes(_x0)));
            binWriter.Write(InvertBytes(BitConverter.GetBytes(_y0)));
            binWriter.Write(InvertBytes(BitConverter.GetBytes(0.0)));
          }
        }
        else
        {
          if (_geotiffLittleEndian)
          {
            for (int i = 0; i < _geotiffModelTiepointTagCoords.Length; i++)
            {
              for (int j = 0; j < 3; j++)
              {
                binWriter.Write(_geotiffModelTiepointTagCoords[i][j]);
              }
              binWriter.Write(_geotiffModelTiepointTagCoords[i][3]);
              binWriter.Write(_geotiffModelTiepointTagCoords[i][4]);
              binWriter.Write(_geotiffModelTiepointTagCoords[i][5]);
            }
          }
          else
          {
            for (int i = 0; i < _geotiffModelTiepointTagCoords.Length; i++)
            {
              for (int j = 0; j < 3; j++)
              {
                binWriter.Write(InvertBytes(BitConverter.GetBytes(_geotiffModelTiepointTagCoords[i][j])));
              }
              binWriter.Write(InvertBytes(BitConverter.GetBytes(_geotiffModelTiepointTagCoords[i][3])));
              binWriter.Write(InvertBytes(BitConverter.GetBytes(_geotiffModelTiepointTagCoords[i][4])));
              binWriter.Write(InvertBytes(BitConverter.GetBytes(_geotiffModelTiepointTagCoords[i][5])));
            }
          }

        }

        binWriter.Close();
        fs.Close();

        return true;
      }
      catch (Exception e)
      {
        System.Console.WriteLine(e.Message.ToString());
        try
        {
          binWriter.Close();
          fs.Close();
        }
        catch { }
        return false;
      }
    }


    /// <summary>
    /// Copies the ECW to the output path, then overwrites two little-endian doubles at a fixed
    /// header offset with the origin. This undoes the half-cell offsets that ParseEcwFile applied:
    /// _x0 1000.25 with _xSize 0.5 writes 1000. The file is opened with FileShare.None during the
    /// patch.
    /// </summary>
    private bool WriteEcwFile(string filename)
    {
      if (_imageFile != filename)
      {
        try
        {
          File.Copy(_imageFile, filename, true);
        }
        catch (Exception)
        {
          return false;
        }
      }

      FileStream fs = null;
      BinaryWriter binWriter = null;
      try
      {
        fs = new FileStream(filename, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
        binWriter = new BinaryWriter(fs);

        binWriter.BaseStream.Seek(41, SeekOrigin.Begin);
        binWriter.Write(_x0 - (_xSize / 2));
        binWriter.Write(_y0 + (_ySize / 2));

        binWriter.Close();
        fs.Close();

        return true;
      }
      catch (Exception e)
      {
        System.Console.WriteLine(e.Message.ToString());
        try
        {
          binWriter.Close();
          fs.Close();
        }
        catch { }
        return false;
      }
    }
  }
}
