/*
 * Runs one game session. It loads the user's saved state and starts a fixed pool of group-manager
 * threads plus one thread per nest, then fills them with the groups and nests from the loaded
 * data. Then CicloJuego loops, handing copies of the visible groups and nests to ManejadorGrafico
 * for drawing. Mouse events raised by ManejadorGrafico select, move and send groups to attack, lay
 * eggs in and hatch nests, and drive the pause, exit and restart menus. Managers are reached
 * through Hashtables keyed by thread id, with arrays holding those keys in creation order, and Run
 * builds them all before it calls CicloJuego. When no team 1 group that can still evolve is left,
 * the loop disposes all timers, reloads the starting data and shows the restart menu.
 */
using Modelo;
using System;
using MotorSonido;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Threading;
namespace Test
{
	public class Evolucion
	{
		/// <summary>
		/// Size of the group-manager pool: Run creates exactly this many managers and threads, with
		/// IdMGC 0 to 59, and every loop over groups walks all of them whether or not they hold a
		/// group.
		/// </summary>
		private const int MAXTHREAD = 60;
		/// <summary>
		/// Keeps CicloJuego looping; set to false only from the restart and exit menus in MouseUp.
		/// </summary>
		private bool jugando;
		private ArrayList grupoAnimales;
		private ArrayList nidos;
		/// <summary>
		/// Maps the ManagedThreadId of each manager's thread to its ManejadorGrupoClase;
		/// ids_tablaManejadores[i] holds the key for the manager with IdMGC i, so index i reaches
		/// manager i.
		/// </summary>
		private Hashtable tablaManejadoresId;
		private Hashtable tablaManejadoresIdNido;
		/// <summary>
		/// Currently selected team 1 groups, keyed the same way as tablaManejadoresId; filled by
		/// MouseUp and emptied by Deseleccionar.
		/// </summary>
		private Hashtable tablaManejadoresIdSeleccion;
		private int[] ids_tablaManejadores;
		private int[] ids_tablaManejadoresNidos;
		private ManejadorGrafico manejadorGrafico;
		private ManejadorSonido manejadorSonido;
		private Modelo.Definiciones def;
		/// <summary>
		/// Drag-selection state in screen pixels: mISX/mISY is where the drag started and mFSX/mFSY
		/// the signed extent, which goes negative when dragging left or up until MouseUp normalises
		/// it.
		/// </summary>
		private int mISX, mISY, mFSX, mFSY;
		/// <summary>
		/// multipleSeleccion turns true once a drag has grown past the 5-pixel threshold;
		/// multipleSeleccionMover turns true on the first move with a button down, when the start
		/// point is recorded.
		/// </summary>
		private bool multipleSeleccion;
		private bool multipleSeleccionMover;
		private int nNidos;
		private ManejadorDatos manejadorDatos;
		private Thread[] todoThread;
		private bool pausa;
		private string usuario;
        /// <summary>
        /// Public and read by MouseUp to turn a tap on a group into an auto-attack order; MouseUp
        /// resets it to false after every tap it handles in play.
        /// </summary>
        public bool autoAtaque;
		/// <summary>
		/// When true, the next tap shows the zone type under it instead of issuing a command, and
		/// the flag is cleared.
		/// </summary>
		private bool verZona;
		private HButtons botones;
		
		/// <summary>
		/// Subscribes to the graphics handler's mouse events, loads the saved game for user u and
		/// installs its map. The map is assigned before ManejadorSonido is built because the sound
		/// handler takes the map name.
		/// </summary>
		public Evolucion(ManejadorGrafico r, string u)
		{
			def = new Modelo.Definiciones();
			grupoAnimales = new ArrayList();
			nidos = new ArrayList();
			tablaManejadoresId = new Hashtable();
			tablaManejadoresIdNido = new Hashtable();
			tablaManejadoresIdSeleccion = new Hashtable();
			ids_tablaManejadores = new int[MAXTHREAD];
			todoThread = new Thread[MAXTHREAD];
			
			manejadorGrafico = r;
			manejadorGrafico.MouseDown += new MouseEventHandler(MouseDown);
			manejadorGrafico.MouseUp += new MouseEventHandler(MouseUp);
			manejadorGrafico.MouseMove += new MouseEventHandler(MouseMove);
			
			// Sprites are loaded before any GrupoClase or Nido is created in Run, since those take
			// graphics from this collection.
			ColeccionImagen.Instance.LoadSprites();
			jugando=true;
			mISX=0;
			mISY=0;
			mFSX=0;
			mFSY=0;
			multipleSeleccion=false;
			multipleSeleccionMover=false;
			usuario=u;
			manejadorDatos = new ManejadorDatos(u, false);
			// se cargan los datos
			manejadorDatos.CargadorJuego2();
			// se cargan mapas
			manejadorGrafico.Mapa=manejadorDatos.CargarMapa;
			
			manejadorSonido = new ManejadorSonido(manejadorGrafico.Mapa.Nombre);
			/*Crear sonido gestor*/
			pausa=false;
			autoAtaque = false;
			verZona = false;
			botones = new HButtons(this);
		}
		
