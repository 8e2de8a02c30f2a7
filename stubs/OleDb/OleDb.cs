// Sostituto (stand-in) di System.Data.OleDb per Mono: l'OleDb di Mono non è implementato e il
// motore Jet non esiste qui. Contiene solo ciò che chiama il DAL e passa ogni query, invariata,
// a SQLite tramite Mono.Data.Sqlite. Il percorso "Data Source" della stringa di connessione è il
// file SQLite (le "\" lette come "/"); se il file manca lo crea dal file .sql con lo stesso nome.
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        internal SqliteConnection Connessione;

        public string ConnectionString { get; set; }

        public void Open()
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = ConnectionString;
            string file = builder["Data Source"].ToString().Replace('\\', '/');
            bool nuovo = !File.Exists(file);

            Connessione = new SqliteConnection("Data Source=" + file);
            Connessione.Open();

            string schema = Path.ChangeExtension(file, ".sql");
            if (nuovo && File.Exists(schema))
            {
                using (SqliteCommand command = new SqliteCommand(File.ReadAllText(schema), Connessione))
                {
                    command.ExecuteNonQuery();
                }
            }
        }

        public void Dispose()
        {
            if (Connessione != null)
                Connessione.Dispose();
        }
    }

    public class OleDbCommand
    {
        private readonly string query;
        private readonly OleDbConnection connection;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            this.query = cmdText;
            this.connection = connection;
        }

        internal SqliteCommand Sqlite()
        {
            return new SqliteCommand(query, connection.Connessione);
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = Sqlite())
            {
                return command.ExecuteNonQuery();
            }
        }
    }

    public class OleDbDataAdapter
    {
        public OleDbCommand SelectCommand { get; set; }

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public int Fill(DataTable dataTable)
        {
            using (SqliteCommand command = SelectCommand.Sqlite())
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(command))
            {
                return adapter.Fill(dataTable);
            }
        }
    }
}
