/*
 * Drives the client's data calls against the shared in-process server and checks both their
 * answers and what lands in its SQLite database. Every test logs in through servidor.Conectado.
 * Tests that need a table create their own under a distinct name, because the collection fixture
 * and the server's static connection keep one database for all tests. Leer and Paquete convert
 * between a DataTable and the XML byte packets that AS_GetRecords, AS_RowRequest and
 * AS_ApplyUpdates carry. The last tests restart the host, shorten the channel timeout by
 * reflection and dispose the client, to check recovery and failure paths.
 */
using Xunit;

namespace KNmParcfBD.Tests {
    [Collection("Servidor")]
    public class TrabajosTests {
        private readonly Servidor servidor;
        public TrabajosTests(Servidor servidor) {
            this.servidor = servidor;
        }
        /// <summary>
        /// The first item of entrada is the SQL, and the rest fill its ? placeholders in order, as
        /// the server copies them. The assertion fails the test on any SQL error. Rows come back as
        /// an object[] of object[] rows.
        /// </summary>
        private static object[] Sql(KNmParcf cliente, params object[] entrada) {
            object datos;
            string error;
            Assert.Equal(0, cliente.EjecutarSQL(entrada, out datos, out error));
            return (object[])datos;
        }
        /// <summary>
        /// ReadXml can recover the columns and the table name only because the server writes the
        /// packet with its schema.
        /// </summary>
        private static System.Data.DataTable Leer(object paquete) {
            System.Data.DataTable tabla = new System.Data.DataTable();
            tabla.ReadXml(new System.IO.MemoryStream((byte[])paquete));
            return tabla;
        }
        /// <summary>
        /// Packs a table the way the server does, schema included, so the server's ReadXml of the
        /// Delta sees the column names it puts into its INSERT.
        /// </summary>
        private static byte[] Paquete(System.Data.DataTable tabla) {
            System.IO.MemoryStream paquete = new System.IO.MemoryStream();
            tabla.WriteXml(paquete, System.Data.XmlWriteMode.WriteSchema);
            return paquete.ToArray();
        }

        [Fact]
        public void Generic_devuelve_el_arreglo_y_DBNull_va_como_vacio() {
            using (KNmParcf cliente = servidor.Conectado()) {
                object datos;
                // The server echoes the array and returns its length, here 2.
                Assert.Equal(2, cliente.Generic(new object[] { "a", 7 }, out datos));
                Assert.Equal(new object[] { "a", 7 }, (object[])datos);
                // DBNull is expected to reach the server as a one-element array holding "", so the
                // echo is { "" } and the length is 1.
                Assert.Equal(1, cliente.Generic(System.DBNull.Value, out datos));
                Assert.Equal(new object[] { "" }, (object[])datos);
            }
        }

        [Fact]
        public void EjecutarSQL_con_parametros_y_con_error() {
            using (KNmParcf cliente = servidor.Conectado()) {
                Sql(cliente, "CREATE TABLE T_SQL(A, B)");
                Sql(cliente, "INSERT INTO T_SQL VALUES (?, ?), (?, ?)", 1, "uno", 2, null);
                object[] filas = Sql(cliente, "SELECT A, B FROM T_SQL WHERE A >= ? ORDER BY A", 1);
                // SQLite hands integers back as Int64, hence 1L. The server turns DBNull into
                // null, hence the second row's null.
                Assert.Equal(new object[] { 1L, "uno" }, (object[])filas[0]);
                Assert.Equal(new object[] { 2L, null }, (object[])filas[1]);
                object datos;
                string error;
                // A failing statement raises no exception: the server catches the SQLite error,
                // returns 1 and passes on SQLite's message, which contains "syntax error".
                Assert.Equal(1, cliente.EjecutarSQL(new object[] { "SELEC 1" }, out datos, out error));
                Assert.Contains("syntax error", error);
            }
        }

