using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Runtime.InteropServices;

namespace dortavel.geodesy.geosuite.transformer
{
    /// <summary>
    /// Extracts reference points from a GSI file.
    /// Conditional extractions are also available.
    /// </summary>
    public class DataExtractor
    {
        /// <summary>
        /// Declares delegate prototype for event handling on progress.
        /// </summary>
        public delegate void ExecutionProgressEventHandler(Object sender, Transformer.TransformerProgressEventArgs e);

        /// <summary>
        /// Declares delegate prototype for event handling on warning.
        /// </summary>
        public delegate void ExecutionWarningEventHandler(Object sender, Transformer.TransformerWarningEventArgs e);

        /// <summary>
        /// Specifies extraction dimensionality.
        /// </summary>
        private Dimension _dimension = Dimension.PositionAndHeight_3D;

        /// <summary>
        /// Gets execution dimension
        /// </summary>
        public Dimension Dimension { get { return _dimension; } }

        /// <summary>
        /// Contains declared file data filters to be executed during acquisition.
        /// </summary>
        private List<DataFilter> _filters = new List<DataFilter>();

        /// <summary>
        /// Contains all extracted/filtered geometries.
        /// </summary>
        private Hashtable _extractedPoints = new Hashtable();

        /// <summary>
        /// Reference to all extracted/filtered points.
        /// </summary>
        public Hashtable ExtractedPoints { get { return _extractedPoints; } }

        /// <summary>
        /// Creates an instance of DataExtractor.
        /// </summary>
        /// <param name="dimension">File values extraction dimension.</param>
        public DataExtractor(Int32 dimension)
        {
            // The integer is cast without a range check, so a value outside the Dimension members
            // is kept as is and Execute then extracts nothing.
            _dimension = (Dimension)dimension;
        }

        /// <summary>
        /// Creates an instance of DataExtractor.
        /// </summary>
        /// <param name="dimension">File values extraction dimension.</param>
        /// <param name="filters">Filters to be applied to extract file values.</param>
        public DataExtractor(Int32 dimension, DataFilter[] filters)
        {
            _dimension = (Dimension)dimension;
            // A null filter array leaves the list empty, and with no filters every extracted point
            // is kept.
            if (filters != null)
                _filters.AddRange(filters);
        }

        /// <summary>
        /// Clears internal collections of extracted geometries.
        /// </summary>
        /// <returns></returns>
        public void ClearExtractedGeometries()
        {
            // The point table and the extraction order are cleared together, so names read
            // afterwards only look up keys that are still there.
            _extractedPoints.Clear();
            _extractionOrder.Clear();
        }

        /// <summary>
        /// Event raised on progress during process execution.
        /// </summary>
        public event ExecutionProgressEventHandler ExecutionProgress;

