/*
 * Defines a static flag and three private helper types for the partial LtopTransformer class.
 * LtopUnknown is an immutable value that ties an unknown's number to its kind, a description and
 * optional extra strings. LtopUnknownType lists those kinds. KernelErrorSearchHint bundles a file
 * type, a line type name and arrays of attribute names and values.
 */
#region Imports

using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using dortavel.geodesy.fileeditor;
using static dortavel.geodesy.fileeditor.SpecialParsers.MeasuresFile;
using ThreadState = System.Threading.ThreadState;

#endregion Imports

namespace dortavel.geodesy.geosuite.transformer.ltop {
    #region m95TOltop

    /// <summary>
    /// Convert the M95/GP95 files to the ltop KF/LFP/EXB and FIX.
    /// </summary>
    public partial class LtopTransformer : Transformer {
        #region Attributes

        /// <summary>
        /// Static, so one value is shared by every instance and thread; it starts as true.
        /// </summary>
        public static bool WriteFullPaths = true;

        private struct LtopUnknown {
            private int _unknownNum;
            private LtopUnknownType _unknownType;
            private string _description;
            private string[] _additionalInfo;
            public LtopUnknownType UnknownType {
                get {
                    return _unknownType;
                }
            }
            public string Description {
                get {
                    return _description;
                }
            }
            public string[] AdditionalInfo {
                get {
                    return _additionalInfo;
                }
            }
            /// <summary>
            /// addInfo defaults to null, so AdditionalInfo is null unless an array is passed; that
            /// array reference is stored as is, so later changes by the caller show through.
            /// </summary>
            public LtopUnknown(int number, LtopUnknownType type, string descr, string[] addInfo = null) {
                _unknownNum = number;
                _unknownType = type;
                _description = descr;
                _additionalInfo = addInfo;
            }
        }

        private enum LtopUnknownType {
            Coordinate,
            Measure,
            /// <summary>
            /// With this explicit value, Coordinate is 0, Measure is 1 and Parameter is 3, so no
            /// member has value 2.
            /// </summary>
            Parameter = 3
        }

        private class KernelErrorSearchHint {
            internal FileType _fileType;
            internal string _lineTypeName;
            internal string[] _attributeNames;
            internal object[] _attributeValues;
            /// <summary>
            /// Both arrays are stored by reference, and their lengths are not compared.
            /// </summary>
            internal KernelErrorSearchHint(FileType fileType, string lineTypeName, string[] attributeNames, object[] attributeValues) {
                _fileType = fileType;
                _lineTypeName = lineTypeName;
                _attributeNames = attributeNames;
                _attributeValues = attributeValues;
            }
        }
        #endregion Attributes
    }
    #endregion m95TOltop
}
