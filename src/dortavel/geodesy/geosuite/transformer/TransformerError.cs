/*
 * Exception types nested in a static class; each prefixes its message with its own name, and each
 * two-argument constructor also inserts the runtime type name of the given object.
 */
using System;

namespace dortavel.geodesy.geosuite.transformer {
    /// <summary>
    /// Definition of various exceptions for this library
    /// </summary>
    public static class TransformerError {

        public class TransformException : Exception {

            public TransformException(string message) : base("TransformException !! " + message) { }

            /// <summary>
            /// A call such as (point, "no data") from a Point instance yields "TransformException,
            /// Point !! no data"; a null obj throws before the message is built.
            /// </summary>
            public TransformException(object obj, string message) : base("TransformException, " + obj.GetType().Name + " !! " + message) { }

        }

        /// <summary>
        /// Deriving from NullReferenceException lets existing handlers for that type also catch it.
        /// </summary>
        public class NullValueException : NullReferenceException {

            public NullValueException(string message) : base("NullValueException !! " + message) { }

            public NullValueException(object obj, string message) : base("NullValueException, " + obj.GetType().Name + " !! " + message) { }

        }

        public class VirtualMethodException : Exception {

            public VirtualMethodException(string message) : base("VirtualMethodException !! " + message) { }

            public VirtualMethodException(object obj, string message) : base("VirtualMethodException, " + obj.GetType().Name + " !! " + message) { }

        }

    }

}
