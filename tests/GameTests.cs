/*
 * Runs the game's managers and main loop on background threads and checks their effects by
 * polling. Arrancar records each manager with its thread, so Dispose can pause the managers and
 * then abort the threads. Esperar polls a condition for up to about ten seconds. Jugar and Parar
 * start the game loop and stop it before its managers pause. File paths are relative to the output
 * folder, which the constructor makes the current directory. Two tests drive the real window with
 * xdotool, so they need a display.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Modelo;
using Test;
using Xunit;
using Juego = Test.Evolucion;

namespace Tests
{
    public class GameTests : IDisposable
    {
        private readonly Mapa mapa;
        /// <summary>
        /// Untyped lists, because both group and nest managers are stored; Dispose reaches their
        /// Pausa through dynamic.
        /// </summary>
        private readonly ArrayList manejadores = new ArrayList(), hilos = new ArrayList();

        public GameTests()
        {
            // The relative paths to the game files resolve against the test output folder only
            // once this is set.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            ColeccionImagen.Instance.LoadSprites();
            mapa = new Mapa("MapaPez");
        }

        /// <summary>
        /// A paused manager disposes its timers on its next pass; then its thread ends.
        /// </summary>
        public void Dispose()
        {
            // Pausa is bound at run time, so either manager type works here.
            foreach (dynamic manejador in manejadores) manejador.Pausa();
            Thread.Sleep(100);
            foreach (Thread hilo in hilos) hilo.Abort();
        }

        private void Arrancar(object manejador, ThreadStart actualizar)
        {
            // A background thread lets the process exit while a manager thread still runs.
            var hilo = new Thread(actualizar) { IsBackground = true };
            manejadores.Add(manejador);
            hilos.Add(hilo);
            hilo.Start();
        }

        private static bool Esperar(Func<bool> condicion)
        {
            // Up to 400 checks 25 ms apart, about ten seconds. A final check returns the state at
            // the end, even when the loop ran out.
            for (int i = 0; i < 400 && !condicion(); i++) Thread.Sleep(25);
            return condicion();
        }

        /// <summary>
        /// A manager of a group, its thread running as the game runs it.
        /// </summary>
        private ManejadorGrupoClase Manejador(GrupoClase grupo)
        {
            var manejador = new ManejadorGrupoClase { Grupo = grupo, Flag = true };
            // The table holds only this manager, under id 0; a test that needs a target replaces
            // it.
            manejador.TablaManejadoresId = new Hashtable { { 0, manejador } };
            Arrancar(manejador, manejador.Actualizar);
            return manejador;
        }

        /// <summary>
        /// The game loop on its own thread, as Intro starts it, once its groups are on the board.
        /// </summary>
        private static Thread Jugar(Juego juego)
        {
            var partida = new Thread(juego.Run) { IsBackground = true };
            partida.Start();
            // Asserts that the loop has put groups on the board, so no test reads the game's
            // tables before they exist.
            Assert.True(Esperar(() => FormHandlers.Field<ArrayList>(juego, "grupoAnimales").Count > 0));
            return partida;
        }

        /// <summary>
        /// Ends the game loop, then pauses every manager so its timers end.
        /// </summary>
        private static void Parar(Juego juego, Thread partida)
        {
            // Clearing the private jugando field lets Run return. Join waits for it, so the
            // managers are paused only after the loop has stopped.
            typeof(Juego).GetField("jugando", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(juego, false);
            partida.Join();
            typeof(Juego).GetMethod("Pausar", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(juego, null);
        }

        [Fact]
        public void TheStartScreenListsThePlayersOfTheGameFile()
        {
            using (var intro = new Intro())
            {
                FormHandlers.Raise(intro, "Intro_Load");
                // Ana and Luis must be listed, in this order, from the game file.
                Assert.Equal(new[] { "Ana", "Luis" }, FormHandlers.Field<ComboBox>(intro, "ListaUsuarios").Items.Cast<string>());
            }
        }

        [Fact]
        public void AGameLoadedFromTheGameFileIsSavedAndLoadsBackAsItWas()
        {
            var datos = new ManejadorDatos("Prueba", false);
            // The save is a copy of Juego.xml renamed to player Prueba, so CargadorJuego2 loads
            // its seven groups under that name.
            File.Copy("Almacenamiento integrado/Evolucion/Juego.xml", "Almacenamiento integrado/Evolucion/Prueba.xml", true);
            File.WriteAllText("Almacenamiento integrado/Evolucion/Prueba.xml",
                File.ReadAllText("Almacenamiento integrado/Evolucion/Prueba.xml").Replace("nombre=\"Ana\"", "nombre=\"Prueba\""));
            datos.CargadorJuego2();
            Assert.Equal(7, datos.NGruposClase);

            var grupos = new Hashtable();
            Especie[] especies = (Especie[])Enum.GetValues(typeof(Especie));
            for (int i = 0; i < 12; i++)
            {
                // Twelve groups, one per species of the first twelve, with counts 5 to 16,
                // positions 10i,20i and teams 1, 2, 3 in turn, replace the loaded groups before
                // Guardar.
                var grupo = new GrupoClase(especies[i], 5 + i, 10 * i, 20 * i, 1 + i % 3, mapa) { IdGrupoClase = i, NivelSaciedadActual = 7 };
                grupos.Add(i, new ManejadorGrupoClase { Grupo = grupo });
            }
            datos.TablaManejadoresId = grupos;
            datos.TablaManejadoresIdNido = new Hashtable { { 0, new ManejadorNido { Nido = new Nido(Especie.AveLight, 30, 40, 100000, 0, false, mapa) } } };
            datos.Guardar();

            var cargados = new ManejadorDatos("Prueba", false);
            cargados.CargadorJuego2();
            // The file is deleted before the asserts, so a failing assert cannot leave it behind.
            File.Delete("Almacenamiento integrado/Evolucion/Prueba.xml");
            Assert.Equal("MapaPez", cargados.CargarMapa.Nombre);
            // Groups are compared ordered by id, so the saved order does not matter.
            Assert.Equal(Enumerable.Range(0, 12).Select(i => especies[i]), cargados.GruposClase.OrderBy(g => g.id).Select(g => g.tipo));
            Assert.Equal(Enumerable.Range(0, 12).Select(i => 5 + i), cargados.GruposClase.OrderBy(g => g.id).Select(g => g.cantidad));
            Assert.Equal(Especie.AveLight, cargados.Nidos[0].Tipo);
        }

        [Fact]
        public void EachGroupOfASavedGameStartsInTheManagerOfItsId()
        {
            // Ana's game saved as Prueba's, its first group (20 units) under id 9, as a save writes
            // the groups in the order of its table.
            string archivo = "Almacenamiento integrado/Evolucion/Prueba.xml";
            string juegoAna = File.ReadAllText("Almacenamiento integrado/Evolucion/Juego.xml").Replace("nombre=\"Ana\"", "nombre=\"Prueba\"");
            // The count of 1 makes Replace change only the first match.
            File.WriteAllText(archivo, new Regex("<Id>0</Id>").Replace(juegoAna, "<Id>9</Id>", 1));
            var juego = new Juego(new ManejadorGrafico(), "Prueba");
            File.Delete(archivo);
            Thread partida = Jugar(juego);

            // Single fails if no manager, or more than one, carries id 9.
            ManejadorGrupoClase nueve = FormHandlers.Field<Hashtable>(juego, "tablaManejadoresId").Values.Cast<ManejadorGrupoClase>().Single(m => m.IdMGC == 9);
            Assert.Equal(20, nueve.Grupo?.Cantidad);
            Parar(juego, partida);
        }

        [Fact]
        public void AManagerWalksItsGroupToTheTapCentredOnIt()
        {
            var grupo = new GrupoClase(Especie.PezBasico, 10, 50, 50, 1, mapa);
            ManejadorGrupoClase manejador = Manejador(grupo);
            // With the view at x 100, a tap at 40,100 must leave the group, once it stops, at
            // 128,88.
            mapa.FocoMapaX = 100;
            manejador.MoverA(40, 100);

            Assert.True(Esperar(() => !grupo.Moviendose));
            Assert.Equal(new[] { 128, 88 }, new[] { grupo.PosicionX, grupo.PosicionY });
        }

        [Fact]
        public void AnAttackerHitsItsEnemyUntilItDiesAndFeedsOnIt()
        {
            // A hungry attacker of 30 units against 3. Both managers are in the attacker's table
            // so AtacaA can reach the target; satiety above 0 afterwards shows the kill fed it.
            var atacante = new GrupoClase(Especie.PezHeavy, 30, 50, 50, 1, mapa) { NivelSaciedadActual = 0 };
            var enemigo = new GrupoClase(Especie.PezBasico, 3, 60, 50, 2, mapa);
            ManejadorGrupoClase manejador = Manejador(atacante);
            var objetivo = new ManejadorGrupoClase { Grupo = enemigo };
            manejador.TablaManejadoresId = new Hashtable { { 0, manejador }, { 1, objetivo } };
            manejador.AtacaA(objetivo);

            Assert.True(Esperar(() => enemigo.Cantidad <= 0));
            Assert.True(atacante.NivelSaciedadActual > 0);
        }

        [Fact]
        public void EggsLaidInANestMatureAndHatchIntoANewGroup()
        {
            var nido = new Nido(Especie.PezBasico, 100, 100, 100000, 0, false, mapa);
            var madre = new GrupoClase(Especie.PezBasico, 10, 40, 40, 1, mapa);
            var manejador = new ManejadorNido { Nido = nido };
            // The nest manager's thread must run for the eggs to mature; the test waits first for
            // the nest to be taken, then for it to mature.
            Arrancar(manejador, manejador.Actualizar);
            Manejador(madre).PonerHuevo(nido, 100, 100);
            Assert.True(Esperar(() => nido.Ocupado));

            Assert.True(Esperar(() => nido.Maduro));
            // The brood is hatched by hand and must be five PezBasico units on team 1.
            GrupoClase cria = nido.Independizar(mapa);
            Assert.Equal(new[] { 5, 1 }, new[] { cria.Cantidad, cria.Equipo });
            Assert.Equal(Especie.PezBasico, cria.Tipo);
        }

        [Fact]
        public void ARestartStartsTheGroupsOfTheGameFileFullAsTheStartDoes()
        {
            var juego = new Juego(new ManejadorGrafico(), "Ana");
            Thread partida = Jugar(juego);
            // The loop runs once so the game's groups and managers exist, and stops before
            // ResetearJuego is called by reflection.
            Parar(juego, partida);
            typeof(Juego).GetMethod("ResetearJuego", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(juego, null);

            var grupos = FormHandlers.Field<Hashtable>(juego, "tablaManejadoresId").Values.Cast<ManejadorGrupoClase>()
                .Select(m => m.Grupo).Where(g => g != null).ToList();
            Assert.Equal(7, grupos.Count);
            // Each of the file's seven groups must come back full: satiety equals units times
            // satiety per unit.
            Assert.All(grupos, g => Assert.Equal(g.Cantidad * g.SaciedadUnidad, g.NivelSaciedadActual));
        }

        [Fact]
        public void AFedGroupGoesOnEvolvingAfterAPause()
        {
            var grupo = new GrupoClase(Especie.PezBasico, 10, 50, 50, 1, mapa);
            ManejadorGrupoClase manejador = Manejador(grupo);
            // The level must rise both before the pause and after Despausa, so evolution goes on
            // across a pause.
            Assert.True(Esperar(() => grupo.NivelEvolucionActual > 0));
            manejador.Pausa();
            Thread.Sleep(100);
            manejador.Despausa();
            int nivel = grupo.NivelEvolucionActual;

            Assert.True(Esperar(() => grupo.NivelEvolucionActual > nivel));
        }

        [Fact]
        public void ANestGuardGoesOnGuardingAfterAPauseAndComesBackOnceWhenItsUnitsDie()
        {
            var nido = new Nido(Especie.PezBasico, 100, 100, 100000, 0, false, mapa);
            var guardia = new GrupoClase(Especie.PezBasico, 10, 100, 100, 2, mapa);
            ManejadorGrupoClase manejador = Manejador(guardia);
            // The enemy-team manager is given the nest only after it clears Flag; after a pause
            // and resume it must still hold the same group.
            Assert.True(Esperar(() => !manejador.Flag));
            manejador.AsignarNido(nido);
            manejador.Pausa();
            Thread.Sleep(100);
            manejador.Despausa();
            Thread.Sleep(100);
            Assert.Same(guardia, manejador.Grupo);

            // With no units left, a 50-unit group must come back. Setting 10 afterwards must still
            // read 10 half a second later, so it comes back only once.
            guardia.Cantidad = 0;
            Assert.True(Esperar(() => guardia.Cantidad == 50));
            guardia.Cantidad = 10;
            Thread.Sleep(500);
            Assert.Equal(10, guardia.Cantidad);
        }

        [Fact]
        public void ADragWithAutoAttackOnSelectsTheOwnGroupsItCovers()
        {
            var pantalla = new ManejadorGrafico();
            var juego = new Juego(pantalla, "Ana");
            // The window is shown and the loop started before xdotool moves the real mouse.
            pantalla.Show();
            Thread partida = Jugar(juego);
            juego.autoAtaque = true;
            // Groups 0 and 1 of the game file stand at 60,60 and 110,90 of the map, seen from 1,1.
            foreach (string paso in new[] { "mousemove --sync 40 40 mousedown 1", "mousemove --sync 41 41", "mousemove --sync 140 120", "mouseup 1" })
            {
                Process.Start("xdotool", paso).WaitForExit();
                // DoEvents after each step lets the form handle the input on this thread. The drag
                // from 40,40 to 140,120 must cover exactly the two groups named above.
                for (int i = 0; i < 20; i++) { Application.DoEvents(); Thread.Sleep(10); }
            }

            Assert.Equal(2, pantalla.TablaManejadoresIdSeleccionTmp.Count);
            Parar(juego, partida);
            pantalla.Close();
        }

        [Fact]
        public void TheF1HardwareKeyTurnsOnAutoAttack()
        {
            var pantalla = new ManejadorGrafico();
            var juego = new Juego(pantalla, "Ana");
            pantalla.Show();
            // F1 is pressed over the game's window, as at this machine's keyboard.
            Process.Start("xdotool", "mousemove --sync 100 100 key F1").WaitForExit();
            // DoEvents runs inside the condition, so the key press reaches the form while Esperar
            // polls.
            Assert.True(Esperar(() => { Application.DoEvents(); return juego.autoAtaque; }));
            pantalla.Close();
        }
    }
}
