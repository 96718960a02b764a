/*
 * Runs SQL text against one of three back ends, chosen from the static connection string cxnBD: an
 * ODBC connection, a MySqlConnection or a SqlConnection. The constructor reads the first three
 * letters of cxnBD and sets TipoBaseDatos and the matching static connection, so cxnBD must be set
 * before any instance is made, and every instance then shares those connections. ejecuta,
 * datatableBD and stringValor branch on TipoBaseDatos. The "MySQLNew" path hands off to private
 * methods that open a new MySqlConnection per call, while the other two paths open and close the
 * shared connection around each command. Failures mostly come back as false, an empty string or an
 * empty table, with the details in mensaje.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;


namespace RenmeNex.Clases
{
    class clsBaseDatos
    {
        internal clsBaseDatos()
        {
            // An empty cxnBD leaves TipoBaseDatos and the connections as they were, and so does
            // any prefix other than the three below. Because TipoBaseDatos is static, it then
            // keeps the value set by an earlier instance. Example: "Server=..." gives "SER" and
            // selects MSSQL.
            if (cxnBD.Length > 0)
            {
                switch (cxnBD.Substring(0, 3).ToUpper())
                {
                    case "DSN":
                        conexionMySQL.ConnectionString = cxnBD;
                        TipoBaseDatos = "MySQL";
                        break;
                    case "DAT":
                        cxnMySQL.ConnectionString = cxnBD;
                        TipoBaseDatos = "MySQLNew";
                        break;
                    case "SER":
                        TipoBaseDatos = "MSSQL";
                        conexionMSSQL.ConnectionString = cxnBD;
                        break;
                }
            }
        }

        /// <summary>
        /// ejecuta, and the non-"MySQLNew" paths of datatableBD and stringValor, store the
        /// statement here. Failures in ejecuta and in the MySqlConnection table read overwrite it
        /// with the error text.
        /// </summary>
        internal string mensaje;
        /// <summary>
        /// Filled by ConexionBD with the database name that the ODBC connection reports.
        /// </summary>
        private string sNombreBD;
        /// <summary>
        /// These are static, so all instances share the three connections, and each constructor
        /// call rewrites the ConnectionString of the selected one. Methods use just the one that
        /// TipoBaseDatos picks.
        /// </summary>
        private static DbConnection conexionMySQL = new OdbcConnection();
        private static MySqlConnection cxnMySQL = new MySqlConnection();
        private static SqlConnection conexionMSSQL = new SqlConnection();

        /// <summary>
        /// Must be set before the first clsBaseDatos is constructed; the constructor reads it on
        /// every construction.
        /// </summary>
        internal static string cxnBD = "";
        /// <summary>
        /// Holds "MySQL", "MySQLNew" or "MSSQL" once a constructor has matched a prefix;
        /// clsFunciones.Escapa also reads it.
        /// </summary>
        internal static string TipoBaseDatos = "";

        /// <summary>
        /// Replaces the shared ODBC connection with a new one on the given string and opens it just
        /// long enough to read its database name into sNombreBD. Any failure is swallowed, and
        /// TipoBaseDatos is not changed.
        /// </summary>
        internal void ConexionBD(string conexion)
        {
            conexionMySQL = null;
            DbProviderFactory proveedor = DbProviderFactories.GetFactory("System.Data.Odbc");
            conexionMySQL = proveedor.CreateConnection();
            conexionMySQL.ConnectionString = conexion;
            try
            {
                conexionMySQL.Open();
                this.sNombreBD = conexionMySQL.Database;
                conexionMySQL.Close();
            }
            catch (Exception ex)
            {
                conexionMySQL.Close();
            }
        }

        /// <summary>
        /// Returns "S" when open and close succeed and "N" on any exception.
        /// </summary>
        internal string TestConexion()
        {
            try
            {
                abreConexion();
                // For "MySQLNew" the test connection is already closed when abreConexion returns,
                // and cerrarConexion has no case for that type.
                cerrarConexion();
            }
            catch (Exception exe)
            {
                return "N";
            }
            return "S";
        }

        /// <summary>
        /// Polls every 500 ms until the state reads Open, blocking the calling thread. For
        /// "MySQLNew" only TestConexion comes here; its other methods open their own connections
        /// from the shared string, so it opens and closes a copy: an opened MySqlConnection drops
        /// the password from its string.
        /// </summary>
        private void abreConexion()
        {
            // An unset or unmatched TipoBaseDatos matches no case and opens nothing.
            switch (TipoBaseDatos)
            {
                case "MySQLNew":
                    using (MySqlConnection prueba = new MySqlConnection(cxnMySQL.ConnectionString))
                        prueba.Open();
                    break;
                case "MySQL":
                    conexionMySQL.Open();
                    while (conexionMySQL.State != ConnectionState.Open)
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                    break;
                case "MSSQL":
                    conexionMSSQL.Open();
                    while (conexionMSSQL.State != ConnectionState.Open)
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                    break;
            }              
        }

        /// <summary>
        /// Closes the two shared connections, polling until they report Closed. There is no
        /// "MySQLNew" case because those connections are closed by the method that opened them.
        /// </summary>
        private void cerrarConexion()
        {
            switch (TipoBaseDatos)
            {
                case "MySQL":
                    conexionMySQL.Close();
                    while (conexionMySQL.State != ConnectionState.Closed)
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                    break;
                case "MSSQL":
                    conexionMSSQL.Close();
                    while (conexionMSSQL.State != ConnectionState.Closed)
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                    break;
            }
        }

        /// <summary>
        /// Ejecuta sentencias SQL al Servidor.
        /// </summary>
        /// <param name="cadena"></param>
        /// <returns></returns>
        internal bool ejecuta(string cadena)
        {
            // mensaje starts out holding the statement, so it still holds it after a success. An
            // empty cadena returns false without touching any connection.
            mensaje = cadena;
            bool pasa = false;
            if (cadena.Length > 0)
            {
                if (TipoBaseDatos == "MySQLNew")
                {
                    pasa = Guarda(cadena);
                }
                else
                {
                    // Reaching this branch needs TipoBaseDatos to be "MySQL" or "MSSQL" so that
                    // comando gets created from a connection.
                    DbCommand comando = null;
                    switch (TipoBaseDatos)
                    {
                        case "MySQL":
                            comando = conexionMySQL.CreateCommand();
                            break;
                        case "MSSQL":
                            comando = conexionMSSQL.CreateCommand();
                            break;
                    }
                    comando.CommandText = cadena;
                    try
                    {
                        abreConexion();
                        comando.ExecuteNonQuery();
                        pasa = true;
                    }
                    catch (Exception exe)
                    {
                        // InnerException is concatenated through ToString, so a null one leaves an
                        // empty gap, as in "msg ---  --- UPDATE ...".
                        mensaje = exe.Message + " --- " + exe.InnerException + " --- " + cadena;
                        pasa = false;
                    }
                    finally
                    {
                        // Runs after success and failure alike, so the shared connection is closed
                        // before the next call reuses it.
                        cerrarConexion();
                    }
                }
            }
            return pasa;
        }

        /// <summary>
        /// Convierte los datos a un Datatable
        /// </summary>
        /// <param name="sentencia"></param>
        /// <returns></returns>
        internal DataTable datatableBD(string sentencia)
        {
            // On the "MySQLNew" path errors give an empty table and put the error in mensaje. On
            // the other paths exceptions from Fill reach the caller.
            if (TipoBaseDatos == "MySQLNew")
            {
                return DatosDataTableMysql(sentencia);
            }
            else
            {
                mensaje = sentencia;
                DbDataAdapter adaptador;
                // Builds the provider invariant name: "MySQL" gives "System.Data.Odbc" and "MSSQL"
                // gives "System.Data.SqlClient".
                string driver = "System.Data.";
                switch (TipoBaseDatos)
                {
                    case "MySQL":
                        driver += "Odbc";
                        break;
                    case "MSSQL":
                        driver += "SqlClient";
                        break;
                }
                DbProviderFactory proveedor = DbProviderFactories.GetFactory(driver);
                DbCommand comando = proveedor.CreateCommand();
                comando.CommandText = sentencia;
                switch (TipoBaseDatos)
                {
                    case "MySQL":
                        comando.Connection = conexionMySQL;
                        break;
                    case "MSSQL":
                        comando.Connection = conexionMSSQL;
                        break;
                }
                adaptador = proveedor.CreateDataAdapter();
                adaptador.SelectCommand = comando;
                System.Data.DataTable datos = new DataTable();
                // The shared connection is not opened here, because Fill opens a closed connection
                // itself and closes it again when done.
                adaptador.Fill(datos);
                return datos;
            }
        }

        /// <summary>
        /// Regresa un unico registro de las sentencias de Sql.
        /// </summary>
        /// <param name="sentencia"></param>
        /// <returns></returns>
        internal string stringValor(string sentencia)
        {
            // Returns the first column of the last row read, or "" when there are no rows or the
            // query fails.
            if (TipoBaseDatos == "MySQLNew")
            {
                return stringMy(sentencia);
            }
            else
            {
                mensaje = sentencia;
                DbDataReader objReader;
                DbCommand comando = null;
                switch (TipoBaseDatos)
                {
                    case "MySQL":
                        comando = conexionMySQL.CreateCommand();
                        break;
                    case "MSSQL":
                        comando = conexionMSSQL.CreateCommand();
                        break;
                }
                comando.CommandText = sentencia;
                string cadena = "";
                try
                {
                    abreConexion();
                    objReader = comando.ExecuteReader();
                    // Each Read overwrites cadena, so rows "A" then "B" give "B". A DBNull value
                    // gives "".
                    while (objReader.Read())
                    {
                        cadena = objReader.GetValue(0).ToString();
                    }
                }
                catch (Exception exe)
                {
                    // The error is swallowed, and mensaje keeps the statement stored above.
                    cadena = "";
                }
                finally
                {
                    cerrarConexion();
                }
                return cadena;
            }
        }

        /// <summary>
        /// Each call opens a fresh MySqlConnection from the shared string. On any error the table
        /// comes back empty or only partly loaded, and mensaje holds the error and the statement.
        /// </summary>
        private System.Data.DataTable DatosDataTableMysql(string sentencia)
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            try
            {
                using (MySqlConnection objMcnx = new MySqlConnection(cxnMySQL.ConnectionString))
                {
                    if (objMcnx.State == ConnectionState.Closed)
                    {
                        objMcnx.Open();
                        while (objMcnx.State != ConnectionState.Open)
                        {
                            System.Threading.Thread.Sleep(500);
                        }
                    }
                    MySqlCommand objComm = new MySqlCommand(sentencia, objMcnx);
                    objComm.CommandType = CommandType.Text;
                    // A CommandTimeout of 0 lets the query run with no time limit.
                    objComm.CommandTimeout = 0;
                    MySqlDataReader objReader = objComm.ExecuteReader();
                    // Load reads every row into dt before the connection is closed below.
                    dt.Load(objReader);
                    if (objMcnx.State == ConnectionState.Open)
                    {
                        objMcnx.Close();
                        while (objMcnx.State != ConnectionState.Closed)
                        {
                            System.Threading.Thread.Sleep(500);
                        }
                    }
                    objMcnx.Dispose();
                }
            }
            catch (Exception ex)
            {
                mensaje = ex.Message + " --- " + ex.InnerException + " --- " + sentencia;
            }
            return dt;
        }

        /// <summary>
        /// The "MySQLNew" form of stringValor: it gives the same last-row, first-column result, and
        /// it swallows any error without touching mensaje.
        /// </summary>
        private string stringMy(string sentencia)
        {
            string cadena = "";
            try
            {
                using (MySqlConnection objMcnx = new MySqlConnection(cxnMySQL.ConnectionString))
                {
                    if (objMcnx.State == ConnectionState.Closed)
                    {
                        objMcnx.Open();
                        while (objMcnx.State != ConnectionState.Open)
                        {
                            System.Threading.Thread.Sleep(500);
                        }
                    }
                    MySqlCommand objComm = new MySqlCommand(sentencia, objMcnx);
                    objComm.CommandType = CommandType.Text;
                    objComm.CommandTimeout = 0;
                    MySqlDataReader objReader = objComm.ExecuteReader();
                    while (objReader.Read())
                    {
                        cadena = objReader.GetValue(0).ToString();
                    }
                    if (objMcnx.State == ConnectionState.Open)
                    {
                        objMcnx.Close();
                        while (objMcnx.State != ConnectionState.Closed)
                        {
                            System.Threading.Thread.Sleep(500);
                        }
                    }
                    objMcnx.Dispose();
                }
            }
            catch (Exception ex)
            {

            }
            return cadena;
        }


        /// <summary>
        /// Runs the statement for the "MySQLNew" path of ejecuta. pasa becomes true whenever no
        /// exception is thrown, and no affected-row count is checked.
        /// </summary>
        private Boolean Guarda(string sentencia)
        {
            bool pasa = false;
            try
            {
                using (MySqlConnection objMcnx = new MySqlConnection(cxnMySQL.ConnectionString))
                {
                    if (objMcnx.State == ConnectionState.Closed)
                    {
                        objMcnx.Open();
                        while (objMcnx.State != ConnectionState.Open)
                        {
                            System.Threading.Thread.Sleep(500);
                        }
                    }
                    MySqlCommand objComm = new MySqlCommand(sentencia, objMcnx);
                    objComm.CommandType = CommandType.Text;
                    objComm.ExecuteReader();
                    if (objMcnx.State == ConnectionState.Open)
                    {
                        objMcnx.Close();
                        while (objMcnx.State != ConnectionState.Closed)
                        {
                            System.Threading.Thread.Sleep(500);
                        }
                    }
                    // ClearPool empties the pool for this connection string, so the next open on
                    // it builds a new physical connection.
                    MySqlConnection.ClearPool(objMcnx);
                }
                pasa = true;
            }
            catch (Exception ex)
            {
                // Overwrites the statement that ejecuta put in mensaje, using the same three-part
                // format as ejecuta's other paths.
                mensaje = ex.Message + " --- " + ex.InnerException + " --- " + sentencia;
                pasa = false;
            }
            return pasa;
        }
    }
}
