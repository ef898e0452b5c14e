/*
 * Holds one point as an optional id and external reference plus a three-slot coordinate array
 * ordered east/x/longitude, north/y/latitude, height/z. The Dimension value records which slots
 * are meaningful: a 2D point stores height 0.0, and a 1D point stores 0.0 for east and north.
 * Constructors set the array and the dimension together, but SetCoordinates and SetDimension
 * change them independently, so callers must keep the two consistent. Copy duplicates the
 * coordinate array but shares the id and reference objects.
 */
using System.Drawing;

namespace dortavel.geodesy.geosuite.transformer
{
  public class Point
  {
    private object _id;
    private object _externalRef;
    /// <summary>
    /// Null only when no coordinates were supplied. E, N and H then return 0.0, but the
    /// out-parameter GetCoordinates overloads and ToPointF dereference it and throw.
    /// </summary>
    private double[] _geometry;
    private Dimension _dimension;

    public object Id
    {
      get
      {
        return this._id;
      }
    }

    public object ExternalReference
    {
      get
      {
        return this._externalRef;
      }
    }

    /// <summary>
    /// E, N and H read their slot directly, whatever the dimension. A 2D point therefore reports H
    /// as 0.0, and a 1D point reports E and N as 0.0.
    /// </summary>
    public double E
    {
      get
      {
        if (this._geometry != null)
          return this._geometry[0];
        return 0.0;
      }
    }

    public double N
    {
      get
      {
        if (this._geometry != null)
          return this._geometry[1];
        return 0.0;
      }
    }

    public double H
    {
      get
      {
        if (this._geometry != null)
          return this._geometry[2];
        return 0.0;
      }
    }

    public Point()
    {
    }

    /// <summary>
    /// Each of the first three elements must be null or a boxed double, and the array needs at
    /// least three elements. The casts unbox, so a boxed int or float throws InvalidCastException.
    /// Examples: {1.5, 2.5, null} gives Position_2D with {1.5, 2.5, 0.0}; {null, null, 12.0} gives
    /// Height_1D with {0.0, 0.0, 12.0}.
    /// </summary>
    public Point(object id, object[] point)
    {
      this._id = id;
      // Position counts only when both east and north are present. If only one is given, it is
      // dropped and the height-only branch decides.
      if (point[0] != null && point[1] != null)
      {
        if (point[2] == null)
        {
          this._dimension = Dimension.Position_2D;
          this._geometry = new double[3]{(double) point[0], (double) point[1], 0.0};
        }
        else
        {
          this._dimension = Dimension.PositionAndHeight_3D;
          this._geometry = new double[3]{(double) point[0], (double) point[1], (double) point[2]};
        }
      }
      else
      {
        // With no position and no height, the constructor returns with geometry null and the
        // dimension at its default.
        if (point[2] == null)
          return;
        this._dimension = Dimension.Height_1D;
        this._geometry = new double[3]{0.0, 0.0, (double) point[2]};
      }
    }

    /// <summary>
    /// Same rules as the two-argument form, with the external reference stored as well.
    /// </summary>
    public Point(object id, object externalReference, object[] point)
    {
      this._id = id;
      this._externalRef = externalReference;
      if (point[0] != null && point[1] != null)
      {
        if (point[2] == null)
        {
          this._dimension = Dimension.Position_2D;
          this._geometry = new double[3]{(double) point[0], (double) point[1], 0.0};
        }
        else
        {
          this._dimension = Dimension.PositionAndHeight_3D;
          this._geometry = new double[3]{(double) point[0], (double) point[1], (double) point[2]};
        }
      }
      else
      {
        if (point[2] == null)
          return;
        this._dimension = Dimension.Height_1D;
        this._geometry = new double[3]{0.0, 0.0, (double) point[2]};
      }
    }

    public Point(double east_x_lon, double north_y_lat)
    {
      this._dimension = Dimension.Position_2D;
      this._geometry = new double[3]{east_x_lon, north_y_lat, 0.0};
    }

    public Point(double east_x_lon, double north_y_lat, double height_z)
    {
      this._dimension = Dimension.PositionAndHeight_3D;
      this._geometry = new double[3]{east_x_lon, north_y_lat, height_z};
    }

    public Point(object id, double height_z)
    {
      this._id = id;
      this._dimension = Dimension.Height_1D;
      this._geometry = new double[3]{0.0, 0.0, height_z};
    }

    public Point(object id, double east_x_lon, double north_y_lat)
    {
      this._id = id;
      this._dimension = Dimension.Position_2D;
      this._geometry = new double[3]{east_x_lon, north_y_lat, 0.0};
    }

    public Point(object id, double east_x_lon, double north_y_lat, double height_z)
    {
      this._id = id;
      this._dimension = Dimension.PositionAndHeight_3D;
      this._geometry = new double[3]{east_x_lon, north_y_lat, height_z};
    }

    /// <summary>
    /// Returns the internal array itself, so writing to it changes this point. Returns null when no
    /// coordinates were set.
    /// </summary>
    public double[] GetCoordinates()
    {
      return this._geometry;
    }

    public void GetCoordinates(out double east_x_lon, out double north_y_lat)
    {
      east_x_lon = this._geometry[0];
      north_y_lat = this._geometry[1];
    }

    /// <summary>
    /// Height is reported only for PositionAndHeight_3D. A point built as (id, 12.0) is Height_1D,
    /// so this gives east 0.0, north 0.0 and height 0.0, while H returns 12.0.
    /// </summary>
    public void GetCoordinates(out double east_x_lon, out double north_y_lat, out double height_z)
    {
      east_x_lon = this._geometry[0];
      north_y_lat = this._geometry[1];
      if (this._dimension == Dimension.PositionAndHeight_3D)
      {
        height_z = this._geometry[2];
      }
      else
      {
        height_z = 0.0;
      }
    }

    /// <summary>
    /// Narrows east and north to float, which keeps about seven significant digits, so large
    /// projected values lose their decimals. Height is dropped.
    /// </summary>
    public PointF ToPointF()
    {
      return new PointF(System.Convert.ToSingle(this._geometry[0]), System.Convert.ToSingle(this._geometry[1]));
    }

    /// <summary>
    /// Stores the caller's array by reference without checking its length or updating the
    /// dimension. E, N, H and Copy read indexes up to 2, so the array needs three slots.
    /// </summary>
    public void SetCoordinates(double[] point)
    {
      this._geometry = point;
    }

    /// <summary>
    /// Resets height to 0.0 but leaves the dimension unchanged; call SetDimension if the meaning
    /// changes.
    /// </summary>
    public void SetCoordinates(double east_x_lon, double north_y_lat)
    {
      this._geometry = new double[3]{east_x_lon, north_y_lat, 0.0};
    }

    public void SetCoordinates(double east_x_lon, double north_y_lat, double height_z)
    {
      this._geometry = new double[3]{east_x_lon, north_y_lat, height_z};
    }

    public void SetDimension(Dimension dimension)
    {
      this._dimension = dimension;
    }

    public Dimension GetDimension()
    {
      return this._dimension;
    }

    /// <summary>
    /// The coordinate values are copied into a new array, so the copy's coordinates are
    /// independent, while the id and external reference objects are shared. Index 2 is read, so a
    /// shorter array set through SetCoordinates would throw here.
    /// </summary>
    public Point Copy()
    {
      Point point = new Point();
      point._id = this._id;
      point._externalRef = this._externalRef;
      point._dimension = this._dimension;
      if (this._geometry != null)
      {
        point._geometry = new double[3]{this._geometry[0], this._geometry[1], this._geometry[2]};
      }
      return point;
    }
  }
}
