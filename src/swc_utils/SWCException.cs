using System;

namespace swc_utils
{
    /// <summary>
    /// An error with the code that convertFile's catch records it under.
    /// </summary>
    public class SWCException : Exception
    {
        public String errorCode { get; set; }

        public SWCException(String errorCode, String message) : base(message)
        {
            this.errorCode = errorCode;
        }
    }
}
