using System;

namespace GraphLib
{
    /// <summary>
    /// Exception when the rectangle width is below minimum
    /// </summary>
    public class RectangleBelowMinimumWidthException : ApplicationException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RectangleBelowMinimumWidthException()
        {

        }
    }
}
