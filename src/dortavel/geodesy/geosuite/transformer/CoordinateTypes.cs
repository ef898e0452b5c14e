namespace dortavel.geodesy.geosuite.transformer {
    /// <summary>
    /// coordinate types
    /// </summary>
    public enum CoordinatesType { Undefined, Projected, Geocentric, Geographic }
    /// <summary>
    /// Dimensions to be used/considered
    /// </summary>
    public enum Dimension { Undefined, Height_1D, Position_2D, PositionAndHeight_3D }
    /// <summary>
    /// Units
    /// </summary>
    public enum Unit { Undefined, Gon = 8, Degree = 5, Meter = 2, Ppm = 11 }
}
