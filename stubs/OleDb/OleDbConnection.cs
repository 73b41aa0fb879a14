// Stand-in: Mono's System.Data.OleDb throws NotImplementedException, so this small
// System.Data.OleDb.OleDbConnection (only the members the database handlers call) hands each call
// on to a PostgreSQL server through Npgsql. Its connection string is an Npgsql one.
extern alias sysdata;

using System;
using Npgsql;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        private NpgsqlConnection _connection;

        public OleDbConnection(string connectionString)
        {
            _connection = new NpgsqlConnection(connectionString);
        }

        public sysdata::System.Data.ConnectionState State
        {
            get { return _connection.State; }
        }

        public void Open()
        {
            _connection.Open();
        }

        public void Close()
        {
            _connection.Close();
        }

        public void Dispose()
        {
            _connection.Dispose();
        }
    }
}
