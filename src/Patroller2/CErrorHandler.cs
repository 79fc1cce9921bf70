/*
 * Keeps one process-wide error message, set and read through a single lazily created instance that
 * only Instance can produce.
 */
using System;
using Patroller2;

namespace Patroller2
{
    public sealed class CErrorHandler
    {
        static private volatile CErrorHandler _instance;
        static private object syncRoot = new Object();

        private string _errorMessage = null;

        #region Public Members
        static public CErrorHandler Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the instance exists,
                // and the inner test stops two racing threads from each creating one.
                if (_instance == null)
                {
                    lock (syncRoot)
                    {
                        if (_instance == null)
                            _instance = new CErrorHandler();
                    }
                }

                return _instance;
            }
        }

        private CErrorHandler()
        {

        }

        public string ErrorMessage
        {
            set { _errorMessage = value; }
            get { return _errorMessage; }
        }
        #endregion Public Members
    }
}
