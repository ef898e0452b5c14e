/*
 * Groups the parsed lines of a measurements file into epochs, terrestrial stations with their
 * observations, and satellite sessions with their observations. ParseFile walks fileMan.Lines
 * once, in order, keeping one open epoch, one open station and one open session. A header line
 * closes the open groups by storing them in the output lists, then opens a new group. Every record
 * keeps the FileManager and the index of the line it came from, and stations and sessions also
 * keep the epoch that was open when they began. Only the one expected format name is grouped; any
 * other format yields empty lists and false.
 */
using System;
using System.Collections.Generic;
using dortavel.geodesy.fileeditor;
using dortavel.geodesy.fileeditor.formats;


namespace dortavel.geodesy.fileeditor.SpecialParsers
{
  /// <summary>
  /// Holds the record types and the grouping routine; it keeps no state between calls, so each
  /// ParseFile call builds fresh lists.
  /// </summary>
  public class MeasuresFile
  {
    /// <summary>
    /// One epoch header; stations and sessions point at it, but it does not list them.
    /// </summary>
    public class EpochDefinition
    {
      /// <summary>
      /// Together with SourceFileLine, identifies the source line this record was built from.
      /// </summary>
      public FileManager SourceFileMan { get; set; }


      /// <summary>
      /// Index into SourceFileMan.Lines, zero-based, because ParseFile passes its loop counter.
      /// </summary>
      public Int32 SourceFileLine { get; set; }


      public String Name { get; set; }


      public String Comment { get; set; }


      /// <summary>
      /// The ref modifier only passes the caller's variable; the constructor stores the reference
      /// held at call time and never writes back to it.
      /// </summary>
      public EpochDefinition(ref FileManager sourceFileMan,
                             Int32           sourceFileLine,
                             String          name,
                             String          comment)
      {
        this.SourceFileMan  = sourceFileMan;
        this.SourceFileLine = sourceFileLine;
        this.Name           = name;
        this.Comment        = comment;
      }
    }


    /// <summary>
    /// A station header with the terrestrial observations that follow it; ParseFile also builds
    /// placeholder instances when observations come before any station header.
    /// </summary>
    public class TerrestrialStation
    {
      public FileManager SourceFileMan { get; set; }


      public Int32 SourceFileLine { get; set; }


      /// <summary>
      /// Epoch open when the station began, or null if no epoch header came earlier in the file;
      /// reassigning the parser's current epoch later does not change this value.
      /// </summary>
      public EpochDefinition Epoch { get; set; }


      public String PointName { get; set; }


      public String PointType { get; set; }


      public String Weather { get; set; }


      /// <summary>
      /// The Object-typed attributes hold whatever fileMan.ToType returns for the requested
      /// DataType, and they are null on a placeholder station.
      /// </summary>
      public Object GenStdDevDirections { get; set; }


      public Object GenGroup { get; set; }


      public Object InstrHeight { get; set; }


      public String FieldComputer { get; set; }


      public String OperatorDate { get; set; }


      public Object CenteringErr { get; set; }


      /// <summary>
      /// Filled by ParseFile in file order; starts empty.
      /// </summary>
      public List<TerrestrialMeasure> Measures { get; set; }


      public TerrestrialStation(ref FileManager    sourceFileMan,
                                Int32              sourceFileLine,
                                ref EpochDefinition epoch,
                                String             pointName,
                                String             pointType,
                                String             weather,
                                Object             genStdDevDir,
                                Object             genGroup,
                                Object             instrHeight,
                                String             fieldComp,
                                String             operatorDate,
                                Object             centeringErr)
      {
        this.SourceFileMan       = sourceFileMan;
        this.SourceFileLine      = sourceFileLine;
        this.Epoch               = epoch;
        this.PointName           = pointName;
        this.PointType           = pointType;
        this.Weather             = weather;
        this.GenStdDevDirections = genStdDevDir;
        this.GenGroup            = genGroup;
        this.InstrHeight         = instrHeight;
        this.FieldComputer       = fieldComp;
        this.OperatorDate        = operatorDate;
        this.CenteringErr        = centeringErr;
        // Created here so ParseFile can append observations without a null check, including on
        // placeholder stations.
        this.Measures            = new List<TerrestrialMeasure>();
      }
    }


