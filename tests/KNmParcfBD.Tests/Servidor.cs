namespace KNmParcfBD.Tests {
    // The stand-in application server, hosted in-process once for all the tests, on a free loopback port.
    public class Servidor : System.IDisposable {
        public const string Usuario = "KACTUS";
        public const string Clave = "clave1";
        public readonly int Puerto;
        public System.ServiceModel.ServiceHost Host;

        public Servidor() {
            // Port 0 asks the system for a free loopback port; the listener is stopped at once so
            // the host can take that port.
            System.Net.Sockets.TcpListener libre = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            libre.Start();
            Puerto = ((System.Net.IPEndPoint)libre.LocalEndpoint).Port;
            libre.Stop();
            Host = AppServer.Servicio.Abrir(Puerto, Usuario, Clave);
        }
        public KNmParcf Cliente() {
            // Mono's net.tcp listener loses a connection that comes while it still closes the session before it
            // (seen as a hang in the client's first call): give that close time to end.
            System.Threading.Thread.Sleep(200);
            KNmParcf cliente = new KNmParcf();
            cliente.Set_Appserver("127.0.0.1:" + Puerto, "KNmParcf");
            return cliente;
        }
        public KNmParcf Conectado() {
            KNmParcf cliente = Cliente();
            object datos;
            string error;
            Xunit.Assert.Equal(0, cliente.ProgramLogin(new object[] { Usuario, Clave }, out datos, out error));
            return cliente;
        }
        /// <summary>
        /// Drops every open session and listens again on the same port with a new password; tables
        /// and rows stay, since Abrir creates the database only once.
        /// </summary>
        public void Reabrir(string clave) {
            Host.Close();
            Host = AppServer.Servicio.Abrir(Puerto, Usuario, clave);
        }
        public void Dispose() {
            Host.Close();
        }
    }

    [Xunit.CollectionDefinition("Servidor")]
    public class ColeccionServidor : Xunit.ICollectionFixture<Servidor> {
    }
}
