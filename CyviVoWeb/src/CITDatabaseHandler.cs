/*
 * Provides one process-wide open OLE DB connection built from the "CIT" connection string in the
 * application configuration. Callers get it through Instance, which builds the handler and opens
 * the connection on first use, then read CITCONNECTION. Dispose closes and disposes that shared
 * connection for every caller.
 */
using System;
using System.Data.OleDb;
using System.Configuration;

namespace CyviVo.Web
{
    public sealed class CITDatabaseHandler : IDisposable
    {
        private static volatile CITDatabaseHandler _instance;
        private static object _syncRoot = new Object();
        
        private static OleDbConnection _citConnection;


        public static CITDatabaseHandler Instance {
            get
            {
                if (_instance == null)
                {
                    lock (_syncRoot)
                    {
                        // Checked again inside the lock because another thread may have created
                        // the instance while this one was waiting.
                        if (_instance == null)
                        {                         
                            _instance = new CITDatabaseHandler();
                        }
                    }
                }
                return _instance;
            }
        }

        private CITDatabaseHandler()
        {          
            string GETConnStr = ConfigurationManager.ConnectionStrings["CIT"].ConnectionString;
            _citConnection = new OleDbConnection(GETConnStr);
            _citConnection.Open();
        }

        public void Dispose()
        {
            _citConnection.Close();
            _citConnection.Dispose();
        }

        public OleDbConnection CITCONNECTION
        {
            get
            {                        
                return _citConnection;              
            }
        }
    }
}
