/*
 * Raised by Graph.drawGraph when no data sets have been stored yet.
 */
using System;

namespace GraphLib
{
    public class NoDataException : ApplicationException
    {
        public NoDataException()
        {

        }
    }
    
}
