// Stand-in for the Analysis Services management library's Server and Database (AMO is not served on
// any registry). Written from the connection switcher's calls: Connect opens the server through the
// served ADOMD.NET client and reads its databases (catalogs). Core.Server is the base type that the
// designer's connection test declares.
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.AnalysisServices.AdomdClient;

namespace Microsoft.AnalysisServices
{
    /// <summary>An Analysis Services server.</summary>
    public class Server : Core.Server, IDisposable
    {
        private AdomdConnection connection;

        /// <summary>Gets the server's databases, read when it connects.</summary>
        public List<Database> Databases { get; } = new List<Database>();

        /// <summary>Gets a value indicating whether the server is connected.</summary>
        public bool Connected => this.connection != null && this.connection.State == ConnectionState.Open;

        /// <summary>Connects to the server that the connection string names.</summary>
        /// <param name="connectionString">The connection string.</param>
        public override void Connect(string connectionString)
        {
            this.Disconnect();
            this.connection = new AdomdConnection(connectionString);
            this.connection.Open();
            this.Databases.Clear();
            foreach (DataRow row in this.connection.GetSchemaDataSet("DBSCHEMA_CATALOGS", null).Tables[0].Rows)
            {
                this.Databases.Add(new Database { Name = Convert.ToString(row["CATALOG_NAME"]) });
            }
        }

        /// <summary>Closes the connection.</summary>
        public void Disconnect()
        {
            this.connection?.Close();
            this.connection = null;
        }

        /// <inheritdoc />
        public void Dispose() => this.Disconnect();
    }

    /// <summary>A database of the server.</summary>
    public class Database
    {
        /// <summary>Gets or sets the database's name.</summary>
        public string Name { get; set; }

        /// <inheritdoc />
        public override string ToString() => this.Name;
    }
}

namespace Microsoft.AnalysisServices.Core
{
    /// <summary>The base of an Analysis Services server.</summary>
    public abstract class Server
    {
        /// <summary>Connects to the server that the connection string names.</summary>
        /// <param name="connectionString">The connection string.</param>
        public abstract void Connect(string connectionString);
    }
}
