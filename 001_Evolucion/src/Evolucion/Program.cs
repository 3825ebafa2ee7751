using System;
using System.Windows.Forms;

namespace Evolucion
{
    static class Program
    {
        /// <summary>
        /// El punto de entrada de la clase principal para la aplicación.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Visual styles must be enabled before any form is created, or controls keep the
            // classic look.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Run blocks until the main form closes.
            Application.Run(new Formulario());
        }
    }
}
