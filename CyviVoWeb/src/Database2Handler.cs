/*
 * Keeps one OLE DB connection, opened from the "Cyvivo_Oracle2" connection string in the
 * application configuration, for the whole process. The first Instance read runs the private
 * constructor under a lock; later reads return the same handler, and GOPUB2CONNECTION hands every
 * caller that one connection.
 */
using System;
using System.Data.OleDb;
using System.Configuration;

namespace CyviVo.Web
{
    public sealed class Database2Handler : IDisposable
    {
        private static volatile Database2Handler _instance;
        private static object _syncRoot = new Object();
        
        private static OleDbConnection _prodGoPub2Connection;


        public static Database2Handler Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_syncRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new Database2Handler();
                        }
                    }
                }
                return _instance;
            }
        }

        private Database2Handler()
        {
            string GETConn2Str = ConfigurationManager.ConnectionStrings["Cyvivo_Oracle2"].ConnectionString;
            _prodGoPub2Connection = new OleDbConnection(GETConn2Str);
            // If Open throws, the exception leaves Instance and _instance stays null, so the next
            // read tries to connect again.
            _prodGoPub2Connection.Open();
        }

        public void Dispose()
        {
            _prodGoPub2Connection.Close();
            _prodGoPub2Connection.Dispose();
        }

        public OleDbConnection GOPUB2CONNECTION
        {
            get
            {
                  return(_prodGoPub2Connection);
               
            }
        }
    }
}
