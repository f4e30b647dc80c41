using System;
using System.Data.SqlClient;

namespace TALTERIA.CRM.Core
{
    /// <summary>
    /// Parts of a database connection string: set it, change the database, read it back.
    /// </summary>
    public class DatabaseConnection
    {
        private SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();

        /// <summary>
        /// Takes the parts of the connection string
        /// </summary>
        public void SetConnectionString(string connectionString)
        {
            builder = new SqlConnectionStringBuilder(connectionString);
        }

        /// <summary>
        /// Name of the database (initial catalog)
        /// </summary>
        public string Database
        {
            get { return builder.InitialCatalog; }
            set { builder.InitialCatalog = value; }
        }

        /// <summary>
        /// Connection string made of the parts
        /// </summary>
        public string GetConnectionString()
        {
            return builder.ConnectionString;
        }
    }
}
