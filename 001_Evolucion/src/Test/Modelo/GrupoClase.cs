using System;
using System.Drawing;

namespace Modelo
{
    /// <summary>
    /// A group of animals of one species on the map. Its units share one life pool: a hit takes
    /// life from the pool and the units that have lost all theirs die. Satiety falls over time
    /// and is earned back by fighting; a well-fed player group evolves, level by level, into the
    /// next species, and the last species, AveHeavy, evolves no further.
    /// </summary>
    public class GrupoClase
    {
        private const int NivelMaximoEvolucion = 100;
        private readonly object cerrojo = new object();
        private Especie tipo;
        private int cantidad, posicionX, posicionY, nivelSaciedadActual;

        public GrupoClase(Especie tipo, int cantidad, int posX, int posY, int equipo, Mapa mapa)
        {
            MiMapa = mapa;
            Equipo = equipo;
            Grafica = new Sprite(ColeccionImagen.Instance.Frames(tipo), mapa);
            Tipo = tipo;
            Cantidad = cantidad;
            HpGrupo = HpUnidad * cantidad;
            PosicionX = posX;
            PosicionY = posY;
            NivelSaciedadActual = cantidad * SaciedadUnidad;
        }

        public Sprite Grafica { get; private set; }
        public Mapa MiMapa { get; private set; }
        public int IdGrupoClase { get; set; }
        public int Equipo { get; set; }
        public int PosicionXAbs { get; set; }
        public int PosicionYAbs { get; set; }
        public bool Moviendose { get; set; }
        public bool Peleando { get; set; }
        public bool Seleccionado { get; set; }
        public int HpGrupo { get; set; }
        public int NivelEvolucionActual { get; set; }
        public bool HaEvolucionado { get; set; }

        public Especie Tipo
        {
            get { return tipo; }
            private set { tipo = value; }
        }

        public int Cantidad
        {
            get { return cantidad; }
            set { cantidad = value; }
        }

        public int PosicionX
        {
            get { return posicionX; }
            set { posicionX = value; Grafica.X = value; }
        }

        public int PosicionY
        {
            get { return posicionY; }
            set { posicionY = value; Grafica.Y = value; }
        }

        public int NivelSaciedadActual
        {
            get { return nivelSaciedadActual; }
            set { nivelSaciedadActual = value; }
        }

        // Each level of a class is stronger, sturdier and hungrier than the one before; each
        // class is slower to act and evolves more slowly than the one before.
        private int Clase { get { return (int)tipo / 3 % 4; } }
        private int Nivel { get { return (int)tipo % 3; } }

        public int HpUnidad { get { return 10 + 5 * ((int)tipo % 12); } }
        public int PoderAtaqueUnidad { get { return 1 + Nivel + Clase; } }
        public float Velocidad { get { return 4 - Nivel; } }
        public int SaciedadUnidad { get { return 10 + 5 * Nivel; } }
        public int SaciedadMinimaUnidad { get { return 30; } }
        public int CapacidadMaxima { get { return 100 + 50 * Nivel; } }
        public int FrecuenciaAtaque { get { return 1000 + 250 * Clase; } }
        public int FrecuenciaMortalidad { get { return 20000; } }
        public int FrecuenciaMortHambre { get { return 4000; } }
        public int FrecuenciaDismSaciedad { get { return 2000; } }
        public int FrecuenciaEvolucion { get { return 1000 + 500 * Clase; } }

        public bool EsFinalEvolucion { get { return tipo == Especie.AveHeavy; } }
        public bool PuedeEvolucionar { get { return tipo < Especie.AveHeavy; } }

        /// <summary>
        /// A player group that can still evolve does so while it is fed above half.
        /// </summary>
        public bool Evolucionando
        {
            get { return Equipo == 1 && PuedeEvolucionar && PorcentajeSaciedad() >= 50; }
        }

        public int PoderAtaque()
        {
            return PoderAtaqueUnidad * Math.Max(cantidad, 0);
        }

        /// <summary>
        /// Satiety as a percentage of what the units can hold; 0 for a group with no units.
        /// </summary>
        public int PorcentajeSaciedad()
        {
            int lleno = cantidad * SaciedadUnidad;
            return lleno <= 0 ? 0 : nivelSaciedadActual * 100 / lleno;
        }

