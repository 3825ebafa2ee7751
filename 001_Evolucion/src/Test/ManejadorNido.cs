/*
 * Runs the maturation of one Nido. Actualizar is an endless polling loop: once a Nido is set, it
 * copies IdMN into it and starts a 50 ms timer that calls Madurar. Madurar raises NivelMaduracion
 * up to TiempoMaduracion while the nest is occupied, then marks it Maduro. Pausa and Despausa only
 * set flags, which the loop reads to dispose the timer and later recreate it. Exceptions in the
 * loop and the callback are swallowed.
 */
using System;
using System.Collections;
using Modelo;
using System.Threading;
using System.Windows.Forms;

namespace Test
{
    public class ManejadorNido
    {
        public delegate void MensajeDelegate(String p);
        public event MensajeDelegate Mensaje;
        private Hashtable tablaManejadoresId;

        private Nido nido;
        private int idMN;

        /// <summary>
        /// While true, the next loop pass with a Nido present sets its id and starts the timer,
        /// then clears this flag.
        /// </summary>
        bool flag;

        private System.Threading.Timer timerMaduracion;
        private System.Threading.TimerCallback timerDelegateMaduracion;

        bool pausa;
        bool despausa;

        public ManejadorNido()
        {
            flag = true;
            nido = null;
        }

        public void Actualizar()
        {
            while (true)
            {
                try
                {
                    if (nido != null)
                    {
                        if(flag)
                        {
                            nido.IdNido = idMN;

                            timerDelegateMaduracion = new TimerCallback(Madurar);
                            timerMaduracion = new System.Threading.Timer(timerDelegateMaduracion, null, 0, 50);
                            flag = false;
                        }
                        // The timer is disposed on the first pass only, because despausa becomes
                        // true right after. The flag then makes the timer be recreated once pausa
                        // is cleared.
                        while (pausa)
                        {
                           if (!despausa) 
                           {
                               if (timerMaduracion != null) timerMaduracion.Dispose(); 
                           }
                    
                           Thread.Sleep(10);
                           despausa = true;
                        }

                        if (despausa)
                        {
                            timerMaduracion = new System.Threading.Timer(timerDelegateMaduracion, null, 0, 50);
                            despausa = false;
                        }
                    }
                }
                catch (Exception)
                {
                }

                Thread.Sleep(1);
            }
        }

        public bool EsSeleccionado(int xcoor, int ycoor)
        {
            // Adds the map focus offset to screen coordinates, e.g. a click at (10,20) with focus
            // (100,50) tests (110,70).
            return nido.Grafica.GetCollitionRectangle().Contains(xcoor + nido.MiMapa.FocoMapaX, ycoor + nido.MiMapa.FocoMapaY);
        }

        protected void OnMensaje(String p)
        {
            if (Mensaje != null)
                Mensaje(p);
        }

        /// <summary>
        /// One tick every 50 ms, counted only while occupied, e.g. TiempoMaduracion 100 needs about
        /// 5 seconds.
        /// </summary>
        void Madurar(Object o)
        {
            try
            {
                if (nido.Ocupado && nido.NivelMaduracion < nido.TiempoMaduracion)
                {
                    Nido.NivelMaduracion += 1;
                }
                if (nido.Ocupado && nido.NivelMaduracion >= nido.TiempoMaduracion)
                    nido.Maduro = true;
            }
            catch (Exception)
            {
            }
        }

        public void Pausa()
        {
            pausa = true;
            // Clearing despausa makes the paused loop dispose the current timer.
            despausa = false;
        }

        public void Despausa()
        {
            pausa = false;
        }

        public int IdMN
        {
            get { return idMN; }
            set { idMN = value; }
        }

        public Nido Nido
        {
            get { return this.nido; }
            set { this.nido = value; }
        }

        public bool Seleccionado
        {
            get { return nido.Seleccionado; }

            set { nido.Seleccionado = value; }
        }

        public bool Flag
        {
            get { return this.flag; }
            set { this.flag = value; }
        }

        public System.Threading.Timer TimerMaduracion
        {
            get { return this.timerMaduracion; }
        }

        public Hashtable TablaManejadoresId
        {
            set { tablaManejadoresId = value; }
        }
    }
}
