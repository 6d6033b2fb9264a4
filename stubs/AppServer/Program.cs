// Stand-in for the Kactus application server: hosts the library's contract IAppServerWcfService over net.tcp,
// with its sign-in and one in-memory SQLite database; every answer is computed from the call and the data.
namespace AppServer {
    [System.ServiceModel.ServiceBehaviorAttribute(InstanceContextMode = System.ServiceModel.InstanceContextMode.PerSession,
        IncludeExceptionDetailInFaults = true)]
    public class Servicio : KNmParcfBD.ServiceReference.IAppServerWcfService {
        private static string g_usuario;
        private static string g_clave;
        private static Mono.Data.Sqlite.SqliteConnection g_base;
        private string usuario;
        private object empresa;

        public static void Main(string[] args) {
            System.ServiceModel.ServiceHost host = Abrir(int.Parse(args[0]), args[1], args[2]);
            System.Console.WriteLine(host.Description.Endpoints[0].Address);
            System.Console.ReadLine();
            host.Close();
        }
        public static System.ServiceModel.ServiceHost Abrir(int puerto, string pStUsuario, string pStClave) {
            g_usuario = pStUsuario;
            g_clave = pStClave;
            if (g_base == null) {
                g_base = new Mono.Data.Sqlite.SqliteConnection("Data Source=:memory:");
                g_base.Open();
                Comando("CREATE TABLE PROGRAMAS(CODIGO, RUTA); CREATE TABLE SALIDAS(PROGRAMA, USUARIO, EMPRESA); " +
                    "CREATE TABLE RMT(ID INTEGER PRIMARY KEY, EMPRESA, DATOS)", new object[0]).ExecuteNonQuery();
            }
            System.ServiceModel.ServiceHost host = new System.ServiceModel.ServiceHost(typeof(Servicio));
            host.AddServiceEndpoint(typeof(KNmParcfBD.ServiceReference.IAppServerWcfService),
                new System.ServiceModel.NetTcpBinding(System.ServiceModel.SecurityMode.None), "net.tcp://127.0.0.1:" + puerto + "/KNmParcf");
            host.Open();
            return host;
        }
        private static Mono.Data.Sqlite.SqliteCommand Comando(string sql, object[] parametros) {
            Mono.Data.Sqlite.SqliteCommand comando = new Mono.Data.Sqlite.SqliteCommand(sql, g_base);
            foreach (object valor in parametros) {
                comando.Parameters.Add(new Mono.Data.Sqlite.SqliteParameter { Value = valor });
            }
            return comando;
        }
        private static System.Data.DataTable Consultar(string nombre, string sql, object[] parametros, int maximo) {
            System.Data.DataTable tabla = new System.Data.DataTable(nombre);
            using (Mono.Data.Sqlite.SqliteDataReader lector = Comando(sql, parametros).ExecuteReader()) {
                for (int i = 0; i < lector.FieldCount; i++) {
                    tabla.Columns.Add(lector.GetName(i), typeof(object));
                }
                while ((maximo < 0 || tabla.Rows.Count < maximo) && lector.Read()) {
                    object[] valores = new object[lector.FieldCount];
                    lector.GetValues(valores);
                    tabla.Rows.Add(valores);
                }
            }
            return tabla;
        }
        private static byte[] Paquete(System.Data.DataTable tabla) {
            System.IO.MemoryStream flujo = new System.IO.MemoryStream();
            tabla.WriteXml(flujo, System.Data.XmlWriteMode.WriteSchema);
            return flujo.ToArray();
        }
        private static System.Collections.Generic.List<string> Columnas(string ProviderName) {
            System.Collections.Generic.List<string> nombres = new System.Collections.Generic.List<string>();
            foreach (System.Data.DataColumn columna in Consultar(ProviderName, "SELECT * FROM " + ProviderName, new object[0], 0).Columns) {
                nombres.Add(columna.ColumnName);
            }
            return nombres;
        }
        private void Verificar() {
            if (usuario == null) {
                throw new System.ServiceModel.FaultException("Sesión no iniciada, ingrese nuevamente");
            }
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError) {
            if (Equals(pDataIN[0], g_usuario) && Equals(pDataIN[1], g_clave)) {
                usuario = g_usuario;
                pDataOUT = new object[] { usuario };
                pStError = "";
                return 0;
            }
            pDataOUT = new object[0];
            pStError = "Usuario o clave no válidos";
            return 1;
        }
        public System.DateTime BuscarFechaServidor() {
            Verificar();
            return System.DateTime.Now;
        }
        public int Generic(object[] pDataIN, out object[] pDataOUT) {
            Verificar();
            pDataOUT = pDataIN;
            return pDataIN.Length;
        }
        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError) {
            Verificar();
            try {
                object[] parametros = new object[pDataIN.Length - 1];
                System.Array.Copy(pDataIN, 1, parametros, 0, parametros.Length);
                System.Data.DataTable tabla = Consultar("", (string)pDataIN[0], parametros, -1);
                pDataOUT = new object[tabla.Rows.Count];
                for (int i = 0; i < pDataOUT.Length; i++) {
                    object[] valores = tabla.Rows[i].ItemArray;
                    for (int j = 0; j < valores.Length; j++) {
                        if (valores[j] is System.DBNull) {
                            valores[j] = null;
                        }
                    }
                    pDataOUT[i] = valores;
                }
                pStError = "";
                return 0;
            }
            catch (Mono.Data.Sqlite.SqliteException e) {
                pDataOUT = new object[0];
                pStError = e.Message;
                return 1;
            }
        }
        public void AsignaEmpresa(object[] pDataIN) {
            Verificar();
            empresa = pDataIN[0];
        }
        public void ActualizarSalidas(string pStCodProg) {
            Verificar();
            Comando("INSERT INTO SALIDAS VALUES (?, ?, ?)", new object[] { pStCodProg, usuario, empresa }).ExecuteNonQuery();
        }
        public int GenerarRMT(object[] pDataIN) {
            Verificar();
            return System.Convert.ToInt32(Comando("INSERT INTO RMT(EMPRESA, DATOS) VALUES (?, ?); SELECT last_insert_rowid()",
                new object[] { empresa, string.Join(",", pDataIN) }).ExecuteScalar());
        }
        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT) {
            Verificar();
            pDataOUT = new object[pArrPrograma.Length];
            for (int i = 0; i < pArrPrograma.Length; i++) {
                pDataOUT[i] = System.Convert.ToString(Comando("SELECT RUTA FROM PROGRAMAS WHERE CODIGO = ?", new object[] { pArrPrograma[i] }).ExecuteScalar());
            }
        }

        public object AS_GetProviderNames() {
            Verificar();
            System.Collections.Generic.List<string> nombres = new System.Collections.Generic.List<string>();
            foreach (System.Data.DataRow fila in Consultar("", "SELECT name FROM sqlite_master WHERE type = 'table'", new object[0], -1).Rows) {
                nombres.Add((string)fila[0]);
            }
            return string.Join(",", nombres);
        }
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData) {
            Verificar();
            System.Data.DataTable tabla = Consultar(ProviderName, CommandText == "" ? "SELECT * FROM " + ProviderName : CommandText, Params, Count);
            RecsOut = tabla.Rows.Count;
            return Paquete(tabla);
        }
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData) {
            Verificar();
            System.Data.DataTable delta = new System.Data.DataTable();
            delta.ReadXml(new System.IO.MemoryStream((byte[])Delta));
            System.Collections.Generic.List<string> columnas = new System.Collections.Generic.List<string>();
            foreach (System.Data.DataColumn columna in delta.Columns) {
                columnas.Add(columna.ColumnName);
            }
            string sql = "INSERT INTO " + ProviderName + " (" + string.Join(",", columnas) + ") VALUES (" +
                string.Join(",", System.Linq.Enumerable.Repeat("?", columnas.Count)) + ")";
            System.Collections.Generic.List<string> errores = new System.Collections.Generic.List<string>();
            foreach (System.Data.DataRow fila in delta.Rows) {
                try {
                    Comando(sql, fila.ItemArray).ExecuteNonQuery();
                }
                catch (Mono.Data.Sqlite.SqliteException e) {
                    errores.Add(e.Message);
                }
            }
            ErrorCount = errores.Count;
            return errores.Count == 0 ? null : string.Join("\n", errores);
        }
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData) {
            Verificar();
            return Paquete(Consultar(ProviderName, "SELECT * FROM " + ProviderName + " WHERE " + Columnas(ProviderName)[0] + " = ?", new object[] { Row }, -1));
        }
        public object AS_GetParams(string ProviderName, ref object OwnerData) {
            Verificar();
            return string.Join(",", Columnas(ProviderName));
        }
        public object AS_DataRequest(string ProviderName, object[] Data) {
            Verificar();
            return string.Join(",", Data);
        }
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData) {
            Verificar();
            Params = Comando(CommandText, new object[0]).ExecuteNonQuery();
        }
    }
}
