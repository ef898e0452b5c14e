namespace dortavel.geodesy.parsers.shp
{
    /// <summary>
    /// Null shape record: the shape type alone, no content.
    /// </summary>
    public class ShpNull : ShpRecordContent
    {
        public ShpNull()
        { }
    }
}