    /// <summary>
    /// One terrestrial observation line; it does not refer back to its station, so the station's
    /// Measures list is the only link.
    /// </summary>
    public class TerrestrialMeasure
    {
      public FileManager SourceFileMan { get; set; }


      public Int32 SourceFileLine { get; set; }


      /// <summary>
      /// Filled from the line's LineId attribute.
      /// </summary>
      public String ObsType { get; set; }


      public String TargetName { get; set; }


      public String TargetType { get; set; }


      public Object MeasValue { get; set; }


      /// <summary>
      /// Converted with DataType.DoubleOrF, unlike the other numeric values, which use
      /// DataType.Double.
      /// </summary>
      public Object StdDev { get; set; }


      public Object Group { get; set; }


      public Object InstrHeight { get; set; }


      public Object TargetHeight { get; set; }


      public Object CenteringErr { get; set; }


      public TerrestrialMeasure(ref FileManager sourceFileMan,
                                Int32           sourceFileLine,
                                String          obsType,
                                String          targetName,
                                String          targetType,
                                Object          measValue,
                                Object          stdDev,
                                Object          group,
                                Object          instrHeight,
                                Object          targetHeight,
                                Object          centeringErr)
      {
        this.SourceFileMan   = sourceFileMan;
        this.SourceFileLine  = sourceFileLine;
        this.ObsType         = obsType;
        this.TargetName      = targetName;
        this.TargetType      = targetType;
        this.MeasValue       = measValue;
        this.StdDev          = stdDev;
        this.Group           = group;
        this.InstrHeight     = instrHeight;
        this.TargetHeight    = targetHeight;
        this.CenteringErr    = centeringErr;
      }
    }


    /// <summary>
    /// A satellite session header with its following observations, or a placeholder when
    /// observations arrive without a header.
    /// </summary>
    public class GnssSession
    {
      public FileManager SourceFileMan { get; set; }


      public Int32 SourceFileLine { get; set; }


      public EpochDefinition Epoch { get; set; }


      public String Comment { get; set; }


      /// <summary>
      /// Converted from the CoordinatesMS attribute; null on a placeholder session.
      /// </summary>
      public Object StdDev { get; set; }


      /// <summary>
      /// Holds the marker string on a placeholder session.
      /// </summary>
      public String Name { get; set; }


      public List<GnssMeasure> Measures { get; set; }


      public GnssSession(ref FileManager    sourceFileMan,
                         Int32              sourceFileLine,
                         ref EpochDefinition epoch,
                         String             comment,
                         Object             stdDev,
                         String             name)
      {
        this.SourceFileMan   = sourceFileMan;
        this.SourceFileLine  = sourceFileLine;
        this.Epoch           = epoch;
        this.Comment         = comment;
        this.StdDev          = stdDev;
        this.Name            = name;
        // Created empty so ParseFile can append observations at once.
        this.Measures        = new List<GnssMeasure>();
      }
    }


    /// <summary>
    /// One satellite observation line, linked to its session only through the session's Measures
    /// list.
    /// </summary>
    public class GnssMeasure
    {
      public FileManager SourceFileMan { get; set; }


      public Int32 SourceFileLine { get; set; }


      public String ObsType { get; set; }


      public String PointName { get; set; }


      public String PointType { get; set; }


      /// <summary>
      /// Converted from the line's Measure attribute as a double.
      /// </summary>
      public Object CoordValue { get; set; }


      public Object StdDev { get; set; }


      public GnssMeasure(ref FileManager sourceFileMan,
                         Int32           sourceFileLine,
                         String          obsType,
                         String          pointName,
                         String          pointType,
                         Object          coordValue,
                         Object          stdDev)
      {
        this.SourceFileMan   = sourceFileMan;
        this.SourceFileLine  = sourceFileLine;
        this.ObsType         = obsType;
        this.PointName       = pointName;
        this.PointType       = pointType;
        this.CoordValue      = coordValue;
        this.StdDev          = stdDev;
      }
    }