		/// <summary>
		/// Runs on its own thread and never returns until the game ends, because it finishes by
		/// entering CicloJuego. It builds every manager first, pauses them, fills them with loaded
		/// groups and nests, and only then resumes them.
		/// </summary>
		public void Run()
		{
			Thread tr;
			ThreadStart t;
			ManejadorGrupoClase tmp;
			ManejadorGrupoClase tmp2 = null;
			GrupoClase grupo;
			int id = 0;
			int i = 0;
			
			// se crean los manejadores de cada todo
			for(i = 0; i < MAXTHREAD; i++)
			{
				// IdMGC is the pool index, so the saved group ids in ManejadorDatos must fall in 0
				// to MAXTHREAD-1 to be placed.
				tmp = new ManejadorGrupoClase();
				tmp.IdMGC = i;
				t = new ThreadStart(tmp.Actualizar);
				tr = new Thread(t);
				// The thread id is read before Start and used as the table key; it is fixed for
				// the thread's lifetime.
				id = tr.ManagedThreadId;
				tablaManejadoresId.Add(id, tmp);
				ids_tablaManejadores[i] = id;
				tr.IsBackground = true;
				todoThread[i] = tr;
				tr.Start();
			}
			for(i = 0; i < MAXTHREAD; i++)
			{
				tmp = (ManejadorGrupoClase)(tablaManejadoresId[ids_tablaManejadores[i]]);
				// Each manager gets its own shallow copy of the full table, so managers can look
				// each other up; the copies share the same manager objects.
				tmp.TablaManejadoresId = (Hashtable)tablaManejadoresId.Clone();
			}
			// The threads are already running at this point; Pausar holds them while groups are
			// assigned, and the Despausar near the end of Run releases them.
			Thread.Sleep(10);
			Pausar();
			
			// se instancian los grupos de clase con los datos cargados
			for(int j = 0; j < manejadorDatos.NGruposClase; j++)
			{
				// Linear search for the manager whose IdMGC equals the record's id; if none
				// matches, tmp ends on the last manager and the id check below skips the record,
				// so for example a saved id of 75 places no group.
				tmp = null;
				for(i = 0; i < MAXTHREAD; i++)
				{
					tmp = (ManejadorGrupoClase)(tablaManejadoresId[ids_tablaManejadores[i]]);
					if(tmp.IdMGC == manejadorDatos.GruposClase[j].id)
					{
						break;
					}
				}
				if(tmp.IdMGC == manejadorDatos.GruposClase[j].id)
				{
					grupo = new GrupoClase(manejadorDatos.GruposClase[j].tipo, manejadorDatos.GruposClase[j].cantidad, manejadorDatos.GruposClase[j].posX, manejadorDatos.GruposClase[j].posY, manejadorDatos.GruposClase[j].equipo, manejadorGrafico.Mapa);
					tmp.Grupo = grupo;
					tmp.Grupo.IdGrupoClase = manejadorDatos.GruposClase[j].id;
					// Posiciones absolutas del mapa
					tmp.Grupo.PosicionXAbs = manejadorDatos.GruposClase[j].posicionXAbs;
					tmp.Grupo.PosicionYAbs = manejadorDatos.GruposClase[j].posicionYAbs;
					// Niveles de saciedad y evolución
					tmp.Grupo.NivelSaciedadActual = manejadorDatos.GruposClase[j].saciedad;
					tmp.Grupo.NivelEvolucionActual = manejadorDatos.GruposClase[j].evolucion;
					// A negative stored saciedad means none was saved, so the level is recomputed
					// as group size times per-unit saciedad, for example 4 units at 10 each gives
					// 40.
					if(manejadorDatos.GruposClase[j].saciedad < 0)
					{
						tmp.Grupo.NivelSaciedadActual = grupo.Cantidad * grupo.SaciedadUnidad;						
					}
					else
					{
						tmp.Grupo.NivelSaciedadActual = manejadorDatos.GruposClase[j].saciedad;
					}
					
					// The fight flags arrive as text, and only the exact string "True" enables
					// them; the enemy is the manager whose IdMGC matches the saved idEnemigo.
					if(manejadorDatos.GruposClase[j].atacado.Equals("True"))
					{
						tmp.Atacado = true;
						tmp.Grupo.Peleando = true;						
						for(i = 0; i < MAXTHREAD; i++)
						{
							tmp2 = (ManejadorGrupoClase)(tablaManejadoresId[ids_tablaManejadores[i]]);
							if(tmp2.IdMGC == manejadorDatos.GruposClase[j].idEnemigo)
							{
								break;
							}
						}
						tmp.Enemigo = tmp2;
					}
					else
					{
						tmp.Atacado = false;
					}
					
					if(manejadorDatos.GruposClase[j].atacar.Equals("True"))
					{
						tmp.Atacar = true;
						tmp.Grupo.Peleando = true;						
						for(i = 0; i < MAXTHREAD; i++)
						{
							tmp2 = (ManejadorGrupoClase)(tablaManejadoresId[ids_tablaManejadores[i]]);
							if(tmp2.IdMGC == manejadorDatos.GruposClase[j].idEnemigo)
							{
								break;
							}
						}
						tmp.Enemigo = tmp2;
					}
					else
					{
						tmp.Atacar = false;
					}
					// Only visible groups are gathered by CicloJuego, so this line is what makes
					// the loaded group drawn.
					tmp.Grupo.Grafica.Visible = true;
				}
			}
			

			// --------------- priemro del principio se crean los managers de los nidos
			nNidos = manejadorDatos.NNidos;
			// One manager and thread per nest; the count comes from the loaded data and stays
			// fixed, as ResetearJuego reuses the same nNidos.
			ids_tablaManejadoresNidos = new int[nNidos];
			for(int j = 0; j < nNidos; j++)
			{
				ManejadorNido tmpnido;
				tmpnido = new ManejadorNido();
				tmpnido.IdMN = j;
				t = new ThreadStart(tmpnido.Actualizar);
				tr = new Thread(t);
				id = tr.ManagedThreadId;
				tablaManejadoresIdNido.Add(id, tmpnido);
				ids_tablaManejadoresNidos[j] = id;
				tr.IsBackground = true;
				tr.Start();
			}
			for(int j = 0; j < nNidos; j++)
			{
				ManejadorNido tmpnido;
				tmpnido = (ManejadorNido)(tablaManejadoresIdNido[ids_tablaManejadoresNidos[j]]);
				// Unlike the group managers, every nest manager shares this one table instead of a
				// copy.
				tmpnido.TablaManejadoresId = tablaManejadoresIdNido;
				
			}		
			// --------------para evitar cortes se preparan los managers y luego se instancian los nidos de 
			//             tal manera que la creacion de nidos no corta la ejecucion de los managers
			for(int j = 0; j < nNidos; j++)
			{
				ManejadorNido tmpnido;
				tmpnido = (ManejadorNido)(tablaManejadoresIdNido[ids_tablaManejadoresNidos[j]]);
				Nido nido;
				nido = new Nido(manejadorDatos.Nidos[j].Tipo, manejadorDatos.Nidos[j].PosX, manejadorDatos.Nidos[j].PosY, 100000, 0, false, manejadorGrafico.Mapa);
				tmpnido.Nido = nido;
				tmpnido.Nido.Grafica.Visible = true;
			}
			
			// ManejadorDatos gets its own copies of both tables; the copies hold the same manager
			// objects, so their current state is what it sees.
			manejadorDatos.TablaManejadoresId = (Hashtable)tablaManejadoresId.Clone();
			manejadorDatos.TablaManejadoresIdNido = (Hashtable)tablaManejadoresIdNido.Clone();

			// Resumes every manager and nest thread only after all groups and nests are assigned,
			// then starts background music for this map.
			Despausar();
			manejadorSonido.Tocar("fondo");
			CicloJuego();
		}
		