        [Fact]
        public void AS_GetRecords_da_el_paquete_con_los_parametros_en_cada_forma() {
            using (KNmParcf cliente = servidor.Conectado()) {
                Sql(cliente, "CREATE TABLE T_REG(ID, NOMBRE)");
                Sql(cliente, "INSERT INTO T_REG VALUES (1, 'uno'), (2, 'dos'), (3, 'tres')");
                int cuantos;
                object propio = "propio";
                object parametros = System.DBNull.Value;
                // Count -1 means no row limit. The null CommandText is expected to arrive as "",
                // so the server falls back to SELECT * FROM T_REG and names the table after the
                // provider. A DBNull Params is expected to go as no parameters and come back as
                // "", while OwnerData comes back unchanged.
                System.Data.DataTable tabla = Leer(cliente.AS_GetRecords("T_REG", -1, out cuantos, 0, null, ref parametros, ref propio));
                Assert.Equal("T_REG", tabla.TableName);
                Assert.Equal(3, tabla.Rows.Count);
                Assert.Equal(3, cuantos);
                Assert.Equal("", parametros);
                Assert.Equal("propio", propio);
                // A single value instead of an array serves as the one parameter: ID = 2 gives the
                // row "dos".
                parametros = 2;
                tabla = Leer(cliente.AS_GetRecords("T_REG", -1, out cuantos, 0, "SELECT NOMBRE FROM T_REG WHERE ID = ?", ref parametros, ref propio));
                Assert.Equal("dos", tabla.Rows[0][0]);
                Assert.Equal(1, cuantos);
                parametros = new object[] { 1, 3 };
                // Both ids match, but Count 1 stops the server's reader after one row. ORDER BY ID
                // DESC makes that row "tres", and RecsOut is 1.
                tabla = Leer(cliente.AS_GetRecords("T_REG", 1, out cuantos, 0, "SELECT NOMBRE FROM T_REG WHERE ID IN (?, ?) ORDER BY ID DESC", ref parametros, ref propio));
                Assert.Equal("tres", tabla.Rows[0][0]);
                Assert.Equal(1, cuantos);
                Assert.Equal("", parametros);
            }
        }

        [Fact]
        public void AS_ApplyUpdates_agrega_las_filas_y_cuenta_las_que_fallan() {
            using (KNmParcf cliente = servidor.Conectado()) {
                Sql(cliente, "CREATE TABLE T_DELTA(ID INTEGER PRIMARY KEY, NOMBRE)");
                System.Data.DataTable delta = new System.Data.DataTable("T_DELTA");
                delta.Columns.Add("ID", typeof(long));
                delta.Columns.Add("NOMBRE", typeof(string));
                delta.Rows.Add(1L, "uno");
                delta.Rows.Add(2L, "dos");
                int errores;
                object propio = "propio";
                // When both inserts succeed, the server returns null, which is expected here as
                // DBNull, and ErrorCount is 0.
                Assert.Equal(System.DBNull.Value, cliente.AS_ApplyUpdates("T_DELTA", Paquete(delta), 0, out errores, ref propio));
                Assert.Equal(0, errores);
                object parametros = System.DBNull.Value;
                int cuantos;
                // The empty CommandText reads the whole table, which confirms that both rows were
                // written.
                cliente.AS_GetRecords("T_DELTA", -1, out cuantos, 0, "", ref parametros, ref propio);
                Assert.Equal(2, cuantos);
                // Only the row with ID 2 remains, and it now clashes with the stored primary key.
                // Its insert fails with SQLite's UNIQUE message, and ErrorCount is 1.
                delta.Rows.RemoveAt(0);
                Assert.Contains("UNIQUE", (string)cliente.AS_ApplyUpdates("T_DELTA", Paquete(delta), 0, out errores, ref propio));
                Assert.Equal(1, errores);
            }
        }

