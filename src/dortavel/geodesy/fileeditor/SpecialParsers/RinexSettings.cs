using System;

namespace dortavel.geodesy.fileeditor.SpecialParsers
{
  /// <summary>
  /// Holds all settings for opening and saving Rinex files.
  /// </summary>
  public class RinexSettings {

    #region Fields

    /// <summary>
    /// Only these three default to empty; the other strings stay null until set.
    /// </summary>
    private string _agency = "";
    private string _observer = "";
    private string _runBy = "";

    private string _markerName;
    private string _receiverNumber;
    private string _receiverType;
    private string _antennaNumber;
    private string _antennaType;
    private double _antennaHeight;
    private bool _antennaHeightAdd2cm;
    private double _antennaExcEast;
    private double _antennaExcNorth;

    #endregion Fields

    #region Properties

    public string Agency {
      get { return _agency; }
      set { _agency = value; }
    }

    public string Observer {
      get { return _observer; }
      set { _observer = value; }
    }

    public string RunBy {
      get { return _runBy; }
      set { _runBy = value; }
    }

    public string MarkerName {
      get { return _markerName; }
      set { _markerName = value; }
    }

    public string ReceiverNumber {
      get { return _receiverNumber; }
      set { _receiverNumber = value; }
    }

    public string ReceiverType {
      get { return _receiverType; }
      set { _receiverType = value; }
    }

    public string AntennaNumber {
      get { return _antennaNumber; }
      set { _antennaNumber = value; }
    }

    public string AntennaType {
      get { return _antennaType; }
      set { _antennaType = value; }
    }

    public double AntennaHeight {
      get { return _antennaHeight; }
      set { _antennaHeight = value; }
    }

    public bool AntennaHeightAdd2cm {
      get { return _antennaHeightAdd2cm; }
      set { _antennaHeightAdd2cm = value; }
    }

    public double AntennaExcEast {
      get { return _antennaExcEast; }
      set { _antennaExcEast = value; }
    }

    public double AntennaExcNorth {
      get { return _antennaExcNorth; }
      set { _antennaExcNorth = value; }
    }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Field-by-field equality, true only when all twelve values match; an unset (null) string
    /// equals only another null. Throws NullReferenceException if otherSettings is null.
    /// </summary>
    public bool Equals(RinexSettings otherSettings) {

      // String.Compare is culture-sensitive, so two strings can compare equal here without being
      // ordinal-identical. A null on either side compares as less than any string and yields false
      // rather than throwing.
      if ((String.Compare(Agency, otherSettings.Agency) == 0) && (String.Compare(Observer, otherSettings.Observer) == 0) && (String.Compare(RunBy, otherSettings.RunBy) == 0) && (String.Compare(MarkerName, otherSettings.MarkerName) == 0) && (String.Compare(ReceiverNumber, otherSettings.ReceiverNumber) == 0) && (String.Compare(ReceiverType, otherSettings.ReceiverType) == 0) && (String.Compare(AntennaNumber, otherSettings.AntennaNumber) == 0) && (String.Compare(AntennaType, otherSettings.AntennaType) == 0)) {
        // Double CompareTo treats NaN as equal to NaN, unlike ==, and needs exact equality, so 1.5
        // and 1.5000000001 differ.
        if (AntennaHeight.CompareTo(otherSettings.AntennaHeight) == 0) {
          if (AntennaHeightAdd2cm.CompareTo(otherSettings.AntennaHeightAdd2cm) == 0) {
            if (AntennaExcEast.CompareTo(otherSettings.AntennaExcEast) == 0) {
              if (AntennaExcNorth.CompareTo(otherSettings.AntennaExcNorth) == 0) {
                return true;
              }
            }
          }
        }
      }
      return false;
    }

    #endregion Methods
  }
}
