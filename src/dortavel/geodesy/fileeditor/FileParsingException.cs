/*
 * Reports a parsing error on a line, carrying that line's ID as the inner exception's message.
 */
using System;

namespace dortavel.geodesy.fileeditor
{
    public class FileParsingException : Exception
    {
        public FileParsingException(string message, int lineId)
            : base(message, new Exception(lineId.ToString()))
        {
        }
    }
}