    /// <summary>
    /// Returns true with filled lists for the expected format; otherwise it returns false with all
    /// three out lists empty but not null. Example: the lines Epoch A, terrstation S1,
    /// TerrestrialObservation o1, o2, GnssObservation g1, TerrestrialObservation o3 give epochs
    /// [A]. They give stations [S1 holding o1 and o2, then a placeholder at index 5 holding o3].
    /// They give sessions [a placeholder at index 4 holding g1]. Each group is stored exactly once,
    /// when it is closed or at the end.
    /// </summary>
    public Boolean ParseFile(ref FileManager fileMan, out List<EpochDefinition> epochs, out List<TerrestrialStation> terrStations, out List<GnssSession> gnssSessions)
    {
      // Created before the format check so that the out parameters are assigned on both return
      // paths, as C# requires.
      epochs        = new List<EpochDefinition>();
      terrStations  = new List<TerrestrialStation>();
      gnssSessions  = new List<GnssSession>();

      // The comparison must match exactly; lines are grouped only for this one format name.
      if (fileMan.Format.Name.CompareTo("LTOP_ME") == 0)
      {
        // After any handled line, at most one of the station and the session is open, because each
        // header or observation branch clears the other one.
        EpochDefinition      currentEpoch = null;
        TerrestrialStation   currentTerrStation = null;
        GnssSession          currentGnssSession = null;
        for (Int32 i = 0;  i < fileMan.Lines.Count;  i++)
        {
          FileLine fileLine = fileMan.Lines[i];
          
          // Line types matching none of the branches below are skipped and leave the open groups
          // unchanged.
          if (fileLine.Type.Name.CompareTo("EpochDefinition") == 0)
          {
            // A new epoch closes everything: the previous epoch, station and session are stored
            // before being replaced, so each appears only once in its list.
            if (currentEpoch != null)
              epochs.Add(currentEpoch);
            if (currentTerrStation != null)
              terrStations.Add(currentTerrStation);
            if (currentGnssSession != null)
              gnssSessions.Add(currentGnssSession);

            currentEpoch = new EpochDefinition(ref fileMan, 
                                               i,
                                               (String)fileLine.GetAttributeByName("Name"),
                                               (String)fileLine.GetAttributeByName("Comment"));
            // Cleared so that observations after this header cannot join a group begun under the
            // previous epoch.
            currentGnssSession      = null;
            currentTerrStation      = null;
          }
          else if (fileLine.Type.Name.CompareTo("terrstation") == 0)
          {
            // A new station closes the open station and the open session; the epoch stays open and
            // is attached to the new station.
            if (currentTerrStation != null)
              terrStations.Add(currentTerrStation);
            if (currentGnssSession != null)
              gnssSessions.Add(currentGnssSession);

            // Numeric and group attributes go through fileMan.ToType, while text attributes are
            // cast to String directly.
            currentTerrStation = new TerrestrialStation(ref fileMan, 
                                                        i,
                                                        ref currentEpoch,
                                                        (String)fileLine.GetAttributeByName("Name"),
                                                        (String)fileLine.GetAttributeByName("Type"),
                                                        (String)fileLine.GetAttributeByName("Weather"),
                                                        fileMan.ToType(fileLine.GetAttributeByName("DirectionMS"),     DataType.Double),
                                                        fileMan.ToType(fileLine.GetAttributeByName("DistancesGroup"), DataType.String),
                                                        fileMan.ToType(fileLine.GetAttributeByName("InstrumentHeight"),  DataType.Double),
                                                        (String)fileLine.GetAttributeByName("FieldBook"),
                                                        (String)fileLine.GetAttributeByName("OperatorDate"),
                                                        fileMan.ToType(fileLine.GetAttributeByName("CenterMS"),          DataType.Double));
            currentGnssSession = null;
          }

          else if (fileLine.Type.Name.CompareTo("gnssstation") == 0)
          {
            // A session header closes the open station and the open session, like the station
            // branch does.
            if (currentTerrStation != null)
              terrStations.Add(currentTerrStation);
            if (currentGnssSession != null)
              gnssSessions.Add(currentGnssSession);

            currentGnssSession = new GnssSession(ref fileMan, 
                                                 i,
                                                 ref currentEpoch,
                                                 (String)fileLine.GetAttributeByName("Comment"),
                                                 fileMan.ToType(fileLine.GetAttributeByName("CoordinatesMS"), DataType.Double),
                                                 (String)fileLine.GetAttributeByName("Name"));
            currentTerrStation = null;
          }

          else if (fileLine.Type.Name.CompareTo("TerrestrialObservation") == 0)
          {
            // The measure is built before its owner is known, so its line index can also serve as
            // the line of a placeholder station.
            TerrestrialMeasure measure = new TerrestrialMeasure(ref fileMan,
                                                                i,
                                                                (String)fileLine.GetAttributeByName("LineId"),
                                                                (String)fileLine.GetAttributeByName("Name"),
                                                                (String)fileLine.GetAttributeByName("Type"),
                                                                fileMan.ToType(fileLine.GetAttributeByName("Measure"),          DataType.Double),
                                                                fileMan.ToType(fileLine.GetAttributeByName("RMS"),              DataType.DoubleOrF),
                                                                fileMan.ToType(fileLine.GetAttributeByName("ObservationsGroup"),DataType.String),
                                                                fileMan.ToType(fileLine.GetAttributeByName("InstrumentHeight"), DataType.Double),
                                                                fileMan.ToType(fileLine.GetAttributeByName("SignalHeight"),     DataType.Double),
                                                                fileMan.ToType(fileLine.GetAttributeByName("CenterMS"),         DataType.Double));

            // An observation with no open station gets a placeholder station under the current
            // epoch, which may be null. The placeholder is marked by its name string and has null
            // attributes. Later terrestrial observations keep appending to it until something
            // closes it.
            if (currentTerrStation == null)
              currentTerrStation = new TerrestrialStation(ref fileMan, 
                                                         measure.SourceFileLine,
                                                         ref currentEpoch,
                                                         "\r$$MISSING",
                                                         null,
                                                         null,
                                                         null,
                                                         null,
                                                         null,
                                                         null,
                                                         null,
                                                         null);
            currentTerrStation.Measures.Add(measure);
            // A terrestrial observation closes any open satellite session, so a later satellite
            // observation starts a new placeholder session rather than appending to the earlier
            // one; the closed session is stored in the list here before it is cleared.
            if (currentGnssSession != null)
              gnssSessions.Add(currentGnssSession);
            currentGnssSession = null;
          }

          else if (fileLine.Type.Name.CompareTo("GnssObservation") == 0)
          {
            // Built first so its line index can be reused for a placeholder session.
            GnssMeasure measure = new GnssMeasure(ref fileMan,
                                                  i,
                                                  (String)fileLine.GetAttributeByName("LineId"),
                                                  (String)fileLine.GetAttributeByName("Name"),
                                                  (String)fileLine.GetAttributeByName("Type"),
                                                  fileMan.ToType(fileLine.GetAttributeByName("Measure"), DataType.Double),
                                                  fileMan.ToType(fileLine.GetAttributeByName("RMS"),     DataType.DoubleOrF));
            // Same placeholder rule as for terrestrial observations: with no open session, one is
            // made under the current epoch, with a null comment and a null deviation.
            if (currentGnssSession == null)
              currentGnssSession = new GnssSession(ref fileMan, 
                                                   measure.SourceFileLine,
                                                   ref currentEpoch,
                                                   null,
                                                   null,
                                                   "\r$$MISSING");
            currentGnssSession.Measures.Add(measure);
            // A satellite observation closes any open terrestrial station; the station object
            // is stored in the list here before it is cleared.
            if (currentTerrStation != null)
              terrStations.Add(currentTerrStation);
            currentTerrStation = null;
          }
        }

        // Groups still open after the last line are stored here; without this step, the final
        // epoch, station or session would be lost. With an empty Lines collection, nothing is
        // stored and the method still returns true.
        if (currentEpoch != null)
          epochs.Add(currentEpoch);
        if (currentTerrStation != null)
          terrStations.Add(currentTerrStation);
        if (currentGnssSession != null)
          gnssSessions.Add(currentGnssSession);

        return true;
      }


      // Reached for any other format name; the out lists stay empty.
      return false;
    }
  }
}
