using System;
using System.Runtime.InteropServices;

namespace MotorSonido
{
    /// <summary>
    /// Plays one of the game's sounds, by name, from the Sonidos folder as the device plays
    /// them; built with 1 it repeats the sound until it is stopped.
    /// </summary>
    public class WaveOut : IDisposable
    {
        private const int SND_ASYNC = 0x0001, SND_LOOP = 0x0008, SND_FILENAME = 0x00020000;
        private readonly bool repetir;

        public WaveOut(int repetir)
        {
            this.repetir = repetir == 1;
        }

        /// <summary>
        /// Starts the sound; the volume of each channel is a 16-bit value (65535 is full).
        /// </summary>
        public bool Play(string nombre, int tamanoBuffer, int volumenIzquierdo, int volumenDerecho)
        {
            string archivo = @"\Almacenamiento Integrado\Evolucion\Sonidos\" + nombre + ".wav";
            return PlaySound(archivo, IntPtr.Zero, SND_ASYNC | SND_FILENAME | (repetir ? SND_LOOP : 0));
        }

        /// <summary>
        /// Stops what is playing; the player can play again.
        /// </summary>
        public void Dispose()
        {
            PlaySound(null, IntPtr.Zero, 0);
        }

        [DllImport("coredll.dll")]
        private static extern bool PlaySound(string szSound, IntPtr hMod, int flags);
    }
}
