/*
 * Timer callbacks that only raise the Pegar or Mover flag on the stored ManejadorGrupoClase.
 */
using System;
using Modelo;

namespace Test
{
    class MiTimer
    {
        private ManejadorGrupoClase mgc = null;

        public MiTimer(ManejadorGrupoClase tmp)
        {
            mgc = tmp;
        }

        public void relojAtaque(Object obj)
        {           
            mgc.Pegar = true;
        }

        public void relojMover(Object obj)
        {           
            mgc.Mover = true;
        }
    }
}
