/*
 * Describes a set of points together with their coordinate type and unit, optionally with matching
 * difference vectors. Arrays passed in are stored by reference, not copied, so later changes by
 * the caller show through here.
 */
namespace dortavel.geodesy.geosuite.transformer
{
  public class Geometry
  {
    private CoordinatesType _coordType;
    private Unit _unit;
    private Point[] _points;
    /// <summary>
    /// Stays null unless a constructor taking difference vectors is used. The single-point form
    /// wraps point and vector in one-element arrays, keeping them index-aligned.
    /// </summary>
    private Point[] _diffVectors;

    public CoordinatesType CoordinatesType
    {
      get
      {
        return this._coordType;
      }
    }

    public Unit Unit
    {
      get
      {
        return this._unit;
      }
    }

    /// <summary>
    /// Leaves both arrays null, so GetPoints returns null until SetPoints is called.
    /// </summary>
    public Geometry(CoordinatesType coordType, Unit unit)
    {
      this._coordType = coordType;
      this._unit = unit;
    }

    public Geometry(Point point, CoordinatesType coordType, Unit unit)
    {
      this._points = new Point[] {point};
      this._coordType = coordType;
      this._unit = unit;
    }

    public Geometry(Point point, Point diffVector, CoordinatesType coordType, Unit unit)
    {
      this._points = new Point[] {point};
      this._diffVectors = new Point[] {diffVector};
      this._coordType = coordType;
      this._unit = unit;
    }

    public Geometry(Point[] points, CoordinatesType coordType, Unit unit)
    {
      this._points = points;
      this._coordType = coordType;
      this._unit = unit;
    }

    public Geometry(Point[] points, Point[] diffVectors, CoordinatesType coordType, Unit unit)
    {
      this._points = points;
      this._diffVectors = diffVectors;
      this._coordType = coordType;
      this._unit = unit;
    }

    public Point[] GetPoints()
    {
      return this._points;
    }

    /// <summary>
    /// Replaces only the points. Difference vectors, coordinate type and unit stay as they were.
    /// </summary>
    public void SetPoints(Point[] points)
    {
      this._points = points;
    }

    public Point[] GetDifferenceVectors()
    {
      return this._diffVectors;
    }
  }
}