        /// <summary>
        /// Extracts input values on provided point according with defined filters
        /// and dimensionalities.
        /// </summary>
        /// <param name="pointObj">Point containing input data coordinates</param>
        /// <param name="objectId">Object point Id</param>
        /// <param name="objectName">Object alpha-numeric name</param>
        /// <param name="externalReference">Object point external reference name (mastername#pointid)</param>
        public void Execute(ref Point pointObj, Int32 objectId, String objectName, Object externalReference)
        {
            // The lock serializes the whole extraction, so the table, its key suffixing and the
            // order list change together and two equal names cannot claim the same key.
            lock (_threadLock)
            {
                pointObj.GetCoordinates();
                Point extractedPoint = null;

                // The source dimension is matched against the requested one; pairs not listed
                // leave extractedPoint null and the point is silently skipped, e.g. a height-only
                // point when planar coordinates are requested.
                switch (pointObj.GetDimension())
                {
                    case Dimension.Height_1D:
                        switch (_dimension)
                        {
                            case Dimension.Height_1D:
                            case Dimension.PositionAndHeight_3D:
                                // A height-only source gets empty E and N slots, so it can be
                                // extracted for spatial requests without inventing planar values.
                                extractedPoint = new Point(objectName, objectId, new Object[] { null, null, pointObj.H });/*natural oredering is X,Y,Z*/
                                break;
                        }
                        break;
                    case Dimension.Position_2D:
                        switch (_dimension)
                        {
                            case Dimension.Position_2D:
                            case Dimension.PositionAndHeight_3D:
                                extractedPoint = new Point(objectName, objectId, new Object[] { pointObj.E, pointObj.N, null });/*natural oredering is X,Y,Z*/
                                break;
                        }
                        break;
                    case Dimension.PositionAndHeight_3D:
                        switch (_dimension)
                        {
                            case Dimension.Position_2D:
                                // When a spatial point is reduced to planar, H is set to zero
                                // instead of null, unlike the height-only case.
                                extractedPoint = new Point(objectName, objectId, new Object[] { pointObj.E, pointObj.N, 0d });/*natural oredering is X,Y,Z*/
                                break;
                            case Dimension.PositionAndHeight_3D:
                                extractedPoint = new Point(objectName, objectId, new Object[] { pointObj.E, pointObj.N, pointObj.H });
                                break;
                        }                                
                        break;
                }

                // Filters are combined with AND: the first filter that fails drops the point and
                // the rest are not evaluated.
                if (extractedPoint != null)
                {
                    // Esecuzione filtri impostati
                    for (Int32 i = 0; i < _filters.Count; i++)
                        if (_filters[i].Match(ref extractedPoint, objectId, objectName) == false)
                        {
                            extractedPoint = null;
                            break;
                        }

                    if (extractedPoint != null)
                    {
                        //Key uniqueness check: Keys can be either Int32 objectId or String objectName
                        Object objId = objectName;
                        // The name is the key when present; only a null name falls back to the
                        // numeric id, so the key type is String or Int32 and lookups must use the
                        // same type.
                        if (objectName == null)
                            objId = objectId;

                        if (!_extractedPoints.ContainsKey(objId))
                        {
                            _extractedPoints.Add(objId, extractedPoint);
                            _extractionOrder.Add(objId);
                        }
                        else
                        {
                            // A repeated key gets a numbered suffix: a third "P1" is stored as
                            // "P1_2" after "P1" and "P1_1" are taken.
                            Int32 counter = 1;
                            String key;

                            do
                            {
                                key = objId.ToString() + "_" + counter.ToString();
                                ++counter;
                            }
                            while (_extractedPoints.ContainsKey(key)); /*cause Hashtable key must be unique*/                            
                                
                            _extractedPoints.Add(key, extractedPoint);
                            // The order list records the base key, not the suffixed one, so
                            // duplicates appear here under the key of their first occurrence.
                            _extractionOrder.Add(objId);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Returns the point extracted according with specified id, or null as failure.
        /// </summary>
        /// <param name="id">Object key to be used for storing the point in internal Hashtable. It can be either the object name or its Id. Type must be respectively String and Int32.</param>
        /// <returns></returns>
        public Double[] GetExtractedPointById(Object id)
        {
            // The id must have the same type as the stored key; an Int32 does not find a point
            // stored under the String form of that number.
            if (_extractedPoints.ContainsKey(id) == true)
                return ((Point)(_extractedPoints[id])).GetCoordinates();
            else
                return null;
        }

        /// <summary>
        /// Returns the list of extracted points names.
        /// </summary>
        /// <returns></returns>
        public String[] GetExtractedPointsNames()
        {
            List<String> lst = new List<String>();

            for (Int32 i = 0; i < _extractionOrder.Count; i++)
            {
                // Duplicates share a base key, so this resolves to the first point stored under
                // it, and names are deduplicated while keeping first-seen order.
                String name = ((Point)(_extractedPoints[_extractionOrder[i]])).Id.ToString();
                if (!lst.Contains(name))
                    lst.Add(name);
            }

            return lst.ToArray();
        }

        /// <summary>
        /// Handles progress event notification.
        /// </summary>
        /// <param name="e">Event argument</param>
        protected void OnExecutionProgress(Transformer.TransformerProgressEventArgs e)
        {
            if (ExecutionProgress != null)
            {
                ExecutionProgress(this, e);
            }
        }

        /// <summary>
        /// Event raised on warning during process execution.
        /// </summary>
        public event ExecutionWarningEventHandler ExecutionWarning;

        /// <summary>
        /// PropagatesWarning to client
        /// </summary>
        /// <param name="e"></param>
        protected void OnExecutionWarning(Transformer.TransformerWarningEventArgs e)
        {
            if (ExecutionWarning != null)
                ExecutionWarning(this, e);
        }

        //Lock object synchronizing execution.
        private Object _threadLock = new Object();

        /// <summary>
        /// Base keys in extraction order, one entry per extracted point including duplicates.
        /// </summary>
        private List<Object> _extractionOrder = new List<object>();

        public List<Object> ExtractionOrder { get { return _extractionOrder; } }
    }
}