        [Fact]
        public void Las_otras_llamadas_del_proveedor() {
            using (KNmParcf cliente = servidor.Conectado()) {
                Sql(cliente, "CREATE TABLE T_PROV(ID, NOMBRE)");
                // Two rows share ID 2, and both the row request and the update below count on
                // that.
                Sql(cliente, "INSERT INTO T_PROV VALUES (1, 'uno'), (2, 'dos'), (2, 'otro')");
                object propio = "propio";
                Assert.Contains("T_PROV", ((string)cliente.AS_GetProviderNames()).Split(','));
                // The server reads the column names from an empty query of the table and joins
                // them with commas.
                Assert.Equal("ID,NOMBRE", cliente.AS_GetParams("T_PROV", ref propio));
                // The server matches Row against the table's first column, ID, so the value 2
                // selects two rows.
                Assert.Equal(2, Leer(cliente.AS_RowRequest("T_PROV", 2, 0, ref propio)).Rows.Count);
                Assert.Equal("a,b", cliente.AS_DataRequest("T_PROV", new object[] { "a", "b" }));
                // A DBNull Data is expected to come back as "", an empty join.
                Assert.Equal("", cliente.AS_DataRequest("T_PROV", System.DBNull.Value));
                object parametros = 0;
                // The update touches both rows with ID 2, and the server stores the affected-row
                // count in Params, so it reads 2.
                cliente.AS_Execute("T_PROV", "UPDATE T_PROV SET NOMBRE = 'x' WHERE ID = 2", ref parametros, ref propio);
                Assert.Equal(2, parametros);
                Assert.Equal("propio", propio);
            }
        }

        [Fact]
        public void AsignaEmpresa_ActualizarSalidas_y_GenerarRMT_guardan_empresa_y_usuario() {
            using (KNmParcf cliente = servidor.Conectado()) {
                // The session keeps E01 as its company for the two calls after it.
                cliente.AsignaEmpresa(new object[] { "E01" });
                cliente.ActualizarSalidas("NM0101");
                // GenerarRMT returns the new RMT row id and stores the inputs joined with commas,
                // here "a,b".
                int id = cliente.GenerarRMT(new object[] { "a", "b" });
                Assert.Equal(new object[] { "NM0101", Servidor.Usuario, "E01" }, (object[])Sql(cliente, "SELECT * FROM SALIDAS WHERE PROGRAMA = 'NM0101'")[0]);
                // The server creates SALIDAS and RMT at start. The id is compared as long because
                // SQLite returns Int64.
                Assert.Equal(new object[] { (long)id, "E01", "a,b" }, (object[])Sql(cliente, "SELECT * FROM RMT WHERE ID = ?", id)[0]);
            }
        }

        [Fact]
        public void BuscarPathProgramaArreglo_da_las_rutas_y_vacio_si_no_hay() {
            using (KNmParcf cliente = servidor.Conectado()) {
                // PROGRAMAS exists from server start, so the path only needs inserting.
                Sql(cliente, "INSERT INTO PROGRAMAS VALUES ('NM0201', 'C:\\Kactus\\NM0201.exe')");
                object rutas;
                // A code with no row makes the server's scalar query give null, which
                // Convert.ToString turns into "".
                cliente.BuscarPathProgramaArreglo(new object[] { "NM0201", "XX9999" }, "", "U", Servidor.Usuario, out rutas);
                Assert.Equal(new object[] { "C:\\Kactus\\NM0201.exe", "" }, (object[])rutas);
            }
        }

        [Fact]
        public void Tras_caer_la_conexion_vuelve_a_conectar_y_a_ingresar() {
            using (KNmParcf cliente = servidor.Conectado()) {
                // Restarting the host drops the session, while the static in-memory database
                // survives. The next call is expected to reconnect, log in again and still see the
                // data.
                servidor.Reabrir(Servidor.Clave);
                Assert.Equal(new object[] { 1L }, (object[])Sql(cliente, "SELECT 1")[0]);
                servidor.Reabrir(Servidor.Clave);
                int cuantos;
                object parametros = System.DBNull.Value;
                object propio = "propio";
                // Checks the same recovery through a provider call.
                cliente.AS_GetRecords("PROGRAMAS", -1, out cuantos, 0, "", ref parametros, ref propio);
                try {
                    // With the host now expecting another key, the new login fails, and its
                    // message is expected to come back in a COMException.
                    servidor.Reabrir("otra");
                    object datos;
                    string error;
                    System.Runtime.InteropServices.COMException e = Assert.Throws<System.Runtime.InteropServices.COMException>(() => cliente.EjecutarSQL(new object[] { "SELECT 1" }, out datos, out error));
                    Assert.Equal("Usuario o clave no válidos", e.Message);
                }
                finally {
                    // The key is restored in finally because all tests of the collection share
                    // this server.
                    servidor.Reabrir(Servidor.Clave);
                }
            }
        }

