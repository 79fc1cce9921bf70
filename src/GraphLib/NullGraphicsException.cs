using System;

namespace GraphLib
{
    /// <summary>
    /// Exception when the Graphics object passed in is null
    /// </summary>
    public class NullGraphicsException : ApplicationException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public NullGraphicsException()
        {

        }
    }
}
