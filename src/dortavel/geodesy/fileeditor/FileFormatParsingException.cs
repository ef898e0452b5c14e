/*
 * Reports text that does not fit the expected file format, with only a message.
 */
using System;

namespace dortavel.geodesy.fileeditor
{
    public class FileFormatParsingException : Exception
    {      
        public FileFormatParsingException(string message)
            : base(message)
        {
        }
    }
}