		/// <summary>
		/// Runs about every 10 ms until jugando is false. Each pass rebuilds the lists of visible
		/// groups and nests, plays the evolution sound for managers that flagged one, and checks
		/// whether the game is lost. It then hands clones of the lists to ManejadorGrafico, so
		/// drawing never walks the lists this loop clears.
		/// </summary>
		private void CicloJuego()
		{
			ManejadorGrupoClase grupo;
			ManejadorNido nido;
			int n = 0;
			int i = 0;
			
			while(jugando)
			{
				n = 0;
                try
                {
                    // These lists are reused each pass; MouseUp also rebuilds grupoAnimales when a
                    // nest hatches.
                    grupoAnimales.Clear();
                    nidos.Clear();
                    
                    for (i = 0; i < MAXTHREAD; i++)
                    {
                        // grupos de clases
                        grupo = (ManejadorGrupoClase)(tablaManejadoresId[ids_tablaManejadores[i]]);
                        // n counts team 1 groups that are not yet at their final evolution; if,
                        // say, the only team 1 groups left are fully evolved or none remain, n
                        // stays 0 and the reset below runs.
                        if (grupo.Grupo != null)
                        {
                            if (grupo.Grupo.Equipo == 1 && !grupo.Grupo.EsFinalEvolucion)
                            {
                                n++;
                            }
                            if (grupo.Grupo.Grafica.Visible)
                            {
                                grupoAnimales.Add(grupo.Grupo);
                            }
							
							// The loop clears the flag after playing, so each raising of
							// HaEvolucionado plays the sound once.
							if(grupo.HaEvolucionado)
							{
								manejadorSonido.Tocar("evolucion");
								grupo.HaEvolucionado=false;
							}
                        }
                    }
                    for (int j = 0; j < nNidos; j++)
                    {
                        // nidos
                        nido = (ManejadorNido)(tablaManejadoresIdNido[ids_tablaManejadoresNidos[j]]);
                        if (nido.Nido != null)
                        {
                            if (nido.Nido.Grafica.Visible)
                            {
                                nidos.Add(nido.Nido);
                            }
                        }
                        
                    }
                    // The Reiniciar check stops the reset from repeating on every pass while the
                    // restart menu is on screen.
                    if (n < 1 && !manejadorGrafico.Reiniciar)
                    {
                        for (i = 0; i < MAXTHREAD; i++)
                        {
                            // grupos de clases
                            grupo = (ManejadorGrupoClase)(tablaManejadoresId[ids_tablaManejadores[i]]);
                            if (grupo.Grupo != null)
                            {
                                // Every group timer is disposed before the group is dropped, so no
                                // timer of the old game keeps firing against a null group.
                                if (grupo.TimerAtacar != null) { grupo.TimerAtacar.Dispose(); };
                                if (grupo.TimerEvolucion != null) { grupo.TimerEvolucion.Dispose(); };
                                if (grupo.TimerMortalidad != null) { grupo.TimerMortalidad.Dispose(); };
                                if (grupo.TimerMover != null) { grupo.TimerMover.Dispose(); };
                                if (grupo.TimerMoverIA != null) { grupo.TimerMoverIA.Dispose(); };
                                if (grupo.TimerRevivo != null) { grupo.TimerRevivo.Dispose(); };
                                if (grupo.TimerSaciedad != null) { grupo.TimerSaciedad.Dispose(); };
                                grupo.Grupo = null;
                            }
                        }
                        for (int j = 0; j < nNidos; j++)
                        {
                            // nidos
                            nido = (ManejadorNido)(tablaManejadoresIdNido[ids_tablaManejadoresNidos[j]]);
                            if (nido.Nido != null)
                            {
                                if (nido.TimerMaduracion != null) { nido.TimerMaduracion.Dispose(); };
                                nido.Nido = null;
                            }
                        }
                        // ResetearJuego refills the same managers with the starting data, Pausar
                        // freezes them, and setting Reiniciar shows the restart menu; MouseUp
                        // later resumes or ends the game from that menu.
                        ResetearJuego();
                        Pausar();
                        manejadorGrafico.Reiniciar = true;
                    }
                    // Clones are handed over so ManejadorGrafico can walk its own copy while this
                    // loop clears and refills the originals.
                    manejadorGrafico.GrupoAnimalesTmp = (ArrayList)grupoAnimales.Clone();
                    manejadorGrafico.NidosTmp = (ArrayList)nidos.Clone();
                    Thread.Sleep(10);
                }
                catch (Exception)
                {
                   // Se ha intentado eliminar un elemento de grupoAnimales o de nidos 
                   // mientras se estaban recorriendo en manejadorGrafico, esto sólo ocurre 
                   // si el juego se ha reiniciado pero no se puede recorrer,
                   // por lo tanto no se hace nada
                }
			}
		}
		
