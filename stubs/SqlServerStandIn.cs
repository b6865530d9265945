// Stand-in for SQL Server, which can't be had here: runs EF6's own T-SQL on a SQLite file through Microsoft.Data.Sqlite.
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.Interception;
using System.Data.Entity.SqlServer;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

public class StandInConfiguration : DbConfiguration, IDbConnectionFactory
{
    public StandInConfiguration()
    {
        SetDefaultConnectionFactory(this);
        SetProviderFactory("Microsoft.Data.Sqlite", SqliteFactory.Instance);
        SetProviderServices("Microsoft.Data.Sqlite", new Services());
        AddInterceptor(new Translator());
    }

    public DbConnection CreateConnection(string connectionString) => new SqliteConnection(connectionString);

    // A fresh database from KonobaLib.sql beside the program; procedures are kept with their parameters made {0}, {1}...
    public static void CreateDatabase(string file)
    {
        File.Delete(file);
        using var connection = new SqliteConnection("Data Source=" + file);
        connection.Open();
        Command(connection, "CREATE TABLE StandInProcedures (Name, Body)").ExecuteNonQuery();
        var script = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "KonobaLib.sql")).Replace("IDENTITY PRIMARY KEY", "PRIMARY KEY AUTOINCREMENT");
        foreach (var batch in Regex.Split(Translate(script), @"^GO\s*$", RegexOptions.Multiline))
        {
            var procedure = Regex.Match(batch, @"CREATE PROCEDURE \[?(\w+)\]?(.*?)\sAS\s(.*)", RegexOptions.Singleline);
            var (body, parameters) = (procedure.Groups[3].Value, Regex.Matches(procedure.Groups[2].Value, @"@\w+"));
            for (int i = 0; i < parameters.Count; i++)
                body = body.Replace(parameters[i].Value, "{" + i + "}");
            Command(connection, procedure.Success ? "INSERT INTO StandInProcedures VALUES (@0, @1)" : batch, procedure.Groups[1].Value, body).ExecuteNonQuery();
        }
    }

    internal static SqliteCommand Command(DbConnection connection, string sql, params string[] values)
    {
        var command = new SqliteCommand(sql, (SqliteConnection)connection);
        for (int i = 0; i < values.Length; i++)
            command.Parameters.AddWithValue("@" + i, values[i]);
        return command;
    }

    internal static string Translate(string sql) => Regex.Replace(sql.Replace("[dbo].", "").Replace("INSERT [", "INSERT INTO [")
        .Replace("@@ROWCOUNT", "changes()").Replace("scope_identity()", "last_insert_rowid()"), @"\)\nSELECT", ");\nSELECT");
}

class Services : DbProviderServices
{
    protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest manifest, DbCommandTree tree) => new Definition(SqlProviderServices.Instance.CreateCommandDefinition(tree));
    /// <summary>
    /// Fixed at 2008 here, whereas SqlProviderServices reads the token from the connected server's
    /// version.
    /// </summary>
    protected override string GetDbProviderManifestToken(DbConnection connection) => "2008";
    protected override DbProviderManifest GetDbProviderManifest(string token) => SqlProviderServices.Instance.GetProviderManifest(token);
}

class Definition(DbCommandDefinition definition) : DbCommandDefinition
{
    public override DbCommand CreateCommand()
    {
        var sql = definition.CreateCommand();
        var command = new SqliteCommand(sql.CommandText);
        foreach (DbParameter parameter in sql.Parameters)
            command.Parameters.AddWithValue(parameter.ParameterName, parameter.Value);
        return command;
    }
}

class Translator : DbCommandInterceptor
{
    public override void NonQueryExecuting(DbCommand command, DbCommandInterceptionContext<int> context) => Rewrite(command);
    public override void ReaderExecuting(DbCommand command, DbCommandInterceptionContext<DbDataReader> context) => Rewrite(command);

    // EXEC fills a kept procedure's {0}, {1}... with its arguments.
    static void Rewrite(DbCommand command)
    {
        var exec = Regex.Match(command.CommandText, @"^EXEC (?:dbo\.)?(\w+) ?(.*)");
        if (exec.Success)
        {
            var body = StandInConfiguration.Command(command.Connection, "SELECT Body FROM StandInProcedures WHERE Name = @0", exec.Groups[1].Value).ExecuteScalar();
            // Unlike SQL Server, no arguments are bound: each comma-separated piece of the EXEC
            // text, spaces kept, is pasted over {0}, {1}... in order.
            command.CommandText = string.Format((string)body, exec.Groups[2].Value.Split(','));
        }
        command.CommandText = StandInConfiguration.Translate(command.CommandText);
    }
}
