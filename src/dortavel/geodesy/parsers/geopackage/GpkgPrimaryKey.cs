/*
 * Read-only record naming a table, its key column and that column's data type name.
 */
namespace dortavel.geodesy.parsers.geopackage
{
  public class GpkgPrimaryKey
  {
    private string _tableName;
    private string _columnName;
    private string _dataTypeName;

    public string TableName
    {
      get { return _tableName; }
    }
    public string ColumnName
    {
      get { return _columnName; }
    }
    public string DataTypeName
    {
      get { return _dataTypeName; }
    }

    /// <summary>
    /// Arguments are stored unchecked, so null names pass straight through to the getters.
    /// </summary>
    public GpkgPrimaryKey(string tableName, string columnName, string dataTypeName)
    {
      _tableName = tableName;
      _columnName = columnName;
      _dataTypeName = dataTypeName;
    }
  }
}
