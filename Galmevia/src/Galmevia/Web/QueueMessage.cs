/*
 * Provides one shared object per application domain holding a message string, its last-updated
 * time and a list of CometMessage entries.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace Galmevia.Web
{
    public sealed class QueueMessage
    {
        #region Singleton

        private static volatile QueueMessage _instance;
        private static object _syncRoot = new Object();

        public static QueueMessage Instance
        {
            get
            {
                if (null == _instance)
                {
                    lock (_syncRoot)
                    {
                        // Checked again under the lock so two threads that both saw null still
                        // create only one instance.
                        if (_instance == null)
                        {
                            _instance = new QueueMessage();
                        }
                    }
                }

                return _instance;
            }
        }

        #endregion Singleton

        /// <summary>
        /// Static, so LastUpdated and Message hold one value for the whole process, the same as
        /// through Instance.
        /// </summary>
        private static DateTime _lastUpdated;
        private static string _message;

        public List<CometMessage> Messages = new List<CometMessage>();

        private QueueMessage()
        { }

        public DateTime LastUpdated
        {
            get { return _lastUpdated; }
            set { _lastUpdated = value; }
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }
    }
}
