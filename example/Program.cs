// What the Delphi client does through COM: Example.exe ADDRESS SERVICE USER PASSWORD "SQL"
public static class Program {
    public static int Main(string[] args) {
        // The using block disposes the client when the program returns, whether from either error
        // exit or at the end.
        using (KNmParcfBD.KNmParcf conexion = new KNmParcfBD.KNmParcf()) {
            conexion.Set_Appserver(args[0], args[1]);
            object datos;
            string error;
            // A result of 1 means failure with the reason in error; the program prints it and
            // exits with 1.
            if (conexion.ProgramLogin(new object[] { args[2], args[3] }, out datos, out error) == 1) {
                System.Console.WriteLine(error);
                return 1;
            }
            System.Console.WriteLine(conexion.BuscarFechaServidor());
            // args[4] is the whole SQL with no parameters. On success datos holds one object[] per
            // row.
            if (conexion.EjecutarSQL(new object[] { args[4] }, out datos, out error) == 1) {
                System.Console.WriteLine(error);
                return 1;
            }
            // Prints one line per row, with its values separated by " | ".
            foreach (object[] fila in (object[])datos) {
                System.Console.WriteLine(string.Join(" | ", fila));
            }
            return 0;
        }
    }
}
