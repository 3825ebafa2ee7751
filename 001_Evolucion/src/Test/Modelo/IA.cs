using System;
using Test;

namespace Modelo
{
    /// <summary>
    /// The enemy's behaviour: on each tick of its timer an idle enemy group walks to a random
    /// point within its patrol radius of its home. Attacking the groups that come near is left
    /// to its manager.
    /// </summary>
    public class IA
    {
        private readonly ManejadorGrupoClase manejador;
        private readonly Random azar = new Random();

        public IA(ManejadorGrupoClase manejador)
        {
            this.manejador = manejador;
        }

        public void Patrulla(object estado)
        {
            try
            {
                GrupoClase grupo = manejador.Grupo;
                if (grupo == null || grupo.Cantidad <= 0 || grupo.Moviendose || manejador.Atacar || manejador.Atacado)
                {
                    return;
                }
                var def = new Definiciones();
                int radio = manejador.RadioPatrulla;
                int x = Math.Min(Math.Max(grupo.PosicionXAbs + azar.Next(-radio, radio + 1), 0), def.TamanoMapaX);
                int y = Math.Min(Math.Max(grupo.PosicionYAbs + azar.Next(-radio, radio + 1), 0), def.TamanoMapaY);
                manejador.MoverAEnemigo(x, y);
            }
            catch (Exception)
            {
            }
        }
    }
}
