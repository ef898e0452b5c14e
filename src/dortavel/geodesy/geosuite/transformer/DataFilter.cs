using System;
using System.Collections;
using System.Collections.Generic;

namespace dortavel.geodesy.geosuite.transformer
{
    /// <summary>
    /// Must be set before filter definition and relative argument assignment
    /// </summary>
    public enum FilterType
    {
        Undefined  = -1,
        /// <summary>
        /// A SortedList is tested on its keys only; any other value is parsed from its string form
        /// as a single id.
        /// </summary>
        ObjectId   =  0,     // SortedList (List of "key(Int32)-value(String)" pairs) or Int32
        /// <summary>
        /// A SortedList is tested on its keys only; any other value is used as a regular
        /// expression, so a partial match is enough unless the pattern is anchored.
        /// </summary>
        ObjectName =  1,     // SortedList (List of "key(String)-value(String)" pairs) or Regular expression (extracts True if match)
        /// <summary>
        /// Six slots: indexes 0 to 2 hold the minimum E, N, H and 3 to 5 the maximum, with bounds
        /// inclusive.
        /// </summary>
        Coordinates = 2      // Object[] (minimum E,N,H followed by maximum E,N,H)
    }

    /// <summary>
    /// Defines single filter used in conjunction with Execute.
    /// Filters allows to extract a defined set of points matching filter conditions.
    /// </summary>
    public class DataFilter
    {
        /// <summary>
        /// The value is not checked here; its type decides later how Match reads it.
        /// </summary>
        private Object _value = null;
        private FilterType _type = FilterType.Undefined;

        /// <summary>
        /// Defines a filter.
        /// </summary>
        /// <param name="filterType">Any value defined in FilterType enumeration.</param>
        /// <param name="matchValueOrPatternOrList">Object containing the single value, a regular expression string or a collection (ordered list) of data returned from geometry.GetOrdinateNames()</param>
        public DataFilter(FilterType filterType, Object matchValueOrPatternOrList)
        {
            _type = filterType;
            _value = matchValueOrPatternOrList;
        }

        /// <summary>
        /// Returns TRUE if input value matches defined filter criteria.
        /// </summary>
        /// <param name="pointObj">Point containing input data coordinates</param>
        /// <param name="objectId">Object point Id</param>
        /// <param name="objectName">Object alpha-numeric name</param>
        /// <returns></returns>
        public bool Match(ref Point pointObj, Int32 objectId, String objectName)
        {
            // An Undefined or unknown type always fails, so such a filter rejects every point.
            switch (_type)
            {
                // A null value rejects every point; a non-SortedList value that is not an integer
                // string makes Int32.Parse throw on every call.
                case FilterType.ObjectId:
                    // Filtro su Id oggetto
                    if ((_value != null) && (_value.GetType() == typeof(SortedList)))
                        return ((SortedList)(_value)).ContainsKey(objectId);
                    else
                        if ((_value != null) && (objectId == Int32.Parse(_value.ToString())))
                            return true;
                        else
                            return false;

                // A null name is passed straight to the regular expression match when the value is
                // a pattern.
                case FilterType.ObjectName:
                    // Filtro su nome oggetto
                    if ((_value != null) && (_value.GetType() == typeof(SortedList)))
                        return ((SortedList)(_value)).ContainsKey(objectName);
                    else
                        if ((_value != null) && (System.Text.RegularExpressions.Regex.Match(objectName, _value.ToString()).Success == true))
                            return true;
                        else
                            return false;

                // The bounds are read by the dimension of the extracted point, so a height-only
                // point is tested only on H and a planar one only on E and N.
                case FilterType.Coordinates:
                    // Filtro su coordinate
                    Object[] filterCoords = (Object[])_value;

                    switch(pointObj.GetDimension())
                    {
                        case Dimension.Height_1D:
                            // A missing bound on a tested axis rejects the point instead of
                            // leaving that axis open; bounds must be boxed Double, as other
                            // numeric types fail the cast.
                            if (filterCoords[2] != null && 
                                filterCoords[5] != null &&
                                (pointObj.H >= ((Double)(filterCoords[2]))) &&
                                (pointObj.H <= ((Double)(filterCoords[5]))))
                                    return true;  
                            break;                          
                        case Dimension.Position_2D:
                            if (filterCoords[0] != null && 
                                filterCoords[3] != null &&
                                filterCoords[1] != null && 
                                filterCoords[4] != null &&

                                (pointObj.E >= ((Double)(filterCoords[0])))  &&
                                (pointObj.E <= ((Double)(filterCoords[3])))  &&
                                (pointObj.N >= ((Double)(filterCoords[1])))  &&
                                (pointObj.N <= ((Double)(filterCoords[4])))
                                )
                                    return true;  
                            break;                            
                        case Dimension.PositionAndHeight_3D:
                            if (filterCoords[0] != null && 
                                filterCoords[3] != null &&
                                filterCoords[1] != null && 
                                filterCoords[4] != null &&
                                filterCoords[2] != null && 
                                filterCoords[5] != null &&

                                (pointObj.E >= ((Double)(filterCoords[0])))  &&
                                (pointObj.E <= ((Double)(filterCoords[3])))  &&
                                (pointObj.N >= ((Double)(filterCoords[1])))  &&
                                (pointObj.N <= ((Double)(filterCoords[4])))  &&
                                (pointObj.H >= ((Double)(filterCoords[2])))  &&
                                (pointObj.H <= ((Double)(filterCoords[5])))
                                )
                                    return true;  
                            break;                            
                    }
                    // Reached when a required bound is null, a value lies outside the range, or
                    // the dimension is not listed.
                    return false;
                    
                default:
                    return false;
            }
        }
    }
}
