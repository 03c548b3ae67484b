using System;
using Microsoft.AnalysisServices.AdomdClient;

namespace Syncfusion.Dashboard.Base.Engine
{
    /// <summary>
    /// A cube of an Analysis Services data source: its name, and its dimensions and measures as
    /// the server describes them (read once, over a connection the engine keeps open while the
    /// cube's description is in use).
    /// </summary>
    public class CubeEngine : IDisposable
    {
        private AdomdConnection connection;

        private CubeDef cubeSchema;

        public CubeEngine(string connectionString)
        {
            this.ConnectionString = connectionString;
        }

        public string ConnectionString { get; private set; }

        /// <summary>Gets or sets the name of the cube.</summary>
        public string CubeName { get; set; }

        /// <summary>Gets the description of the cube: its dimensions, their hierarchies and levels, and its measures.</summary>
        public CubeDef CubeSchema
        {
            get
            {
                if (this.cubeSchema == null || this.cubeSchema.Name != this.CubeName)
                {
                    if (this.connection == null)
                    {
                        this.connection = new AdomdConnection(this.ConnectionString);
                        this.connection.Open();
                    }

                    this.cubeSchema = this.connection.Cubes[this.CubeName];
                }

                return this.cubeSchema;
            }
        }

        public void Dispose()
        {
            if (this.connection != null)
            {
                this.connection.Dispose();
                this.connection = null;
            }
        }
    }
}
