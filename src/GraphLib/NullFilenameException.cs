using System;

namespace GraphLib
{
    /// <summary>
    /// If null is passed to method
    /// </summary>
    public class NullFilenameException : ApplicationException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public NullFilenameException()
        {

        }
    }
}
