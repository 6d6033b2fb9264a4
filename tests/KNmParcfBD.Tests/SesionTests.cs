/*
 * Checks sign-in and its effect on other calls against the shared in-process server: a wrong key
 * and then the right one on one client, the server's clock after login, and the fault that a call
 * raises before login.
 */
using Xunit;

namespace KNmParcfBD.Tests {
    [Collection("Servidor")]
    public class SesionTests {
        private readonly Servidor servidor;
        public SesionTests(Servidor servidor) {
            this.servidor = servidor;
        }

        [Fact]
        public void ProgramLogin_acepta_la_clave_y_rechaza_otra() {
            using (KNmParcf cliente = servidor.Cliente()) {
                object datos;
                string error;
                // On a mismatch the server answers 1 and this message. The same client is then
                // expected to accept a second, correct login.
                Assert.Equal(1, cliente.ProgramLogin(new object[] { Servidor.Usuario, "otra" }, out datos, out error));
                Assert.Equal("Usuario o clave no válidos", error);
                Assert.Equal(0, cliente.ProgramLogin(new object[] { Servidor.Usuario, Servidor.Clave }, out datos, out error));
                Assert.Equal(new object[] { Servidor.Usuario }, (object[])datos);
            }
        }

        [Fact]
        public void BuscarFechaServidor_da_la_hora_del_servidor() {
            using (KNmParcf cliente = servidor.Conectado()) {
                System.DateTime antes = System.DateTime.Now;
                System.DateTime fecha = cliente.BuscarFechaServidor();
                Assert.InRange(fecha, antes, System.DateTime.Now);
            }
        }

        [Fact]
        public void Una_llamada_antes_del_login_trae_la_falta_del_servidor() {
            using (KNmParcf cliente = servidor.Cliente()) {
                // The fault from the server's session check is expected to surface as a
                // COMException carrying the fault's text.
                System.Runtime.InteropServices.COMException e = Assert.Throws<System.Runtime.InteropServices.COMException>(() => cliente.BuscarFechaServidor());
                Assert.Equal("Sesión no iniciada, ingrese nuevamente", e.Message);
            }
        }
    }
}
