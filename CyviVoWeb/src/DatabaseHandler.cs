/*
 * Shares a single OLE DB connection, opened from the "cyvivo_oracle" configuration connection
 * string, across the process. The first Instance read locks, creates the handler and opens the
 * connection; every later read skips the lock and returns the same object, whose GOPUBCONNECTION
 * is that connection until Dispose closes it.
 */
using System;
using System.Data.OleDb;
using System.Configuration;

namespace CyviVo.Web
{
    public sealed class DatabaseHandler : IDisposable
    {
        private static volatile DatabaseHandler _instance;
        private static object _syncRoot = new Object();

        private static OleDbConnection _prodGoPubConnection;


        public static DatabaseHandler Instance {
            get
            {
                if (_instance == null)
                {
                    lock (_syncRoot)
                    {
                        if (_instance == null)
                        {
                            // The trace line is written only on the path that creates the handler,
                            // just before the connection is opened, so it marks each creation
                            // attempt.
                            TimeTrace1.WriteLine("en conn");
                            _instance = new DatabaseHandler();
                           
                        }
                    }
                }
                return _instance;
            }
        }

        private DatabaseHandler()
        {

            string GETConnStr = ConfigurationManager.ConnectionStrings["cyvivo_oracle"].ConnectionString;
            _prodGoPubConnection = new OleDbConnection(GETConnStr);
            _prodGoPubConnection.Open();
            
        }

        public void Dispose()
        {
            _prodGoPubConnection.Close();
            _prodGoPubConnection.Dispose();
        }

        public OleDbConnection GOPUBCONNECTION
        {
            get
            {
                  return _prodGoPubConnection;
              
            }
        }
    }
}
