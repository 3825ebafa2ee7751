/*
 * Exercises the game model's groups, nests, patrol step and map zones by calling single steps
 * directly, with no manager thread running. Steps that take a timer state get null. The
 * constructor loads the sprites and then builds the MapaPez map afresh for every test.
 */
using System;
using System.Collections;
using Modelo;
using Test;
using Xunit;

namespace Tests
{
    public class GameModelTests
    {
        private readonly Mapa mapa;

        public GameModelTests()
        {
            ColeccionImagen.Instance.LoadSprites();
            mapa = new Mapa("MapaPez");
        }

        [Fact]
        public void HitsKillTheUnitsWhoseLifeIsGoneAndFoodFillsOnlyWhatTheUnitsHold()
        {
            var grupo = new GrupoClase(Especie.PezBasico, 10, 0, 0, 2, mapa);
            // A hit worth two units' health plus one leaves 8 of 10 units, so a partial unit's
            // damage kills nothing. A far larger hit leaves 0 units, not fewer, and an empty group
            // reports 0 satiety.
            grupo.RecivoGolpe(2 * grupo.HpUnidad + 1);
            Assert.Equal(8, grupo.Cantidad);
            grupo.RecivoGolpe(100 * grupo.HpUnidad);
            Assert.Equal(0, grupo.Cantidad);
            Assert.Equal(0, grupo.PorcentajeSaciedad());

            var hambriento = new GrupoClase(Especie.PezBasico, 10, 0, 0, 1, mapa) { NivelSaciedadActual = 0 };
            // Feeding 1000 to a starved group caps its satiety at 100 percent.
            hambriento.Alimentarse(1000);
            Assert.Equal(100, hambriento.PorcentajeSaciedad());
        }

        [Fact]
        public void OnlyPlayerGroupsDieOfAgeAndSatietyFallsByOneAUnit()
        {
            var jugador = new GrupoClase(Especie.PezBasico, 10, 0, 0, 1, mapa);
            var enemigo = new GrupoClase(Especie.PezBasico, 10, 0, 0, 2, mapa);
            // Team 1 plays the player and team 2 the enemy. One mortality step takes a unit only
            // from the player's group.
            jugador.Mortalidad(null);
            enemigo.Mortalidad(null);
            Assert.Equal(new[] { 9, 10 }, new[] { jugador.Cantidad, enemigo.Cantidad });

            int antes = enemigo.NivelSaciedadActual;
            // One satiety step lowers satiety by 10, one for each of the ten units.
            enemigo.Saciedad(null);
            Assert.Equal(antes - 10, enemigo.NivelSaciedadActual);
        }

        [Fact]
        public void AFedPlayerGroupEvolvesIntoTheNextSpeciesAndTheLastOneNoFurther()
        {
            var grupo = new GrupoClase(Especie.PezHeavy, 10, 0, 0, 1, mapa);
            grupo.NivelSaciedadActual = 0;
            // With no satiety a step leaves the evolution level at 0.
            grupo.Evolucionar(null);
            Assert.Equal(0, grupo.NivelEvolucionActual);

            grupo.Alimentarse(1000);
            // Once fed, 100 steps are enough for PezHeavy to become AnfibioBasico, and the
            // progress restarts at 0.
            for (int i = 0; i < 100; i++) grupo.Evolucionar(null);
            Assert.Equal(Especie.AnfibioBasico, grupo.Tipo);
            Assert.True(grupo.HaEvolucionado);
            Assert.Equal(0, grupo.PorcentajeEvolucion());

            var ultimo = new GrupoClase(Especie.AveHeavy, 10, 0, 0, 1, mapa);
            // AveHeavy is the final species, so a step cannot raise its level.
            ultimo.Evolucionar(null);
            Assert.True(ultimo.EsFinalEvolucion);
            Assert.False(ultimo.PuedeEvolucionar);
            Assert.Equal(0, ultimo.NivelEvolucionActual);
        }

        [Fact]
        public void HatchlingsJoinAGroupAndLeaveTheNestEmpty()
        {
            var nido = new Nido(Especie.PezBasico, 0, 0, 100000, 0, false, mapa);
            var grupo = new GrupoClase(Especie.PezBasico, 10, 0, 0, 1, mapa);
            grupo.PonerHuevos(nido);
            // Maturity is set by hand so the hatch needs no timer. Five hatchlings join the ten
            // units, and the nest is left free and empty.
            nido.Maduro = true;
            nido.UnirAGrupo(grupo);
            Assert.Equal(15, grupo.Cantidad);
            Assert.Equal(new[] { false, false }, new[] { nido.Ocupado, nido.Maduro });
            Assert.Equal(0, nido.CantidadHuevos);
        }

        [Fact]
        public void AnIdleEnemyPatrolsWithinItsRadiusOfHomeAndAnEmptyManagerIsLeftAlone()
        {
            // The enemy stands at its home, 300,300. One patrol step must set it moving a pixel
            // count within twice the patrol radius.
            var enemigo = new GrupoClase(Especie.PezBasico, 10, 300, 300, 2, mapa) { PosicionXAbs = 300, PosicionYAbs = 300 };
            var manejador = new ManejadorGrupoClase { Grupo = enemigo };
            new IA(manejador).Patrulla(null);
            Assert.True(enemigo.Moviendose);
            Assert.InRange(enemigo.Numpixels, 0, 2 * manejador.RadioPatrulla);

            // A manager with no group must pass a patrol step without throwing.
            new IA(new ManejadorGrupoClase()).Patrulla(null);
        }

        [Fact]
        public void TheZonesAreTheQuartersOfTheMapUnderTheView()
        {
            // With the view moved 300 along x, 10,10 lies in the amphibian zone and 10,310 in the
            // bird zone.
            mapa.FocoMapaX = 300;
            Assert.Equal(Especie.ANFIBIO, mapa.ObtenerTipoZona(10, 10));
            Assert.Equal(Especie.AVE, mapa.ObtenerTipoZona(10, 310));
        }
    }
}
