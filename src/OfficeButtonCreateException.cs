/*
 * Exception type carrying a message and, optionally, the error that caused it; it adds no members.
 */
using System;

namespace OfficeAddinSDK
{
    public class OfficeButtonCreateException : Exception
    {
        public OfficeButtonCreateException(string message)
            : base(message)
        { }

        public OfficeButtonCreateException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