        [Fact]
        public void Si_vence_el_tiempo_no_envia_de_nuevo_el_SQL_ni_el_Delta() {
            using (KNmParcf cliente = servidor.Conectado()) {
                Sql(cliente, "CREATE TABLE T_LENTA(ID, NOMBRE)");
                Sql(cliente, "CREATE TABLE T_CIEN(N)");
                // With 100 rows here, the trigger below must count a cross join of 100^4 =
                // 100,000,000 combinations.
                Sql(cliente, "WITH RECURSIVE c(n) AS (SELECT 1 UNION ALL SELECT n + 1 FROM c WHERE n < 100) INSERT INTO T_CIEN SELECT n FROM c");
                // The server takes longer to add a row to T_LENTA than the client waits for its answer.
                Sql(cliente, "CREATE TRIGGER T_LENTA_LENTO AFTER INSERT ON T_LENTA BEGIN SELECT count(*) FROM T_CIEN a, T_CIEN b, T_CIEN c, T_CIEN d; END");
                // The channel is the client's private field com. The lambda reads that field each
                // time it runs, so calling it again puts the 0.3 s limit on whichever channel the
                // field holds then.
                System.Action esperarPoco = () => ((System.ServiceModel.IContextChannel)typeof(KNmParcf).GetField("com",
                    System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(cliente)).OperationTimeout = System.TimeSpan.FromSeconds(0.3);
                esperarPoco();
                object datos;
                string error;
                // The insert outlasts 0.3 s, so the call fails on the client side while the server
                // still runs it.
                Assert.Throws<System.Runtime.InteropServices.COMException>(() => cliente.EjecutarSQL(new object[] { "INSERT INTO T_LENTA VALUES (1, 'uno')" }, out datos, out error));
                System.Data.DataTable delta = new System.Data.DataTable("T_LENTA");
                delta.Columns.Add("ID", typeof(long));
                delta.Rows.Add(2L);
                int errores;
                object propio = "propio";
                esperarPoco();
                Assert.Throws<System.Runtime.InteropServices.COMException>(() => cliente.AS_ApplyUpdates("T_LENTA", Paquete(delta), 0, out errores, ref propio));
                // The server adds the Delta's row a while after the client stopped waiting.
                object[] filas = Sql(cliente, "SELECT ID FROM T_LENTA ORDER BY ID");
                // Polls up to 50 times at 100 ms, about 5 s in all, until the Delta's row shows
                // up.
                for (int vuelta = 0; vuelta < 50 && filas.Length < 2; vuelta++) {
                    System.Threading.Thread.Sleep(100);
                    filas = Sql(cliente, "SELECT ID FROM T_LENTA ORDER BY ID");
                }
                // Exactly one row 1 and one row 2 must be present. Because T_LENTA has no key,
                // resending either the SQL or the Delta would have added a duplicate.
                Assert.Equal(new object[] { new object[] { 1L }, new object[] { 2L } }, filas);
            }
        }

        [Fact]
        public void Dispose_cierra_el_canal() {
            KNmParcf cliente = servidor.Conectado();
            cliente.Dispose();
            // After Dispose, a call is expected to fail with a COMException whose message starts
            // with the type name of ObjectDisposedException.
            Assert.StartsWith("System.ObjectDisposedException", Assert.Throws<System.Runtime.InteropServices.COMException>(() => cliente.BuscarFechaServidor()).Message);
        }
    }
}
