/*
 * Signals that Graph.drawGraph was asked to draw more than 30 data sets.
 */
using System;

namespace GraphLib
{
    public class DataExceedsMaximumException : ApplicationException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DataExceedsMaximumException()
        {

        }
    }
}
