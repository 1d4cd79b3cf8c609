// Stand-in for the commercial Devart dotConnect for MySQL (Devart.Data.MySql): the members g!Tools
// calls, handed on to MySqlConnector. Connection strings keep Devart's "User Id=..;Password=..;
// Host=..;Database=.." form, which MySqlConnector reads as it is.

using System;
using System.Data;

namespace Devart.Data.MySql
{
    public class MySqlConnection : IDisposable
    {
        internal readonly MySqlConnector.MySqlConnection Inner = new MySqlConnector.MySqlConnection();
        private string connectionString = "";

        public string Name { get; set; }

        // Kept as given: MySqlConnector drops the password from its own copy once the connection opens.
        public string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value ?? ""; Inner.ConnectionString = connectionString; }
        }

        public ConnectionState State => Inner.State;

        public void Open() => Inner.Open();

        public void Close() => Inner.Close();

        public MySqlCommand CreateCommand() => new MySqlCommand(this);

        public void Dispose() => Inner.Dispose();
    }

    public class MySqlCommand : IDisposable
    {
        private readonly MySqlConnector.MySqlCommand inner = new MySqlConnector.MySqlCommand();

        internal MySqlCommand(MySqlConnection connection)
        {
            inner.Connection = connection.Inner;
        }

        public string CommandText
        {
            get { return inner.CommandText; }
            set { inner.CommandText = value; }
        }

        public MySqlParameterCollection Parameters => new MySqlParameterCollection(inner.Parameters);

        public MySqlDataReader ExecuteReader() => new MySqlDataReader(inner.ExecuteReader());

        public int ExecuteNonQuery() => inner.ExecuteNonQuery();

        public void Dispose() => inner.Dispose();
    }

    /// <summary>The command's parameters, named "@name" in the SQL.</summary>
    public class MySqlParameterCollection
    {
        private readonly MySqlConnector.MySqlParameterCollection inner;

        internal MySqlParameterCollection(MySqlConnector.MySqlParameterCollection parameters)
        {
            inner = parameters;
        }

        public void AddWithValue(string name, object value) => inner.AddWithValue(name, value);
    }

    public class MySqlDataReader : IDisposable
    {
        private readonly MySqlConnector.MySqlDataReader inner;

        internal MySqlDataReader(MySqlConnector.MySqlDataReader reader)
        {
            inner = reader;
        }

        public bool Read() => inner.Read();

        /// <summary>The value of the named column: Int32 for INT, String for text, DBNull for NULL.</summary>
        public object GetValue(string name) => inner.GetValue(inner.GetOrdinal(name));

        public void Dispose() => inner.Dispose();
    }
}
