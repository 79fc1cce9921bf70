/*
 * Raised by Graph.setData when the supplied list contains no data sets.
 */
using System;

namespace GraphLib
{
    public class NullDataException : ApplicationException
    {
        public NullDataException()
        {

        }
    }
}
