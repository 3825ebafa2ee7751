using System;
using System.Windows.Forms;

namespace Test
{
    static class Program
    {
        /// <summary>
        /// Punto de entrada principal para la aplicación.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // The intro screen is the first form, and the application ends when it closes.
            Application.Run(new Intro());
        }
    }
}
