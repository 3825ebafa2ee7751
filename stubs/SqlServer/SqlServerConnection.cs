// Stand-in for the SQL Server that the programs' connection-string settings name: a
// DbConnection handed to LINQ to SQL that opens PostgreSQL through Npgsql instead and passes on
// the statements LINQ to SQL writes, turned into PostgreSQL's dialect.
namespace SqlServer
{
    using System.Data;
    using System.Data.Common;
    using System.Text.RegularExpressions;
    using Npgsql;

    public class SqlServerConnection : DbConnection
    {
        private readonly NpgsqlConnection inner = new NpgsqlConnection();
        private string connectionString;

        public SqlServerConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Takes the SQL Server keys (Data Source, Initial Catalog, User ID, Password); any
        /// instance name after a backslash and every other key are left out.
        /// </summary>
        public override string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value;
                var sql = new DbConnectionStringBuilder { ConnectionString = value };
                var pg = new NpgsqlConnectionStringBuilder();
                object v;
                if (sql.TryGetValue("Data Source", out v)) pg.Host = v.ToString().Split('\\')[0];
                if (sql.TryGetValue("Initial Catalog", out v)) pg.Database = v.ToString();
                if (sql.TryGetValue("User ID", out v)) pg.Username = v.ToString();
                if (sql.TryGetValue("Password", out v)) pg.Password = v.ToString();
                inner.ConnectionString = pg.ConnectionString;
            }
        }

        public override string Database { get { return inner.Database; } }
        public override string DataSource { get { return inner.DataSource; } }
        public override string ServerVersion { get { return inner.ServerVersion; } }
        public override ConnectionState State { get { return inner.State; } }
        public override void ChangeDatabase(string databaseName) { inner.ChangeDatabase(databaseName); }
        public override void Open() { inner.Open(); }
        public override void Close() { inner.Close(); }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return inner.BeginTransaction(isolationLevel);
        }

        protected override DbCommand CreateDbCommand()
        {
            return new SqlServerCommand(inner.CreateCommand(), this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public class SqlServerCommand : DbCommand
    {
        private static readonly Regex Brackets = new Regex(@"\[([^\]]*)\]");
        private static readonly Regex Top = new Regex(@"^\s*SELECT\s+TOP\s*\(?\s*(\d+)\s*\)?", RegexOptions.IgnoreCase);
        private static readonly Regex ConvertCall = new Regex(@"CONVERT\((\w+)(\([\w,\s]+\))?\s*,", RegexOptions.IgnoreCase);
        private readonly NpgsqlCommand inner;
        private DbConnection connection;
        private string commandText;

        public SqlServerCommand(NpgsqlCommand inner, DbConnection connection)
        {
            this.inner = inner;
            this.connection = connection;
        }

        /// <summary>
        /// Keeps the text as written and hands PostgreSQL its translation: [name] becomes "name"
        /// and a leading SELECT TOP (n) becomes a LIMIT n at the end.
        /// </summary>
        public override string CommandText
        {
            get { return commandText; }
            set
            {
                commandText = value;
                string text = Convert(Brackets.Replace(value ?? "", "\"$1\""));
                Match top = Top.Match(text);
                if (top.Success)
                {
                    text = "SELECT" + text.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
                }
                inner.CommandText = text;
            }
        }

        /// <summary>
        /// Turns each CONVERT(type,expression) into CAST(expression AS type), with SQL Server's
        /// (MAX) text types as PostgreSQL's text.
        /// </summary>
        private static string Convert(string text)
        {
            Match convert;
            while ((convert = ConvertCall.Match(text)).Success)
            {
                int depth = 1, end = convert.Index + convert.Length;
                while (depth > 0)
                {
                    if (text[end] == '(') depth++;
                    if (text[end] == ')') depth--;
                    end++;
                }
                string type = convert.Groups[2].Value.ToUpperInvariant() == "(MAX)" ? "text" : convert.Groups[1].Value + convert.Groups[2].Value;
                string expression = text.Substring(convert.Index + convert.Length, end - 1 - convert.Index - convert.Length);
                text = text.Substring(0, convert.Index) + "CAST(" + expression + " AS " + type + ")" + text.Substring(end);
            }
            return text;
        }

        public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return inner.CommandType; } set { inner.CommandType = value; } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get { return inner.UpdatedRowSource; } set { inner.UpdatedRowSource = value; } }
        protected override DbConnection DbConnection { get { return connection; } set { connection = value; } }
        protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }
        protected override DbTransaction DbTransaction { get { return inner.Transaction; } set { inner.Transaction = (NpgsqlTransaction)value; } }
        public override void Cancel() { inner.Cancel(); }
        public override void Prepare() { inner.Prepare(); }
        public override int ExecuteNonQuery() { return inner.ExecuteNonQuery(); }
        public override object ExecuteScalar() { return inner.ExecuteScalar(); }
        protected override DbParameter CreateDbParameter() { return inner.CreateParameter(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return inner.ExecuteReader(behavior); }
    }
}
