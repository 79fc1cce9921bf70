using System;

namespace GraphLib
{
    /// <summary>
    /// Exception when the rectangle height is below minimum
    /// </summary>
    public class RectangleBelowMinimumHeightException : ApplicationException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RectangleBelowMinimumHeightException()
        {

        }
    }
}
