using System;
using MySql.Data.MySqlClient;
using RenmeNex.Clases;
using Xunit;

// The library's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenmeNex.Tests
{
    /// <summary>
    /// The harness's database: tests/run.sh hands its connection strings over as settings.
    /// </summary>
    static class Bd
    {
        internal static string Cadena(string tipo)
        {
            return Environment.GetEnvironmentVariable("RENMENEX_" + tipo) ?? throw new InvalidOperationException("run the tests through tests/run.sh");
        }

        /// <summary>
        /// Points the library at the back end "DSN" or "DAT" and empties the tables.
        /// </summary>
        internal static clsBaseDatos Usa(string tipo)
        {
            foreach (string tabla in new[] { "tblEncPedidos", "tblRenPedidos", "tblCatClientes", "tblCatArticulos", "tblStatusDoc", "tblVendedores" })
                Inserta("DELETE FROM " + tabla);
            clsFunciones.filtro = "";
            clsFunciones.tipoPedido = "";
            clsBaseDatos.cxnBD = Cadena(tipo);
            return new clsBaseDatos();
        }

        internal static void Inserta(string sentencia, params object[] valores)
        {
            using (var cxn = new MySqlConnection(Cadena("DAT")))
            {
                cxn.Open();
                var comando = new MySqlCommand(sentencia, cxn);
                for (int i = 0; i < valores.Length; i++)
                    comando.Parameters.AddWithValue("@p" + i, valores[i]);
                comando.ExecuteNonQuery();
            }
        }
    }
}
