/*
 * Loads measuring-instrument definitions from an instruments.xml file and turns the elements of a
 * requested tag into Instrument objects holding an id, a name and accuracy values. The parsed XML
 * is kept in a static field shared by all calls, so the file is loaded on the first call and
 * reused afterwards. The file is looked up first in the configured instruments directory, then
 * beside the running assembly.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Reflection;
using System.IO;
using dortavel.geodesy.fileeditor;

namespace dortavel.geodesy.geosuite.transformer.ltop {
  /// <summary>
  /// Represents a measuring instrument from the xml document instruments.xml.
  /// </summary>
  class Instrument {
    /// <summary>
    /// Creates an instrument with its accuracy parameters.
    /// </summary>
    internal Instrument(string id, string name, double hz, double v, double a, double b, double c) {
      // Values are stored as given, with no range or null checks.
      Id = id;
      Name = name;
      AccuracyHz = hz;
      AccuracyV = v;
      AccuracyDistA = a;
      AccuracyDistB = b;
      AccuracyDistC = c;
    }

    /// <summary>
    /// Once assigned, this document serves every later call and every requested type, and nothing
    /// reloads it.
    /// </summary>
    static XmlDocument _instrFile;
    /// <summary>
    /// Gets the instruments of tachymeters or levels.
    /// </summary>
    /// <param name="type">Tachymeter or Level.</param>
    internal static Instrument[] GetInstruments(string type) {
      if (_instrFile == null) {
        try {
          string path = dortavel.geodesy.fileeditor.Properties.Settings.Default.DirInstruments.TrimEnd(Path.DirectorySeparatorChar) +
            Path.DirectorySeparatorChar + "instruments.xml";
          // Falls back to the assembly's own folder when the configured directory has no
          // instruments.xml.
          if (!File.Exists(path)) {
            path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location).TrimEnd(Path.DirectorySeparatorChar) +
              Path.DirectorySeparatorChar + "instruments.xml";
          }
          _instrFile = new XmlDocument();
          _instrFile.Load(path);
        }
        catch {
          // Any failure in building the path or loading the file returns null rather than an empty
          // array, so callers must handle null.
          return null;
        }
      }

      List<Instrument> ret = new List<Instrument>();
      try {
        // Matches elements anywhere in the document whose tag equals type exactly.
        foreach (XmlNode node in _instrFile.GetElementsByTagName(type)) {
          // A missing id attribute or name element throws here, and the empty catch below then
          // returns only the instruments collected so far.
          string id = node.Attributes.GetNamedItem("id").InnerText;
          string name = node.SelectSingleNode("descendant::name").InnerText;

          // Absent or unparsable values stay 0, because TryParse writes 0 on failure and parses
          // with the current culture.
          double hz = 0;
          double v = 0;
          double a = 0;
          double b = 0;
          // c is never read from the XML, so AccuracyDistC is always 0 here.
          double c = 0;
          XmlNode specs = node.SelectSingleNode("descendant::specification");
          // Elements without a specification child are skipped and produce no instrument.
          if (specs != null) {
            XmlNode noHz = specs.SelectSingleNode("descendant::hz");
            if (noHz != null) {
              double.TryParse(noHz.InnerText, out hz);
            }
            XmlNode noV = specs.SelectSingleNode("descendant::v");
            if (noV != null) {
              double.TryParse(noV.InnerText, out v);
            }
            XmlNode noA = specs.SelectSingleNode("descendant::d_addConst");
            if (noA != null) {
              double.TryParse(noA.InnerText, out a);
            }
            XmlNode noB = specs.SelectSingleNode("descendant::d_scaleCorr");
            if (noB != null) {
              double.TryParse(noB.InnerText, out b);
            }
            Instrument instr = new Instrument(id, name, hz, v, a, b, c);
            ret.Add(instr);
          }
        }
      }
      catch {

      }

      return ret.ToArray();
    }

    /// <summary>Accuracy in Hz dir.</summary>
    internal double AccuracyHz { get; set; }
    /// <summary>Accuracy V.</summary>
    internal double AccuracyV { get; set; }
    /// <summary>Distance error A.</summary>
    internal double AccuracyDistA { get; set; }
    /// <summary>Distance error B.</summary>
    internal double AccuracyDistB { get; set; }
    /// <summary>Distance error C.</summary>
    internal double AccuracyDistC { get; set; }

    /// <summary>Id of measurement instrument.</summary>
    internal string Id { get; set; }
    /// <summary>Name of measurement instrument.</summary>
    internal string Name { get; set; }

    /// <summary>
    /// Returns the instrument name.
    /// </summary>
    public override string ToString() {
      // String conversions of an instrument yield just its name.
      return Name;
    }

  } //Instrument
}
