using System;

namespace Modelo
{
    /// <summary>
    /// A nest of one species: a group lays eggs in it, the eggs mature tick by tick (50 ms
    /// each), and a mature nest hatches a new group or joins a group that comes for them.
    /// </summary>
    public class Nido
    {
        private readonly int capacidad;

        /// <param name="capacidad">The most eggs the nest holds.</param>
        /// <param name="huevos">Eggs in it at the start; 0 is empty.</param>
        /// <param name="maduro">Whether those eggs are ready.</param>
        public Nido(Especie tipo, int posX, int posY, int capacidad, int huevos, bool maduro, Mapa mapa)
        {
            Especie = tipo;
            PosicionX = posX;
            PosicionY = posY;
            this.capacidad = capacidad;
            CantidadHuevos = huevos;
            Ocupado = huevos > 0;
            Maduro = maduro;
            MiMapa = mapa;
            TiempoMaduracion = 100;
            Grafica = new Sprite(new[] { ColeccionImagen.Instance.Nido(tipo) }, mapa) { X = posX, Y = posY };
        }

        public Sprite Grafica { get; private set; }
        public Especie Especie { get; private set; }
        public int PosicionX { get; private set; }
        public int PosicionY { get; private set; }
        public Mapa MiMapa { get; private set; }
        public int IdNido { get; set; }
        public bool Ocupado { get; set; }
        public bool Maduro { get; set; }
        public bool Seleccionado { get; set; }
        public int NivelMaduracion { get; set; }
        public int TiempoMaduracion { get; private set; }
        public int CantidadHuevos { get; private set; }

        internal void RecibirHuevos(int huevos)
        {
            CantidadHuevos = Math.Min(CantidadHuevos + huevos, capacidad);
            Ocupado = true;
        }

        /// <summary>
        /// The eggs hatch into a new group of the nest's species, fed and standing on the nest.
        /// </summary>
        public GrupoClase Independizar(Mapa mapa)
        {
            return new GrupoClase(Especie, Math.Max(CantidadHuevos, 1), PosicionX, PosicionY, 1, mapa);
        }

        /// <summary>
        /// The hatchlings join the group, which then takes their life and satiety; the nest is
        /// left empty.
        /// </summary>
        public void UnirAGrupo(GrupoClase grupo)
        {
            grupo.Cantidad += CantidadHuevos;
            grupo.HpGrupo += CantidadHuevos * grupo.HpUnidad;
            grupo.NivelSaciedadActual += CantidadHuevos * grupo.SaciedadUnidad;
            Vaciar();
            Ocupado = false;
            Maduro = false;
        }

        public void Vaciar()
        {
            CantidadHuevos = 0;
            NivelMaduracion = 0;
        }
    }
}
