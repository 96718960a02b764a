/*
 * Checks clsBaseDatos against both connection kinds, DSN and DAT, plus MySQL and SQL Server
 * strings that reach no server. It covers TestConexion answering "S" or "N", ConexionBD switching
 * the database, ejecuta reporting success or failure through its result and mensaje, and the reads
 * done by datatableBD and stringValor.
 */
using System.Net;
using System.Net.Sockets;
using RenmeNex.Clases;
using Xunit;

namespace RenmeNex.Tests
{
    public class BaseDatosTests
    {
        [Theory]
        [InlineData("DSN")]
        [InlineData("DAT")]
        public void TestConexion_answers_S_when_the_server_answers(string tipo)
        {
            var bd = Bd.Usa(tipo);
            Assert.Equal("S", bd.TestConexion());
            Assert.Equal("1", bd.stringValor("SELECT 1"));
        }

        [Theory]
        [InlineData("Database=renmenex;Server=127.0.0.1;Port={0};Uid=renmenex;Pwd=x;Connection Timeout=3", "MySQLNew")]
        [InlineData("Server=127.0.0.1,{0};Database=renmenex;User Id=sa;Password=x;Connect Timeout=3", "MSSQL")]
        public void TestConexion_answers_N_when_no_server_listens(string cadena, string tipo)
        {
            // Binding to port 0 lets the system pick a free port, and stopping the listener frees
            // it again. The connection then finds nothing listening and is refused quickly; the
            // short timeout in the string bounds any wait.
            var libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            int puerto = ((IPEndPoint)libre.LocalEndpoint).Port;
            libre.Stop();
            clsBaseDatos.cxnBD = string.Format(cadena, puerto);
            var bd = new clsBaseDatos();
            // The constructor derives TipoBaseDatos from the string alone: the Port= form gives
            // "MySQLNew" and the Server=host,port form gives "MSSQL".
            Assert.Equal(tipo, clsBaseDatos.TipoBaseDatos);
            Assert.Equal("N", bd.TestConexion());
        }

        [Fact]
        public void ConexionBD_points_the_ODBC_connection_elsewhere()
        {
            var bd = Bd.Usa("DSN");
            Assert.Equal("renmenex", bd.stringValor("SELECT DATABASE()"));
            // Adding Database= to the string changes the database on the same instance, so later
            // reads run against information_schema.
            bd.ConexionBD(Bd.Cadena("DSN") + ";Database=information_schema");
            Assert.Equal("information_schema", bd.stringValor("SELECT DATABASE()"));
        }

        [Theory]
        [InlineData("DSN")]
        [InlineData("DAT")]
        public void ejecuta_runs_a_statement_and_reports_a_failing_one(string tipo)
        {
            var bd = Bd.Usa(tipo);
            // mensaje is passed as the assertion text so a failure shows the database's reason.
            Assert.True(bd.ejecuta("INSERT INTO tblStatusDoc (COD_STS, DES_STS) VALUES (6, 'PENDIENTE')"), bd.mensaje);
            Assert.Equal("PENDIENTE", bd.stringValor("SELECT DES_STS FROM tblStatusDoc WHERE COD_STS = 6"));

            Assert.False(bd.ejecuta("INSERT INTO tblNoExiste VALUES (1)"));
            // On failure, mensaje holds the server's error, which names the table, rather than
            // echoing the statement.
            Assert.Contains("tblnoexiste", bd.mensaje.ToLower());
            Assert.NotEqual("INSERT INTO tblNoExiste VALUES (1)", bd.mensaje);

            // An empty statement also returns false.
            Assert.False(bd.ejecuta(""));
        }

        [Theory]
        [InlineData("DSN")]
        [InlineData("DAT")]
        public void datatableBD_and_stringValor_read_the_rows(string tipo)
        {
            var bd = Bd.Usa(tipo);
            Bd.Inserta("INSERT INTO tblVendedores (COD_VEN, NOM_VEN) VALUES (@p0, @p1), (@p2, @p3)", "V1", "Ana", "V2", "Luis");

            var datos = bd.datatableBD("SELECT COD_VEN, NOM_VEN FROM tblVendedores ORDER BY COD_VEN");
            Assert.Equal(2, datos.Rows.Count);
            Assert.Equal("Ana", datos.Rows[0]["NOM_VEN"]);
            // With two rows ordered V1, V2, stringValor gives "Luis", the value from the last row,
            // not the first.
            Assert.Equal("Luis", bd.stringValor("SELECT NOM_VEN FROM tblVendedores ORDER BY COD_VEN"));
            // No matching row gives an empty string, not null.
            Assert.Equal("", bd.stringValor("SELECT NOM_VEN FROM tblVendedores WHERE COD_VEN = 'V9'"));
        }
    }
}