		/// <summary>
		/// Uses the screen position from Control.MousePosition, not the event arguments. During
		/// play, a press on the minimap scrolls the view; in the restart or exit menus it sets
		/// SobreBoton to the button pressed, 1 to 3 in menu order.
		/// </summary>
		private void MouseDown(object sender, EventArgs e)
		{
			int posx=Control.MousePosition.X;
			int posy=Control.MousePosition.Y;
			
			if(!manejadorGrafico.Salir)
			{
				if(!manejadorGrafico.Reiniciar)
				{
					if(EstaEnMiniMap(posx, posy))
					{
						manejadorGrafico.MoverPantalla(posx, posy);
					}
				}
				else
				{
					// Both tests are separate ifs, so a press outside both buttons leaves
					// SobreBoton unchanged here, unlike the exit menu below, which resets it to 0.
					if (manejadorGrafico.Mapa.Menu.Reiniciar().Contains(posx, posy))
                        manejadorGrafico.SobreBoton = 1;
					if (manejadorGrafico.Mapa.Menu.SalirReiniciar().Contains(posx, posy))
                        manejadorGrafico.SobreBoton = 2;
				}
			}
			else
			{
				if (manejadorGrafico.Mapa.Menu.Volver().Contains(posx, posy))
                    manejadorGrafico.SobreBoton = 1;
				else if (manejadorGrafico.Mapa.Menu.GuardarSalir().Contains(posx, posy))
                    manejadorGrafico.SobreBoton = 2;
				else if (manejadorGrafico.Mapa.Menu.Fin().Contains(posx, posy))
                    manejadorGrafico.SobreBoton = 3;
                else
                    manejadorGrafico.SobreBoton = 0;
			}
		}
		
		private void MouseMove(object sender, EventArgs e)
		{
			// The stylus moves only while it touches the screen; a mouse also moves with no
			// button down, and that is no drag.
			if(Control.MouseButtons == MouseButtons.None) return;
			// During play, a drag on the minimap scrolls the view, and a drag inside the game area
			// grows the selection rectangle; in the menus it only updates which button is hovered.
			int posx=Control.MousePosition.X;
			int posy=Control.MousePosition.Y;
			if(!manejadorGrafico.Salir)
			{
				if(!manejadorGrafico.Reiniciar)
				{
					if(EstaEnMiniMap(posx, posy))
					{
						manejadorGrafico.MoverPantalla(posx, posy);
					}
					else
					if(posy < def.TamanoPantallaY && posx < def.TamanoPantallaX)
					{
						// The first move of a drag only records the start point; no rectangle is
						// drawn until a later move.
						if(!multipleSeleccionMover)
						{
							multipleSeleccionMover = true;
							mISX=posx;
							mISY=posy;
						}
						else
						{
							// Both axes must move more than 5 pixels, so from a start of (10,10) a
							// move to (14,30) draws nothing because dx is only 4.
							if(Math.Abs(posx - mISX) > 5 && Math.Abs(posy - mISY) > 5)
							{
								// The old selection is cleared only on the first move that shows a
								// rectangle, not on every later move.
								if(multipleSeleccionMover && !multipleSeleccion)
								{
									Deseleccionar();
								}
								multipleSeleccion = true;
								// The extent is kept signed here; a drag from x 100 to x 70 gives
								// mFSX = -30, which MouseUp turns into a positive width.
								mFSX=posx-mISX;
								mFSY=posy-mISY;
								manejadorGrafico.RectanguloSeleccion(mISX, mISY, mFSX, mFSY);
							}
						}
					}
				}
				else{
					if (manejadorGrafico.Mapa.Menu.Reiniciar().Contains(posx, posy)) manejadorGrafico.SobreBoton = 1;
					else if (manejadorGrafico.Mapa.Menu.SalirReiniciar().Contains(posx, posy)) manejadorGrafico.SobreBoton = 2;
					else manejadorGrafico.SobreBoton = 0;
				}
			}
			else{
				if (manejadorGrafico.Mapa.Menu.Volver().Contains(posx, posy)) manejadorGrafico.SobreBoton = 1;
				else if (manejadorGrafico.Mapa.Menu.GuardarSalir().Contains(posx, posy)) manejadorGrafico.SobreBoton = 2;
				else if (manejadorGrafico.Mapa.Menu.Fin().Contains(posx, posy)) manejadorGrafico.SobreBoton = 3;
				else manejadorGrafico.SobreBoton = 0;
			}
		}
		/// <summary>
		/// Clears the pause on the menu, every group manager and every nest manager, then the local
		/// and graphics flags. Pausar below mirrors it exactly.
		/// </summary>
		private void Despausar()
		{
			manejadorGrafico.Mapa.Menu.EnPausa = false;
			ManejadorGrupoClase manejador;
			for(int i = 0; i < MAXTHREAD; i++)
			{
				manejador = (ManejadorGrupoClase)(tablaManejadoresId[ids_tablaManejadores[i]]);
				manejador.Despausa();
			}
			ManejadorNido nido;
			for(int i = 0; i < nNidos; i++)
			{
				nido = (ManejadorNido)(tablaManejadoresIdNido[ids_tablaManejadoresNidos[i]]);
				nido.Despausa();
			}
			pausa=false;
			manejadorGrafico.Pausa = false;
		}
		
