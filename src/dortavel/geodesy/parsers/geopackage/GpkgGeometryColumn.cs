/*
 * Holds one geometry column's description as read-only values: table, column, geometry type name,
 * SRS id, and the Z and M bytes.
 */
namespace dortavel.geodesy.parsers.geopackage
{
  public class GpkgGeometryColumn
  {
    private string _tableName;
    private string _columnName;
    private string _geometryTypeName;
    private int _srsId;
    private byte _z;
    private byte _m;

    public string TableName
    {
      get { return _tableName; }
    }
    public string ColumnName
    {
      get { return _columnName; }
    }
    public string GeometryTypeName
    {
      get { return _geometryTypeName; }
    }
    public int SrsId
    {
      get { return _srsId; }
    }
    public byte Z
    {
      get { return _z; }
    }
    public byte M
    {
      get { return _m; }
    }

    /// <summary>
    /// Stores each argument exactly as given, with no checks, so nulls and any byte value for z or
    /// m are accepted.
    /// </summary>
    public GpkgGeometryColumn(string tableName, string columnName, string geometryTypeName, int srsId, byte z, byte m)
    {
      _tableName = tableName;
      _columnName = columnName;
      _geometryTypeName = geometryTypeName;
      _srsId = srsId;
      _z = z;
      _m = m;
    }
  }
}
