/*
 * Bundles a trigger's name and SQL text with a dictionary of named parameter values.
 */
using System.Collections.Generic;

namespace dortavel.geodesy.parsers.geopackage
{
  internal class GpkgTrigger
  {
    private string _name;
    private string _sql;
    private Dictionary<string, object> _parameters = new Dictionary<string, object>();

    public string Name
    {
      get { return _name; }
    }
    public string Sql
    {
      get { return _sql; }
    }
    public Dictionary<string, object> Parameters
    {
      get { return _parameters; }
    }

    /// <summary>
    /// The passed dictionary replaces the field's initial empty one and is kept by reference, so
    /// later changes the caller makes show through Parameters, and a null argument leaves it null.
    /// </summary>
    public GpkgTrigger(string name, string sql, Dictionary<string, object> parameters)
    {
      _name = name;
      _sql = sql;
      _parameters = parameters;
    }
  }
}