		private void Pausar()
		{
			manejadorGrafico.Mapa.Menu.EnPausa = true;
			ManejadorGrupoClase manejador;
			for(int i = 0; i < MAXTHREAD; i++)
			{
				manejador = (ManejadorGrupoClase)(tablaManejadoresId[ids_tablaManejadores[i]]);
				manejador.Pausa();
			}
			ManejadorNido nido;
			for(int i = 0; i < nNidos; i++)
			{
				nido = (ManejadorNido)(tablaManejadoresIdNido[ids_tablaManejadoresNidos[i]]);
				nido.Pausa();
			}
			pausa=true;
			manejadorGrafico.Pausa = true;
		}
		
		/// <summary>
		/// Acts on the release and handles one of three states: the exit menu (Salir), the restart
		/// menu (Reiniciar) or play. In play the first matching test wins, in this order: minimap,
		/// exit button, minimap-zones toggle, pause toggle, zone query, then a selection or a
		/// command to the selected groups.
		/// </summary>
		private void MouseUp(object sender, EventArgs e)
		{
			int posx=Control.MousePosition.X;
			int posy=Control.MousePosition.Y;
		bool encontradoGrupo;
		bool encontradoNido;
		ManejadorGrupoClase tmp;
		bool ok;
		int i;
		ManejadorGrupoClase gr2;
		IDictionaryEnumerator enumSel;
		int contador;
		bool gruposAnimales;
		int s;
		ManejadorNido nido;
		ManejadorGrupoClase g;
		IDictionaryEnumerator dic;
		GrupoClase grupoNido;

			
			if(!manejadorGrafico.Salir)
			{
				if(!manejadorGrafico.Reiniciar)
				{
					// Any zone text from an earlier query is cleared on every release during play.
					manejadorGrafico.VerZona = "";
				
					encontradoGrupo = false;
					encontradoNido = false;
					ManejadorGrupoClase grupoObjetivo = null;
					if(EstaEnMiniMap(posx, posy))
					{
						manejadorGrafico.MoverPantalla(posx, posy);
					}
					else if(manejadorGrafico.Mapa.Menu.Salir().Contains(posx, posy))
					{
						manejadorGrafico.Salir = true;
						Pausar();
					}
					else if(manejadorGrafico.Mapa.Menu.ZonasMiniMap().Contains(posx, posy))
					{
						manejadorGrafico.MiniMapSinZonas = !manejadorGrafico.MiniMapSinZonas;
					}
					else if(manejadorGrafico.Mapa.Menu.Pausar().Contains(posx, posy))
					{
						if(pausa)
						{
							Despausar();
						}
						else
						{
							Pausar();
						}
					}
					else
					if(verZona)
					{
						// Only the four listed species set a text; any other zone type leaves
						// VerZona empty.
						switch(manejadorGrafico.Mapa.ObtenerTipoZona(posx,posy))
						{
							case Especie.PEZ : manejadorGrafico.VerZona="Zona:\nLamprea"; break;
							case Especie.ANFIBIO : manejadorGrafico.VerZona="Zona:\nPez Espada"; break;
							case Especie.REPTIL : manejadorGrafico.VerZona="Zona:\nTiburón"; break;
							case Especie.AVE : manejadorGrafico.VerZona="Zona:\nTritón"; break;
						}
						verZona = false;
					}
					else
					{
						// A drag that got past the 5-pixel threshold selects groups; otherwise the
						// release is treated as a tap.
						if(multipleSeleccion)
						{
							// A drag selects as it does without auto-attack.
							autoAtaque = false;
							// Moves the origin to the top-left corner so the rectangle has
							// positive size; for mISX 100 and mFSX -30 the rectangle starts at 70
							// and is 30 wide.
							if(mFSX < 0)
							{
								mISX+=mFSX;
								mFSX=Math.Abs(mFSX);
							}
							if(mFSY < 0)
							{
								mISY+=mFSY;
								mFSY=Math.Abs(mFSY);
							}
							ok=false;
							for(i = 0; i < MAXTHREAD; i++)
							{
								tmp = (ManejadorGrupoClase)(tablaManejadoresId[ids_tablaManejadores[i]]);
								try
								{
									if(tmp.Grupo != null)
									{
										// The screen rectangle is shifted by the map focus to
										// compare it with group map positions, and only team 1
										// groups can be selected.
										if((new Rectangle(mISX + manejadorGrafico.Mapa.FocoMapaX,mISY+ manejadorGrafico.Mapa.FocoMapaY, mFSX,mFSY).Contains(tmp.Grupo.PosicionX, tmp.Grupo.PosicionY))
										   && tmp.Grupo.Equipo == 1)
										{
											tmp.Grupo.Seleccionado = true;
											ok=true;
											encontradoGrupo = true;
											// Hashtable.Add throws on a key already present; the
											// surrounding catch swallows it, so a group already
											// selected stays in the table unchanged.
											tablaManejadoresIdSeleccion.Add(ids_tablaManejadores[i], tmp);
											manejadorGrafico.GrupoClase=tmp.Grupo;
										}
									}
								}catch(Exception)
								{
								}
							}
							if(ok) manejadorSonido.Tocar("seleccionar");		
						}
						else
						{
							// On a tap, the last group hit decides the action: a team 1 group
							// without auto-attack replaces the selection, a team 1 group with
							// auto-attack becomes the auto-attack target, and a group of another
							// team becomes the attack target.
							for(i = 0; i < MAXTHREAD; i++)
							{
								tmp = (ManejadorGrupoClase)(tablaManejadoresId[ids_tablaManejadores[i]]);
								try
								{
									if(tmp.Grupo != null)
									{
										if(tmp.EsSeleccionado(posx, posy) && tmp.Grupo.Equipo == 1 && !autoAtaque)
										{
											Deseleccionar();
											tmp.Grupo.Seleccionado = true;
											tablaManejadoresIdSeleccion.Add(ids_tablaManejadores[i], tmp);
											manejadorSonido.Tocar("seleccionar");
											encontradoGrupo = true;
											manejadorGrafico.GrupoClase=tmp.Grupo;
										}
										else
										{
											// si se hace click en un grupo enemigo, los seleccionados lo atacarán ...
											if(tmp.EsSeleccionado(posx, posy) && tmp.Grupo.Equipo == 1 && autoAtaque)
											{
												grupoObjetivo = tmp;
												encontradoGrupo = true;
											}
											else if(tmp.EsSeleccionado(posx, posy) && tmp.Grupo.Equipo != 1)
											{
												// encontradoNido is set here when the tapped group
												// is of another team; it sends the selected groups
												// to attack that group below.
												encontradoNido = true;
												grupoObjetivo = tmp;
												encontradoGrupo = true;
											}
										}
									}
								}catch(Exception)
								{
								}
							}
						}
						
						// The graphics copy of the selection is refreshed only when this tap or
						// drag changed the selection.
						if(encontradoGrupo && !autoAtaque)
						{
							// si se actualiza la tabla de selecionados para la grafica
							manejadorGrafico.TablaManejadoresIdSeleccionTmp = (Hashtable)tablaManejadoresIdSeleccion.Clone();
						}
						// With auto-attack, each selected group stops moving and is ordered to
						// auto-attack the tapped group.
						if(encontradoGrupo && autoAtaque)
						{
							enumSel = tablaManejadoresIdSeleccion.GetEnumerator();
							while(enumSel.MoveNext())
							{
								if(((ManejadorGrupoClase)enumSel.Value).Grupo != null)
								{
									gr2 = (ManejadorGrupoClase)enumSel.Value;
									if(gr2.Grupo != null)
									{
										gr2.Grupo.Moviendose=false;
										gr2.AutoAtacar=false;
										gr2.AutoAtacaA(grupoObjetivo);
									}
								}
							}
							manejadorSonido.Tocar("atacar");
						}
						else
						if(!encontradoGrupo)
						{
							// se hace movimiento de grupo
							if(!EstaEnMenu(posx, posy))
							{
								// A tap on empty ground moves every selected group, each offset 6
								// pixels more than the previous one on both axes, so the third
								// group goes to (x+12, y+12) and the groups do not stack on one
								// point.
								contador = 0;
								gruposAnimales=false;									
								enumSel = tablaManejadoresIdSeleccion.GetEnumerator();
								while(enumSel.MoveNext())
								{
									if(((ManejadorGrupoClase)enumSel.Value).Grupo != null)
									{
										gr2 = (ManejadorGrupoClase)enumSel.Value;
										if(gr2.Grupo != null)
										{
											gr2.MoverA(posx+contador*6, posy+contador*6);
											contador++;
											gruposAnimales=true;
										}
									}
								}
								if(gruposAnimales) manejadorSonido.Tocar("mover");
							}
						}
						// Taps in the menu area below the map never issue attack or move orders.
						if(encontradoNido)
						{
							// atacar
							if(!EstaEnMenu(posx, posy))
							{
								enumSel = tablaManejadoresIdSeleccion.GetEnumerator();
								while(enumSel.MoveNext())
								{
									if(((ManejadorGrupoClase)enumSel.Value).Grupo != null)
									{
										gr2 = (ManejadorGrupoClase)enumSel.Value;
										if(gr2.Grupo != null)
										{
											gr2.Grupo.Moviendose=false;
											gr2.Atacar=false;
											gr2.AtacaA(grupoObjetivo);
										}
									}
								}
								manejadorSonido.Tocar("atacar");
							}
						}
						else if(!encontradoGrupo)
						{
						
							// Runs only when no group was tapped, once per nest; for each nest the
							// selected groups are sent to the tap point again, and g becomes the
							// last selected group whose species matches that nest.
							for(s = 0; s < nNidos; s++)
							{
								nido = (ManejadorNido)(tablaManejadoresIdNido[ids_tablaManejadoresNidos[s]]);
								if(nido.Nido != null)
								{
									// poner huevo o recolectar
									if(!EstaEnMenu(posx, posy))
									{
										contador = 0;
										g = null;
										enumSel = tablaManejadoresIdSeleccion.GetEnumerator();
										while(enumSel.MoveNext())
										{
											if(((ManejadorGrupoClase)enumSel.Value).Grupo != null)
											{
												gr2 = (ManejadorGrupoClase)enumSel.Value;
												if(gr2.Grupo != null)
												{
													if(gr2.Grupo.Tipo == nido.Nido.Especie)
													{
														g = gr2;
													}
													gr2.MoverA(posx+contador*6, posy+contador*6);
													contador++;
												}
											}
										}
										
										// An empty nest under the tap gets an egg from a matching
										// team 1 group; with no such group the nest is only
										// selected for display.
										if(nido.EsSeleccionado(posx,posy) && !nido.Nido.Ocupado)
										{
											if(g != null && g.Grupo.Equipo == 1 && !nido.Nido.Ocupado)
											{
												g.PonerHuevo(nido.Nido, posx, posy);
											}
											else
											{
												nido.Seleccionado = true;
												manejadorGrafico.Nido = nido.Nido;
												manejadorSonido.Tocar("seleccionar");
											}
										}
										else if(nido.EsSeleccionado(posx,posy) && nido.Nido.Ocupado && nido.Nido.Maduro && g == null)
										{
											// A ripe nest tapped with no matching group hatches
											// into the first manager that holds no group, the new
											// group joins team 1, and the visible list is rebuilt
											// right away so it is drawn before CicloJuego's next
											// pass.
											dic=tablaManejadoresId.GetEnumerator();
											while(dic.MoveNext())
											{
												if(!(((dic.Value) is ManejadorNido)) && ((ManejadorGrupoClase)dic.Value).Grupo == null)
												{
													grupoNido=nido.Nido.Independizar(manejadorGrafico.Mapa);
													((ManejadorGrupoClase)dic.Value).Grupo = grupoNido;
													((ManejadorGrupoClase)dic.Value).Grupo.Grafica.Visible=true;
													((ManejadorGrupoClase)dic.Value).Grupo.Equipo = 1;
													grupoAnimales.Clear();
													for(i = 0; i < MAXTHREAD; i++)
													{
														tmp = (ManejadorGrupoClase)(tablaManejadoresId[ids_tablaManejadores[i]]);
														if(tmp.Grupo != null)
														{
															if(tmp.Grupo.Grafica.Visible) grupoAnimales.Add(tmp.Grupo);
														}
													}
													manejadorGrafico.GrupoAnimalesTmp = (ArrayList)grupoAnimales.Clone();
													manejadorSonido.Tocar("nacer");
													break;
												}
											}
											// The nest is emptied even when no free manager was
											// found, so a hatch with all managers in use produces
											// no group.
											nido.Nido.Vaciar();
											nido.Nido.Ocupado=false;
											nido.Nido.Maduro=false;
										}
										else if(nido.EsSeleccionado(posx,posy) && nido.Nido.Ocupado && nido.Nido.Maduro && g != null)
										{
											// A ripe nest tapped with a matching group selected is
											// handed to that group's Unir instead of hatching.
											g.Unir(nido, posx, posy);
										}
										else if(nido.EsSeleccionado(posx,posy) && nido.Nido.Ocupado && !nido.Nido.Maduro && g == null)
										{
											manejadorGrafico.Nido = nido.Nido;
											nido.Seleccionado = true;
										}
										else
										{
											// Any nest not handled by the cases above is
											// deselected, so a tap elsewhere clears nest
											// selection.
											nido.Seleccionado = false;
										}
									}
								}							
							}
						}
					}
					// Drag state and auto-attack are reset after every handled release during
					// play, so auto-attack lasts for a single tap and the rectangle is erased.
					mISX=0;
					mISY=0;
					mFSX=0;
					mFSY=0;
					multipleSeleccion=false;
					multipleSeleccionMover=false;
					manejadorGrafico.RectanguloSeleccion(mISX, mISY, mFSX, mFSY);
					autoAtaque = false;
				}
				else// mouseup del reiniciar
				{
					// The game was already reset by CicloJuego before this menu appeared, so
					// Reiniciar only hides the menu and resumes the managers.
					if (manejadorGrafico.Mapa.Menu.Reiniciar().Contains(posx, posy))
					{
                        manejadorGrafico.Reiniciar = false;
                        manejadorGrafico.SobreBoton = 0;
                        Despausar();
					}
					else if (manejadorGrafico.Mapa.Menu.SalirReiniciar().Contains(posx, posy))
					{
                        // Leaving from the restart menu stops CicloJuego and tells the graphics
                        // handler to stop, with no save.
                        manejadorGrafico.Reiniciar = false;
                        manejadorGrafico.SobreBoton = 0;
                        jugando = false;
                        manejadorGrafico.Jugando = false;
					}
				}
			}
			else//mouseup del salir
			{
				if (manejadorGrafico.Mapa.Menu.Volver().Contains(posx, posy))
				{
					manejadorGrafico.Salir = false;
                    manejadorGrafico.SobreBoton = 0;
                    Despausar();
				}
				else if (manejadorGrafico.Mapa.Menu.Fin().Contains(posx, posy))
				{
					
					// Fin saves, waits two seconds, then ends both loops; GuardarSalir below saves
					// the same way but returns to play.
					manejadorDatos.Guardar();
					Thread.Sleep(2000);
					jugando = false;
					manejadorGrafico.Jugando = false;
				}
				else if (manejadorGrafico.Mapa.Menu.GuardarSalir().Contains(posx, posy))
				{
					manejadorDatos.Guardar();
					Thread.Sleep(2000);
                    manejadorGrafico.SobreBoton = 0;
                    Despausar();
					manejadorGrafico.Salir = false;
				}
			}
		}
		
