/*
 * Holds one OLE DB connection for the whole process, opened from the "godevPubFr" entry in the
 * configuration's connection strings. Instance builds the handler lazily with double-checked
 * locking, so the constructor and its Open run once, and GOPUBFRCONNECTION then returns that same
 * connection to every caller.
 */
using System;
using System.Data.OleDb;
using System.Configuration;

namespace CyviVo.Web
{
    public sealed class DatabaseFrHandler : IDisposable
    {
        private static volatile DatabaseFrHandler _instance;
        private static object _syncRoot = new Object();
        
        private static OleDbConnection _prodGoPubFrenchConnection;


        public static DatabaseFrHandler Instance {
            get
            {
                if (_instance == null)
                {
                    lock (_syncRoot)
                    {
                        if (_instance == null)
                        {                            
                            _instance = new DatabaseFrHandler();
                        }
                    }
                }
                return _instance;
            }
        }

        private DatabaseFrHandler()
        {
            string GETConnFrStr = ConfigurationManager.ConnectionStrings["godevPubFr"].ConnectionString;
            _prodGoPubFrenchConnection = new OleDbConnection(GETConnFrStr);
            _prodGoPubFrenchConnection.Open();
        }

        public void Dispose()
        {
            // This closes the one connection all Instance users share, so every caller is
            // affected, not only the one that calls Dispose.
            _prodGoPubFrenchConnection.Close();
            _prodGoPubFrenchConnection.Dispose();
        }

        public OleDbConnection GOPUBFRCONNECTION
        {
            get
            {                         
                  return _prodGoPubFrenchConnection;              
            }
        }
    }
}