        public int PorcentajeEvolucion()
        {
            return NivelEvolucionActual * 100 / NivelMaximoEvolucion;
        }

        public Size DevolverSize()
        {
            return Grafica.GetCollitionRectangle().Size;
        }

        /// <summary>
        /// Takes the damage from the group's life; the units whose life is gone die.
        /// </summary>
        public void RecivoGolpe(int danio)
        {
            lock (cerrojo)
            {
                HpGrupo = Math.Max(HpGrupo - danio, 0);
                cantidad = (HpGrupo + HpUnidad - 1) / HpUnidad;
            }
        }

        /// <summary>
        /// Eating fills satiety up to what the units can hold.
        /// </summary>
        public void Alimentarse(int alimento)
        {
            lock (cerrojo)
            {
                nivelSaciedadActual = Math.Min(nivelSaciedadActual + alimento, cantidad * SaciedadUnidad);
            }
        }

        /// <summary>
        /// Timer callback: one unit of a player group dies of age, or of hunger when the timer
        /// runs at FrecuenciaMortHambre.
        /// </summary>
        public void Mortalidad(object estado)
        {
            lock (cerrojo)
            {
                if (Equipo == 1 && cantidad > 0)
                {
                    cantidad--;
                    HpGrupo = Math.Min(HpGrupo, cantidad * HpUnidad);
                }
            }
        }

        /// <summary>
        /// Timer callback: every unit eats a unit of satiety.
        /// </summary>
        public void Saciedad(object estado)
        {
            lock (cerrojo)
            {
                nivelSaciedadActual = Math.Max(nivelSaciedadActual - Math.Max(cantidad, 0), 0);
            }
        }

        /// <summary>
        /// Timer callback: while evolving, one level of the way to the next species; at the end the
        /// group becomes that species, with its life, satiety and pictures.
        /// </summary>
        public void Evolucionar(object estado)
        {
            lock (cerrojo)
            {
                if (!Evolucionando)
                {
                    return;
                }
                NivelEvolucionActual++;
                if (NivelEvolucionActual >= NivelMaximoEvolucion)
                {
                    tipo++;
                    Grafica = new Sprite(ColeccionImagen.Instance.Frames(tipo), MiMapa) { Visible = Grafica.Visible, X = posicionX, Y = posicionY };
                    HpGrupo = HpUnidad * cantidad;
                    nivelSaciedadActual = cantidad * SaciedadUnidad;
                    NivelEvolucionActual = 0;
                    HaEvolucionado = true;
                }
            }
        }

        /// <summary>
        /// Half of the units (at least one) go into the nest as eggs, and the group pays their
        /// satiety.
        /// </summary>
        public void PonerHuevos(Nido nido)
        {
            lock (cerrojo)
            {
                int huevos = Math.Max(cantidad / 2, 1);
                nido.RecibirHuevos(huevos);
                nivelSaciedadActual = Math.Max(nivelSaciedadActual - huevos * SaciedadUnidad, 0);
            }
        }

        // Bresenham walk set up by the manager's MoverA / MoverAEnemigo: each call is one step.
        public int Xinc1 { get; set; }
        public int Xinc2 { get; set; }
        public int Yinc1 { get; set; }
        public int Yinc2 { get; set; }
        public int Den { get; set; }
        public int Num { get; set; }
        public int Numsum { get; set; }
        public int Numpixels { get; set; }
        public int Contmov { get; set; }

        /// <summary>
        /// One step along the line, turning the animation one frame within the facing; the walk
        /// ends after Numpixels steps.
        /// </summary>
        public void Mover()
        {
            if (!Moviendose)
            {
                return;
            }
            if (Contmov >= Numpixels)
            {
                Moviendose = false;
                return;
            }
            Num += Numsum;
            int x = posicionX, y = posicionY;
            if (Num >= Den)
            {
                Num -= Den;
                x += Xinc1;
                y += Yinc1;
            }
            PosicionX = x + Xinc2;
            PosicionY = y + Yinc2;
            Contmov++;
            Grafica.IndiceAnimacion = Grafica.IndiceActualAnimacion + Contmov % 12;
            if (Contmov >= Numpixels)
            {
                Moviendose = false;
            }
        }
    }
}