		/// <summary>
		/// Plays the deselect sound even when nothing is selected, clears Seleccionado on each
		/// selected group still present, and empties both the local selection table and the copy
		/// held by ManejadorGrafico.
		/// </summary>
		private void Deseleccionar()
		{
			IDictionaryEnumerator enumSel = tablaManejadoresIdSeleccion.GetEnumerator();
			manejadorSonido.Tocar("deseleccionar");
			while(enumSel.MoveNext())
			{
				if(((ManejadorGrupoClase)enumSel.Value).Grupo != null)
				{
					ManejadorGrupoClase gr = (ManejadorGrupoClase)enumSel.Value;
					if(gr.Grupo != null)
					{
						gr.Grupo.Seleccionado=false;
					}
				}
			}
			manejadorGrafico.GrupoClase=null;
			manejadorGrafico.TablaManejadoresIdSeleccionTmp.Clear();
			tablaManejadoresIdSeleccion.Clear();
		}
		
		
		/// <summary>
		/// Rebuilds the starting position in the existing managers without creating threads. It
		/// loads a fresh ManejadorDatos for the user, drops every group, places groups by id as Run
		/// does, replaces each nest, and then sets Flag on every manager and nest that received
		/// one.
		/// </summary>
		private void ResetearJuego()
		{
			GrupoClase tmpg;
			ManejadorGrupoClase tmp;
			ManejadorGrupoClase tmp2 = null;
			ManejadorNido nido;
			int i = 0;
	
			ManejadorDatos datos = new ManejadorDatos(usuario, true);
			datos.CargadorJuego2();
			for (i = 0; i < MAXTHREAD; i++)
			{

				tmp = (ManejadorGrupoClase)(tablaManejadoresId[ids_tablaManejadores[i]]);
				tmp.Grupo=null;
			}
			
			for(int j = 0; j < datos.NGruposClase; j++)
			{
				// Same id search as in Run: a record whose id matches no IdMGC is skipped.
				tmp = null;
				for(i = 0; i < MAXTHREAD; i++)
				{
					tmp = (ManejadorGrupoClase)(tablaManejadoresId[ids_tablaManejadores[i]]);
					if(tmp.IdMGC == datos.GruposClase[j].id)
					{
						break;
					}
				}
				if(tmp.IdMGC == datos.GruposClase[j].id)
				{
					// crear grupo y asignar manejador
					tmpg = new GrupoClase(datos.GruposClase[j].tipo, datos.GruposClase[j].cantidad, datos.GruposClase[j].posX, datos.GruposClase[j].posY, datos.GruposClase[j].equipo, manejadorGrafico.Mapa);
					tmp.Grupo = tmpg;
					tmp.Grupo.IdGrupoClase = datos.GruposClase[j].id;
					// Posiciones absolutas del mapa
					tmp.Grupo.PosicionXAbs = datos.GruposClase[j].posicionXAbs;
					tmp.Grupo.PosicionYAbs = datos.GruposClase[j].posicionYAbs;
					// Niveles de saciedad y evolución
					tmp.Grupo.NivelSaciedadActual = datos.GruposClase[j].saciedad < 0 ? tmpg.Cantidad * tmpg.SaciedadUnidad : datos.GruposClase[j].saciedad;
					tmp.Grupo.NivelEvolucionActual = datos.GruposClase[j].evolucion;
					
					if(datos.GruposClase[j].atacado.Equals("True"))
					{
						tmp.Atacado = true;
						tmp.Grupo.Peleando = true;						
						for(i = 0; i < MAXTHREAD; i++)
						{
							tmp2 = (ManejadorGrupoClase)(tablaManejadoresId[ids_tablaManejadores[i]]);
							if(tmp2.IdMGC == datos.GruposClase[j].idEnemigo)
							{
								break;
							}
						}
						tmp.Enemigo = tmp2;
					}
					else
					{
						tmp.Atacado = false;
					}
					
					if(datos.GruposClase[j].atacar.Equals("True"))
					{
						tmp.Atacar = true;
						tmp.Grupo.Peleando = true;						
						for(i = 0; i < MAXTHREAD; i++)
						{
							tmp2 = (ManejadorGrupoClase)(tablaManejadoresId[ids_tablaManejadores[i]]);
							if(tmp2.IdMGC == datos.GruposClase[j].idEnemigo)
							{
								break;
							}
						}
						tmp.Enemigo = tmp2;
					}
					else
					{
						tmp.Atacar = false;
					}
					tmp.Grupo.Grafica.Visible=true;
				}
			} // fin del for de recorrido de grupos de clase
			
			

			// -----
			for(int j = 0; j < nNidos; j++)
			{
				ManejadorNido tmpnido;
				tmpnido = (ManejadorNido)(tablaManejadoresIdNido[ids_tablaManejadoresNidos[j]]);
				Nido nido1;
				// Nests are created for indexes 0 to nNidos-1 as counted by the first load,
				// reading the positions from the reloaded data.
				nido1 = new Nido(datos.Nidos[j].Tipo, datos.Nidos[j].PosX, datos.Nidos[j].PosY, 100000, 0, false, manejadorGrafico.Mapa);
				tmpnido.Nido = nido1;
				tmpnido.Nido.Grafica.Visible = true;
			}
			
			// se activan los flags
			for (i = 0; i < MAXTHREAD; i++)
			{

				// Flag is set only on managers that received a group and on nests that received a
				// nest.
				tmp = (ManejadorGrupoClase)(tablaManejadoresId[ids_tablaManejadores[i]]);
				if (tmp.Grupo != null)
				{
					tmp.Flag = true;
				}
			}
			
			// se activan los flags
			for (i = 0; i < nNidos; i++)
			{

				nido = (ManejadorNido)(tablaManejadoresIdNido[ids_tablaManejadoresNidos[i]]);
				if (nido.Nido != null)
				{
					nido.Flag = true;
				}
			}
		}
		
		/// <summary>
		/// Bounds are inclusive on both ends, so the hit area is one pixel wider and taller than
		/// the minimap size.
		/// </summary>
		private bool EstaEnMiniMap(int posx, int posy)
		{
			if(posy >= def.LugarMiniMapY && posy <= def.LugarMiniMapY+def.TamanoMiniMapY)
			if(posx >= def.LugarMiniMapX && posx <= def.LugarMiniMapX+def.TamanoMiniMapX)
			return true;
			return false;
		}
		/// <summary>
		/// Everything from LugarMenuY (y = 240) down counts as menu area, so taps there never move
		/// or order groups.
		/// </summary>
		private bool EstaEnMenu(int posx, int posy)
		{
			// Only the vertical position is tested; x has no effect.
			if(posy >= def.LugarMenuY)
			return true;
			return false;
		}
	}
}
