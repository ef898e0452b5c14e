/*
 * Converts the geometries of a GeoPackage file with coordinate transformers, or feeds its points
 * to data extractors. PostProcess copies the source to the output path and reads every geometry
 * column of the copy. It then hands all points to one transformer in a first pass, takes the
 * transformed points from that transformer's report call, and writes them back in a second pass
 * using a running offset. The transformer variant of ProcessOnTheFly instead pushes each point
 * through the whole chain at once and writes each table back as soon as it is read, then requests
 * reports. The extractor variant only reads the source file. All three share the object and point
 * counters, the object limit and the suspend and abort flags, and they report read and write
 * failures as warnings rather than throwing.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;

namespace dortavel.geodesy.geosuite.transformer.formats
{
  /// <summary>
  /// GeoPackage File representation.
  /// </summary>
  public class GeoPackageFile : GenericFile
  {
    #region Fields
    /// <summary>
    /// Held around the work on one geometry in every processing loop; the suspend wait and the
    /// abort check run outside it.
    /// </summary>
    private object _threadLock = new object();
    /// <summary>
    /// Default line ending; the static helpers below report a detected ending through their own out
    /// parameter and never change this field.
    /// </summary>
    protected string lineTerminator = "\r\n";
    #endregion

    #region Constructor
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="filename">File path and name</param>
    /// <param name="format">File format</param>
    /// <param name="formatOptions">File format options</param>
    public GeoPackageFile(string filename, FileFormatInfo format, object[] formatOptions)
      : base(filename, format, formatOptions)
    {
      // Stores path, format and options in the inherited fields that the processing methods read,
      // _filename being the source that is copied or read.
      _filename = filename;
      _format = format;
      _formatOptions = formatOptions;
    }
    #endregion

    #region Methods
    /// <summary>
    /// Postprocesses the file with the specified transformer.
    /// </summary>
    /// <param name="transformer">Transformer to use</param>
    /// <param name="outputfile">File to write the result to</param>
    /// <param name="reportfile">File to write the report to, if required (file path/name, or null)</param>
    /// <param name="differencesfile">File to write the differences to, if required (file path/name, or null)</param>
    /// <param name="drawingfile">File to write the drawing to, if required (file path/name, or null)</param>
    /// <param name="progressPercentFactor">Processing progress in percent</param>
    /// <param name="maxObjectsProcessed">Maximum number of objects that should be processed</param>
    internal override void PostProcess(ref Transformer transformer, string outputfile, string reportfile, string differencesfile, string drawingfile, 
      double progressPercentFactor, int maxObjectsProcessed)
    { 
      base.PostProcess(ref transformer, outputfile, reportfile, differencesfile, drawingfile, progressPercentFactor, maxObjectsProcessed);
      string unit = "";
      int outputSrsId = transformer.GetOutputReferenceSystemId(out unit);
      // An id of -1 stops before the copy, so no output file is created; for id 4258 a unit other
      // than "°" only raises a warning and the conversion goes on.
      if (outputSrsId == -1)
      {
        OnWarning(new WarningMessage(MessageType.FileAccessError, 
          FileProcessor.LangResx.GetString("proc_msgOutputRefSysError", FileProcessor.LangCulture),
          null, MessageSource.Processing, null, MessageImportance.Information, -1));
        return;
      }
      else if (outputSrsId == 4258 && unit != "°")
        OnWarning(new WarningMessage(MessageType.FileAccessError, 
          FileProcessor.LangResx.GetString("proc_msgOutputRefSysWarningDegrees", FileProcessor.LangCulture), 
          null, MessageSource.Processing, null, MessageImportance.Warning, -1));
      try
      {
        // File.Copy without overwrite throws when the output already exists, which lands in the
        // catch below and ends the method with a warning; the copy is the file edited in place
        // later.
        File.Copy(_filename, outputfile);
      }
      catch (Exception)
      {
        OnWarning(new WarningMessage(MessageType.FileAccessError, 
          FileProcessor.LangResx.GetString("proc_msgFileWritingError", FileProcessor.LangCulture).Replace("{FILE}", Path.GetFileName(outputfile)), 
          _filename, MessageSource.Processing, null, MessageImportance.Information, -1));
        return;
      }
      FileStream fsd = null;
      StreamWriter swd = null;
      if (differencesfile != null)
      {
        try
        {
          // FileMode.Create truncates an existing differences file, and FileShare.Read lets others
          // read it while it is being written.
          fsd = new FileStream(differencesfile, FileMode.Create, FileAccess.Write, FileShare.Read);
          swd = new StreamWriter(fsd, Encoding.Unicode);
        }
        catch (Exception)
        {
          // A differences file that cannot be opened is dropped without a message by nulling the
          // path, which every later write checks instead of the writer.
          differencesfile = null;
        }
      }
      int numFeature = 0;
      // Keyed by a new {table, column} array per geometry column; both passes enumerate this
      // dictionary, and because it is not changed between them they see tables and geometries in
      // the same order, which the offset into the transformed array relies on.
      Dictionary<string[], dortavel.geodesy.parsers.geopackage.Geometry.Geometry[]> geometries = new Dictionary<string[], dortavel.geodesy.parsers.geopackage.Geometry.Geometry[]>();
      dortavel.geodesy.parsers.geopackage.GpkgGeometryColumn[] geometryColumns = null;
      Point res = null;
      // Object and point counters run across all tables, so the object limit applies to the file
      // as a whole, not per table.
      _currentObjectId = 0;
      _procPoints = 0;
      int prevProgressInPercent = 0;
      dortavel.geodesy.parsers.geopackage.GeoPackage geoPackage = null;
      try
      {
        // Read from copied file
        geoPackage = new dortavel.geodesy.parsers.geopackage.GeoPackage(outputfile, null);
        // Primary key per table, used when reading geometries and later to name the key column for
        // SetGeometries; a table listed with two geometry columns makes Add throw, which ends
        // processing through the outer catch.
        Dictionary<string, dortavel.geodesy.parsers.geopackage.GpkgPrimaryKey> tableColumns =
          new Dictionary<string, dortavel.geodesy.parsers.geopackage.GpkgPrimaryKey>();
        List<string> addedTables = new List<string>();
        geometryColumns = geoPackage.GetGeometryColumns();
        for (int i = 0; i < geometryColumns.Length; i++)
        {
          dortavel.geodesy.parsers.geopackage.GpkgPrimaryKey pk = geoPackage.GetPrimaryKeyColumn(geometryColumns[i].TableName);
          tableColumns.Add(geometryColumns[i].TableName, pk);
          addedTables.Add(geometryColumns[i].TableName);
          geometries.Add(new string[] { geometryColumns[i].TableName, geometryColumns[i].ColumnName }, geoPackage.GetGeometries(geometryColumns[i].TableName, geometryColumns[i].ColumnName, pk));
          // Writes one console line per geometry column read.
          Console.WriteLine("READ: " + i + ": " + geometryColumns[i].TableName + " / " + geometryColumns[i].ColumnName);
        }
        // Transform
        foreach (KeyValuePair<string[], dortavel.geodesy.parsers.geopackage.Geometry.Geometry[]> o in geometries)
        {
          dortavel.geodesy.parsers.geopackage.Geometry.Geometry[] geometryValues = o.Value;
          if (geometryValues != null)
            for (int i = 0; i < geometryValues.Length; i++)
            {
              // Objects below the limit are processed, the object at exactly the limit raises one
              // SoftwareLimitation warning, and later ones are only counted; with a limit of 2,
              // objects 0 and 1 are transformed, object 2 warns and the rest are skipped.
              if (_currentObjectId < maxObjectsProcessed)
              {
                lock (_threadLock)
                {
                  dortavel.geodesy.parsers.geopackage.Geometry.Coordinate[] coordinates = geometryValues[i].GetCoordinates();
                  // A geometry without coordinates contributes no points and raises a format
                  // warning, but it still counts as an object.
                  if (coordinates != null)
                  {
                    for (int j = 0;  j < coordinates.Length; j++)
                    {
                      Point p =  null;
                      // A NaN Z marks a 2D coordinate, so a 2D point is built; otherwise the
                      // height is kept.
                      if (double.IsNaN(coordinates[j].Z))
                        p = new Point(coordinates[j].X, coordinates[j].Y);
                      else
                        p = new Point(coordinates[j].X, coordinates[j].Y, coordinates[j].Z);
                      // The per-point result res is not used; the transformed coordinates are
                      // taken later from the array the report call returns, indexed in the order
                      // the points are submitted here.
                      transformer.Execute(p, _procPoints,  false, out res);
                      _procPoints++;
                    }
                  }
                  else
                    OnWarning(new WarningMessage(MessageType.FileFormatError, null, null, MessageSource.Processing,
                          null, MessageImportance.Warning, numFeature - 1));
                  _currentObjectId++;
                }
              }
              else if (_currentObjectId == maxObjectsProcessed)
              {
                OnWarning(new WarningMessage(MessageType.SoftwareLimitation,
                  FileProcessor.LangResx.GetString("proc_msgEvaluation", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsProcessed.ToString()),
                  null, MessageSource.Processing, null, MessageImportance.Warning, _currentObjectId));
                _currentObjectId++;
              }
              else
                _currentObjectId++;
              // First-pass progress is scaled by progressPercentFactor / 2 so it stays in the
              // lower half of the range; only increases are reported.
              int progressInPercent = Convert.ToInt32(Convert.ToInt32(Math.Floor(100.0 * ((double)i / (double)geometryValues.Length)) *
                Math.Floor((numFeature + 1.0) / geometries.Count)) * progressPercentFactor / 2.0);
              if (progressInPercent > prevProgressInPercent)
              {
                OnProgressing(progressInPercent, -1);
                prevProgressInPercent = progressInPercent;
              }
              // While suspended, the thread polls every two seconds until resumed or aborted;
              // abort leaves only this table's loop, so the outer loop moves on to the next table.
              if (_doSuspend)
                while (_doSuspend && !_doAbort)
                  System.Threading.Thread.Sleep(2000);
              if (_doAbort)
                break;
            }
          numFeature++;
        }
        Point[] dummy = null;
        // _currentTransformer is set only while the report call runs.
        _currentTransformer = transformer;
        // Receives the report and drawing paths together with the source and output paths; its out
        // array supplies the transformed points used below, one entry per point submitted in the
        // first pass.
        transformer.Execute(reportfile, drawingfile, new string[] { _filename, outputfile }, false, out dummy);
        _currentTransformer = null;
        // Reset so that the second pass applies the object limit to the same objects as the first.
        _currentObjectId = 0;
        // Write new geometries
        try
        {
          // Running offset into dummy for the current geometry's first point, advanced by
          // NumPoints per processed geometry; geometries of 3 and 5 points read dummy[0..2] and
          // dummy[3..7], so alignment holds only while NumPoints equals the count submitted in the
          // first pass.
          int prevRes = 0;
          foreach (KeyValuePair<string[], dortavel.geodesy.parsers.geopackage.Geometry.Geometry[]> o in geometries)
          {
            dortavel.geodesy.parsers.geopackage.Geometry.Geometry[] geometryValues = o.Value;
            if (geometryValues != null)
            {
              for (int i = 0; i < geometryValues.Length; i++)
              {
                if (_currentObjectId < maxObjectsProcessed)
                {
                  lock (_threadLock)
                  {
                    dortavel.geodesy.parsers.geopackage.Geometry.Coordinate[] coordinatesOld = null;
                    // The original coordinates are needed only to compute differences.
                    if (differencesfile != null)
                      coordinatesOld = geometryValues[i].GetCoordinates();
                    int numPoints = geometryValues[i].NumPoints;
                    List<dortavel.geodesy.parsers.geopackage.Geometry.Coordinate> coordinatesNew = new List<dortavel.geodesy.parsers.geopackage.Geometry.Coordinate>();
                    for (int j = 0; j < numPoints; j++)
                    {
                      dortavel.geodesy.parsers.geopackage.Geometry.Coordinate c = null;
                      // A 3D result keeps its height; otherwise a 2D coordinate is written,
                      // whatever the input had.
                      if (dummy[prevRes + j].GetDimension() == Dimension.PositionAndHeight_3D)
                      {
                        c = new dortavel.geodesy.parsers.geopackage.Geometry.Coordinate(dummy[prevRes + j].E, dummy[prevRes + j].N, dummy[prevRes + j].H);
                      }
                      else
                        c = new dortavel.geodesy.parsers.geopackage.Geometry.Coordinate(dummy[prevRes + j].E, dummy[prevRes + j].N);
                      coordinatesNew.Add(c);
                      // Each line is the 1-based point number, then old X, old Y, old Z, dE, dN
                      // and dH, with "0.0" for Z and dH when the source had no height; X 10, Y 20
                      // moved to E 12, N 17 gives "1;10;20;0.0;2;-3".
                      if (differencesfile != null)
                        swd.WriteLine((prevRes + j + 1) + ";" + coordinatesOld[j].X + ";" + coordinatesOld[j].Y + ";" +
                          (double.IsNaN(coordinatesOld[j].Z) ? "0.0" : coordinatesOld[j].Z.ToString()) + ";" + (dummy[prevRes + j].E - coordinatesOld[j].X) + ";" +
                          (dummy[prevRes + j].N - coordinatesOld[j].Y) + ";" + (double.IsNaN(coordinatesOld[j].Z) ? "0.0" : (dummy[prevRes + j].H - coordinatesOld[j].Z).ToString()));
                    }
                    prevRes = prevRes + numPoints;
                    // A geometry that yields no coordinates keeps its original values.
                    if (coordinatesNew.Count > 0)
                      geometryValues[i].SetCoordinates(coordinatesNew.ToArray());
                    _currentObjectId++;
                  }
                }
                else if (_currentObjectId == maxObjectsProcessed)
                {
                  OnWarning(new WarningMessage(MessageType.SoftwareLimitation,
                    FileProcessor.LangResx.GetString("proc_msgEvaluation", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsProcessed.ToString()),
                    null, MessageSource.Processing, null, MessageImportance.Warning, _currentObjectId));
                  _currentObjectId++;
                }
                else
                  _currentObjectId++;
                // Second-pass progress starts at 50 and rises with the share of dummy consumed;
                // 300 of 600 points at factor 1 gives 50 + 25 = 75.
                int progressInPercent = Convert.ToInt32(Math.Floor(100.0 * prevRes / dummy.Length));
                int progressInPercentOffset = 50 + Convert.ToInt32(progressInPercent * progressPercentFactor / 2.0);
                if (progressInPercentOffset > prevProgressInPercent)
                {
                  OnProgressing(progressInPercentOffset, -1);
                  prevProgressInPercent = progressInPercentOffset;
                }
                if (_doSuspend)
                  while (_doSuspend && !_doAbort)
                    System.Threading.Thread.Sleep(2000);
                if (_doAbort)
                  break;
              }
              // Each table is written back once after its loop, even after an abort, with the
              // geometries changed so far; the key column name comes from the primary key found
              // while reading.
              geoPackage.SetGeometries(o.Key[0], o.Key[1], tableColumns[o.Key[0]].ColumnName, geometryValues, true);
            }
            numFeature++;
          }
        }
        catch (Exception)
        {
          // Any write failure is rethrown as an IOException whose message is the output path, and
          // the outer catch turns it into a writing-error warning.
          throw new IOException(outputfile);
        }
        // The final full progress value is reported only when all tables were written without
        // error.
        OnProgressing(Convert.ToInt32(100.0 * progressPercentFactor), -1);
      }
      catch (Exception e)
      {
        // Errors end the processing and are reported as a warning. The output file may then be
        // left only partly converted.
        Console.WriteLine(e.Message);
        OnWarning(new WarningMessage(MessageType.FileAccessError, 
          FileProcessor.LangResx.GetString("proc_msgFileWritingError", FileProcessor.LangCulture).Replace("{FILE}", Path.GetFileName(outputfile)), 
          _filename, MessageSource.Processing, null, MessageImportance.Error, -1));
      }
      finally
      {
        geoPackage = null;
      }
      try
      {
        // The differences writer is closed before its stream, and errors while closing are
        // ignored.
        if (swd != null)
          swd.Close();
        if (fsd != null)
          fsd.Close();
      }
      catch { }
      swd = null;
      fsd = null; 
      // The geometry arrays are released whether or not processing succeeded.
      geometries.Clear();
      geometries = null;
    }

    /// <summary>
    /// Processes the file on-the-fly with the specified transformers.
    /// </summary>
    /// <param name="transformers">Transformer(s) to use</param>
    /// <param name="outputfile">File to write the result to</param>
    /// <param name="reportfile">File to write the report to, if required (file path/name, or null)</param>
    /// <param name="differencesfile">File to write the differences to, if required (file path/name, or null)</param>
    /// <param name="drawingfile">File to write the drawing to, if required (file path/name, or null)</param>
    /// <param name="progressPercentFactor">Processing progress in percent</param>
    /// <param name="maxObjectsProcessed">Maximum number of objects that should be processed</param>
    internal override void ProcessOnTheFly(ref List<Transformer> transformers, string outputfile, string reportfile, string differencesfile, string drawingfile, 
      double progressPercentFactor, int maxObjectsProcessed)
    {
      base.ProcessOnTheFly(ref transformers, outputfile, reportfile, differencesfile, drawingfile, progressPercentFactor, maxObjectsProcessed);
      bool hasMessageDegrees = false;
      // Every transformer in the chain must report an output reference system; the first one
      // returning -1 ends the method before any copy, and the degrees warning is raised at most
      // once.
      foreach (Transformer transformer in transformers)
      {
        string unit = "";
        int outputSrsId = transformer.GetOutputReferenceSystemId(out unit);
        if (outputSrsId == -1)
        {
          OnWarning(new WarningMessage(MessageType.FileAccessError, FileProcessor.LangResx.GetString("proc_msgOutputRefSysError", 
            FileProcessor.LangCulture), null, MessageSource.Processing, null, MessageImportance.Information, -1));
          return;
        }
        else if (outputSrsId == 4258 && unit != "°" && !hasMessageDegrees)
        {
          OnWarning(new WarningMessage(MessageType.FileAccessError, FileProcessor.LangResx.GetString("proc_msgOutputRefSysWarningDegrees", 
            FileProcessor.LangCulture), null, MessageSource.Processing, null, MessageImportance.Warning, -1));
          hasMessageDegrees = true;
        }
      }
      try
      {
        // Unlike PostProcess, this copy overwrites an existing output file.
        File.Copy(_filename, outputfile, true);
      }
      catch (Exception)
      {
        OnWarning(new WarningMessage(MessageType.FileAccessError, FileProcessor.LangResx.GetString("proc_msgFileWritingError", FileProcessor.LangCulture).Replace("{FILE}", Path.GetFileName(outputfile)), _filename, MessageSource.Processing, null, MessageImportance.Information, -1));
        return;
      }
      FileStream diff = null;
      StreamWriter sw = null;
      if (differencesfile != null)
      {
        try
        {                  
          diff = new FileStream(differencesfile, FileMode.Create, FileAccess.Write, FileShare.Read);
          sw = new StreamWriter(diff, Encoding.Unicode);
        }
        catch (Exception) 
        { 
          differencesfile = null; 
        }
      }
      int numFeature = 0;
      _currentObjectId = 0;
      _procPoints = 0;
      int prevProgressInPercent = 0;
      dortavel.geodesy.parsers.geopackage.GeoPackage geoPackage = null;
      try
      {
        // The copy is opened and changed table by table, so a later failure leaves earlier tables
        // already converted.
        geoPackage = new dortavel.geodesy.parsers.geopackage.GeoPackage(outputfile, null);
        Dictionary<string, dortavel.geodesy.parsers.geopackage.GpkgPrimaryKey> tableColumns = new Dictionary<string, dortavel.geodesy.parsers.geopackage.GpkgPrimaryKey>();
        List<string> addedTables = new List<string>();
        dortavel.geodesy.parsers.geopackage.GpkgGeometryColumn[] geometryColumns = geoPackage.GetGeometryColumns();
        // Each geometry column is read, transformed and written back before the next one is read,
        // so only one table's geometries are held at a time.
        for (int i = 0; i < geometryColumns.Length; i++)
        {                  
          dortavel.geodesy.parsers.geopackage.GpkgPrimaryKey pk = geoPackage.GetPrimaryKeyColumn(geometryColumns[i].TableName);
          tableColumns.Add(geometryColumns[i].TableName, pk);
          addedTables.Add(geometryColumns[i].TableName);
          dortavel.geodesy.parsers.geopackage.Geometry.Geometry[] geometryValues = geoPackage.GetGeometries(geometryColumns[i].TableName, geometryColumns[i].ColumnName, pk);
          Console.WriteLine("READ: " + i + ": " + geometryColumns[i].TableName + " / " + geometryColumns[i].ColumnName);

          if (geometryValues != null)
          {
            for (int j = 0; j < geometryValues.Length; j++)
            {
              if (_currentObjectId < maxObjectsProcessed)
              {
                lock (_threadLock)
                {
                  dortavel.geodesy.parsers.geopackage.Geometry.Coordinate[] coordinates = geometryValues[j].GetCoordinates();
                  if (coordinates != null)
                  {
                    int numPoints = geometryValues[j].NumPoints;
                    List<dortavel.geodesy.parsers.geopackage.Geometry.Coordinate> coordinatesNew = new List<dortavel.geodesy.parsers.geopackage.Geometry.Coordinate>();
                    for (int k = 0; k < coordinates.Length; k++)
                    {
                      Point p = null;
                      if (double.IsNaN(coordinates[k].Z))
                        p = new Point(coordinates[k].X, coordinates[k].Y);
                      else
                        p = new Point(coordinates[k].X, coordinates[k].Y, coordinates[k].Z);
                      // The chain runs in list order, each transformer receiving the previous
                      // one's output point as its input.
                      for (int l = 0; l < transformers.Count; l++)
                        transformers[l].Execute(p, _procPoints, false, out p);
                      dortavel.geodesy.parsers.geopackage.Geometry.Coordinate c = null;
                      // Counted before the differences line is written, so that line carries the
                      // 1-based point number.
                      _procPoints++;
                      if (p.GetDimension() == Dimension.PositionAndHeight_3D)
                      {
                        c = new dortavel.geodesy.parsers.geopackage.Geometry.Coordinate(p.E, p.N, p.H);
                      }
                      else
                        c = new dortavel.geodesy.parsers.geopackage.Geometry.Coordinate(p.E, p.N);
                      coordinatesNew.Add(c);
                      // Same line layout as in PostProcess: number, old X, old Y, old Z, dE, dN
                      // and dH, with "0.0" where the source had no height.
                      if (differencesfile != null)
                        sw.WriteLine(_procPoints + ";" + coordinates[k].X + ";" + coordinates[k].Y + ";" +
                          (double.IsNaN(coordinates[k].Z) ? "0.0" : coordinates[k].Z.ToString()) + ";" + (p.E - coordinates[k].X) + ";" +
                          (p.N - coordinates[k].Y) + ";" + (double.IsNaN(coordinates[k].Z) ? "0.0" : (p.H - coordinates[k].Z).ToString()));
                    }
                    if (coordinatesNew.Count > 0)
                      geometryValues[j].SetCoordinates(coordinatesNew.ToArray());
                  }
                  else
                    OnWarning(new WarningMessage(MessageType.FileFormatError, null, null, MessageSource.Processing,
                          null, MessageImportance.Warning, numFeature - 1));
                  _currentObjectId++;
                }
              }
              else if (_currentObjectId == maxObjectsProcessed)
              {
                OnWarning(new WarningMessage(MessageType.SoftwareLimitation,
                  FileProcessor.LangResx.GetString("proc_msgEvaluation", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsProcessed.ToString()),
                  null, MessageSource.Processing, null, MessageImportance.Warning, _currentObjectId));
                _currentObjectId++;
              }
              else
                _currentObjectId++;
              // There is only one pass here, so progress uses the full factor rather than half.
              int progressInPercent = Convert.ToInt32(Convert.ToInt32(Math.Floor(100.0 * ((double)j / (double)geometryValues.Length)) *
                Math.Floor((numFeature + 1.0) / geometryColumns.Length)) * progressPercentFactor);
              if (progressInPercent > prevProgressInPercent)
              {
                OnProgressing(progressInPercent, -1);
                prevProgressInPercent = progressInPercent;
              }
              if (_doSuspend)
                while (_doSuspend && !_doAbort)
                  System.Threading.Thread.Sleep(2000);
              if (_doAbort)
                break;
            }
            // Written back even after an abort, with the geometries transformed so far.
            geoPackage.SetGeometries(geometryColumns[i].TableName, geometryColumns[i].ColumnName, 
              tableColumns[geometryColumns[i].TableName].ColumnName, geometryValues, true);
          }
          numFeature++;
        }
      }
      catch (Exception e)
      {
        Console.WriteLine(e.Message);
        OnWarning(new WarningMessage(MessageType.FileAccessError, FileProcessor.LangResx.GetString("proc_msgFileWritingError", FileProcessor.LangCulture).Replace("{FILE}", Path.GetFileName(outputfile)), _filename, MessageSource.Processing, null, MessageImportance.Error, -1));
      }
      finally
      {
        geoPackage = null;
      }
      // Reports and drawings are requested only when a path is given, with one call per
      // transformer passing the source path, output path and processed point count; this also runs
      // after a read or write failure.
      if (drawingfile != null || reportfile != null)
      {
        Point[] dummy = null;
        for (int i = 0; i < transformers.Count; i++)
          transformers[i].Execute(reportfile, drawingfile, new object[] { _filename, outputfile, _procPoints }, false, out dummy);
      }
      try
      {
        if (sw != null)
          sw.Close();
        if (diff != null)
          diff.Close();
      }
      catch { }
      sw = null;
      diff = null;
    }

    /// <summary>
    /// Reads all data from a file.
    /// </summary>
    /// <param name="extractors">Data extractors</param>
    /// <param name="maxObjectsProcessed">Maximum number of objects that should be processed</param>
    internal override void ProcessOnTheFly(ref List<DataExtractor> extractors, int maxObjectsProcessed)
    {
      base.ProcessOnTheFly(ref extractors, maxObjectsProcessed);
      int numFeature = 0;
      Dictionary<string, dortavel.geodesy.parsers.geopackage.Geometry.Geometry[]> geometries = new Dictionary<string, dortavel.geodesy.parsers.geopackage.Geometry.Geometry[]>();
      dortavel.geodesy.parsers.geopackage.GpkgGeometryColumn[] geometryColumns = null;
      _currentObjectId = 0;
      _procPoints = 0;
      dortavel.geodesy.parsers.geopackage.GeoPackage geoPackage = null;
      try
      {
        // Reads the source file directly, since nothing is written back.
        geoPackage = new dortavel.geodesy.parsers.geopackage.GeoPackage(_filename, null);
        Dictionary<string, dortavel.geodesy.parsers.geopackage.GpkgPrimaryKey> tableColumns = 
          new Dictionary<string, dortavel.geodesy.parsers.geopackage.GpkgPrimaryKey>();
        List<string> addedTables = new List<string>();
        geometryColumns = geoPackage.GetGeometryColumns();
        for (int i = 0; i < geometryColumns.Length; i++)
        {                  
          dortavel.geodesy.parsers.geopackage.GpkgPrimaryKey pk = geoPackage.GetPrimaryKeyColumn(geometryColumns[i].TableName);
          tableColumns.Add(geometryColumns[i].TableName, pk);
          addedTables.Add(geometryColumns[i].TableName);
          // Keyed by table name, so a table listed twice makes Add throw and ends reading through
          // the catch.
          geometries.Add(geometryColumns[i].TableName, geoPackage.GetGeometries(geometryColumns[i].TableName, geometryColumns[i].ColumnName, pk));
          Console.WriteLine("READ: " + i + ": " + geometryColumns[i].TableName + " / " + geometryColumns[i].ColumnName);
        }
        foreach (KeyValuePair<string, dortavel.geodesy.parsers.geopackage.Geometry.Geometry[]> o in geometries)
        {
          dortavel.geodesy.parsers.geopackage.Geometry.Geometry[] geometryValues = o.Value;
          if (geometryValues != null)
            for (int i = 0; i < geometryValues.Length; i++)
            {
              if (_currentObjectId < maxObjectsProcessed)
              {
                lock (_threadLock)
                {
                  dortavel.geodesy.parsers.geopackage.Geometry.Coordinate[] coordinates = geometryValues[i].GetCoordinates();
                  if (coordinates != null)
                  {
                    int numPoints = geometryValues[i].NumPoints;
                    List<dortavel.geodesy.parsers.geopackage.Geometry.Coordinate> coordinatesNew = new List<dortavel.geodesy.parsers.geopackage.Geometry.Coordinate>();
                    for (int j = 0;  j < coordinates.Length; j++)
                    {
                      Point p =  null;
                      if (double.IsNaN(coordinates[j].Z))
                        p = new Point(coordinates[j].X, coordinates[j].Y);
                      else
                        p = new Point(coordinates[j].X, coordinates[j].Y, coordinates[j].Z);
                      // p is passed by ref, so each extractor sees any point the previous one put
                      // in its place; the object index and 1-based point number go along with this
                      // file.
                      foreach (DataExtractor de in extractors)
                        de.Execute(ref p, _currentObjectId, (_procPoints + 1).ToString(), this);
                      _procPoints++;
                    }
                  }
                  else
                    OnWarning(new WarningMessage(MessageType.FileFormatError, null, null, MessageSource.Processing,
                          null, MessageImportance.Warning, numFeature - 1));
                  _currentObjectId++;
                }
              }
              else if (_currentObjectId == maxObjectsProcessed)
              {
                OnWarning(new WarningMessage(MessageType.SoftwareLimitation,
                  FileProcessor.LangResx.GetString("proc_msgEvaluation", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsProcessed.ToString()),
                  null, MessageSource.Processing, null, MessageImportance.Warning, _currentObjectId));
                _currentObjectId++;
              }
              else
                _currentObjectId++;
              if (_doSuspend)
                while (_doSuspend && !_doAbort)
                  System.Threading.Thread.Sleep(2000);
              if (_doAbort)
                break;
            }
          numFeature++;
        }
      }
      catch (Exception e)
      {
        Console.WriteLine(e.Message);
        // Any failure is reported as an access error naming the source file.
        OnWarning(new WarningMessage(MessageType.FileAccessError, FileProcessor.LangResx.GetString("proc_msgFileAccessError", FileProcessor.LangCulture).Replace("{FILE}", Path.GetFileName(_filename)), _filename, MessageSource.Processing, null, MessageImportance.Error, -1));
      }
      finally
      {
        geoPackage = null;
      }
      geometries.Clear();
      geometries = null;
    }
    #endregion

    #region Helpers
    /// <summary>
    /// Reads one line character by character, ending at LF, CR or CR LF and consuming the ending
    /// without returning it; at end of stream it returns what was gathered, which is empty when
    /// nothing was left, so an empty result does not tell an empty line from the end.
    /// </summary>
    static string ReadLine(StreamReader sr)
    {
      int ci;
      string line = "";
      while ((ci = sr.Peek()) >= 0)
      {
        ci = sr.Read();
        if (ci == 10)
          return line;
        else if (ci == 13)
        {
          // A CR followed by LF is consumed as one ending, so "a\r\nb" yields "a" and then "b"
          // with no empty line between.
          if (sr.Peek() == 10)
            ci = sr.Read();
          return line;
        }
        else
          line = line + (char)ci;
      }
      return line;
    }

    /// <summary>
    /// Reads like ReadLine and also reports through lineTerminator which ending closed the line; a
    /// last line without an ending, or an empty stream, reports the default "\r\n".
    /// </summary>
    static string ReadLineAndDetectLineTerminator(StreamReader sr, out string lineTerminator)
    {
      int ci;
      string line = "";
      lineTerminator = "\r\n";
      while ((ci = sr.Peek()) >= 0)
      {
        ci = sr.Read();
        if (ci == 10)
        {
          lineTerminator = "\n";
          return line;
        }
        else if (ci == 13)
        {
          if (sr.Peek() == 10)
          {
            lineTerminator = "\r\n";
            ci = sr.Read();
          }
          else
            lineTerminator = "\r";
          return line;
        }
        else
          line = line + (char)ci;             
      }
      return line;
    }
    #endregion
  }
}
