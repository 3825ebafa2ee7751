/*
 * Drives one group of units from Actualizar, a loop that never returns and sleeps 10 ms between
 * passes. Its first pass for a group builds that group's timers. Later passes handle pause,
 * hunger, evolution, laying eggs, joining a nest, chasing, fighting, dying and reviving, in that
 * order. Timer callbacks and outside callers mostly act by setting fields such as mover, pegar,
 * pausa and the two combat states, which the next pass reads and clears. MoverA and MoverAEnemigo
 * give the group a facing and the counters of an integer line walk that Grupo.Mover works from.
 * Nearby groups are found by scanning the shared table of managers, where an idle group can
 * ambush, be ambushed or recruit allies of the same Tipo.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using Modelo;
using System.Windows.Forms.Design;
using System.Xml.Serialization;

namespace Test
{
      /// <summary>
      /// Actualizar never returns, so it needs a thread of its own. That loop, the timer callbacks
      /// and the public methods all read and write these fields without any lock.
      /// </summary>
      public class ManejadorGrupoClase
      {
         /// <summary>
         /// Every manager in play, which can include this one. The idle scans in Actualizar cast
         /// each value to ManejadorGrupoClase, so the table must hold only managers.
         /// </summary>
         private Hashtable tablaManejadoresId;   //Colección de manejadores de Grupo de Clase
         GrupoClase grupo;                       //Grupo a controlar
         /// <summary>
         /// The last target given to MoverA or MoverAEnemigo. During a chase, a difference between
         /// this and the enemy's current position is what triggers a new MoverAEnemigo.
         /// </summary>
         private int xcoorI;
         private int ycoorI;
         /// <summary>
         /// Set by AtacaA, AutoAtacaA and AtacadoPor, and cleared on escape, on TerminoAyuda or
         /// when a blow fails. The combat branches rely on their catch clauses to end a fight whose
         /// enemy has gone.
         /// </summary>
         ManejadorGrupoClase enemigo = null;      //Grupo de clase enemigo
         /// <summary>
         /// While flag is true, setup is still owed for the current group. pegar allows one blow
         /// and mover one step, until something sets them again. flagEvolucion and
         /// flagEvolucionCambio are one-shot latches for the evolution timer.
         /// </summary>
         private bool atacar,autoAtacar, atacado, pegar, flag, flagEvolucion, flagEvolucionCambio, mover;
         /// <summary>
         /// These timers run their callbacks on thread-pool threads, not on the Actualizar thread.
         /// A pause disposes all of them, and the resume step builds new ones from the delegates
         /// kept below.
         /// </summary>
         System.Threading.Timer timerAtacar, timerEvolucion, timerMortalidad, timerMover, timerMoverIA, timerSaciedad, timerRevivo;
         /// <summary>
         /// It is 0 while mortality runs at its normal period and 1 while it runs at the hunger
         /// period. Change is therefore called only when PorcentajeSaciedad crosses
         /// SaciedadMinimaUnidad, not on every pass.
         /// </summary>
         private int flagSaciedad;                // Usada para identificar cuando 
         private bool guardianNido;               //si es guardian de algún nido
         /// <summary>
         /// Both are half-widths of squares, tested separately on X and Y, not circles. radioAtaque
         /// is how close a team-1 group must come before this group reacts. radioPatrulla is how
         /// far this group looks for a target while it is idle.
         /// </summary>
         private int radioAtaque, radioPatrulla;
         private bool recuperarNido;              //es true si fue recuperado desde muerto
         /// <summary>
         /// While ayudaAtaque is true the escape check is off, so a recruited ally keeps chasing.
         /// ponerHuevo and unir mark a nest action that completes when the group reaches the nest.
         /// </summary>
         private bool ayudaAtaque, ponerHuevo, unir;              
         ManejadorNido manNido;
         Nido nido;
         /// <summary>
         /// The delegates are kept so the resume step can build fresh timers on the same MiTimer
         /// and IA objects made at setup, instead of creating new ones.
         /// </summary>
         TimerCallback timerDelegateRevivo, timerDelegateAtaque, timerDelegateMover, timerDelegateMortalidad, timerDelegateSaciedad, timerDelegateEvolucion, timerDelegateMoverIA;
         /// <summary>
         /// Copied into grupo.IdGrupoClase on the setup pass, so IdMGC must be set before that
         /// pass. It also varies the Random seed between managers.
         /// </summary>
         private int idMGC;
         /// <summary>
         /// despausa tells the loop that the timers were disposed and must be built again once the
         /// pause ends.
         /// </summary>
         private bool pausa, despausa;                       //Estado del Grupo con respecto a si esta pausado
         /// <summary>
         /// The team-2 groups recruited by this group's last call for help. The escape branch calls
         /// TerminoAyuda on each one and then empties the list.
         /// </summary>
         private ArrayList amigosAlAyuda;
         /// <summary>
         /// Supplies DistEscapeX and DistEscapeY, the distances past which an attacked group drops
         /// its fight.
         /// </summary>
         Definiciones def; //definiciones usadas en el juego
         /// <summary>
         /// A latched copy of grupo.HaEvolucionado. The loop moves the group's flag here and clears
         /// it on the group, and outside code reads and resets it through HaEvolucionado.
         /// </summary>
         private bool haevolucionado;

         //************************    Para Manejo de Grupos
         public ManejadorGrupoClase()
         {
            amigosAlAyuda = new ArrayList();
            
            // The group starts null, so Actualizar only sleeps until the Grupo setter supplies
            // one. Both radii start at 80, and pegar is armed so the first contact can strike.
            grupo = null;
            pegar = true;
            flag = true;
            flagEvolucion = true;
            flagEvolucionCambio = true;
            flagSaciedad = 0;
            radioPatrulla = 80;
            radioAtaque = 80;
            guardianNido = false;
            recuperarNido = false;
            ayudaAtaque = false;
            def = new Definiciones();
            haevolucionado = false;
         }

         //Hilo principal!
         public void Actualizar()
         {
             // Each pass works through setup, pause, hunger, evolution, pending nest actions,
             // chasing, the idle scan, blows and death in this order, then sleeps.
             while (true)
             {
                 // Scratch variables for the scans: ai holds a candidate target and aj a candidate
                 // ally.
                 ManejadorGrupoClase ai, aj;
                 
                        // Any exception not handled by the inner combat blocks lands in the outer
                        // catch, which tears the group down.
                        try  //acá entra si el GrupoClase es válido y existe
                        {
                            // Without a group the pass does nothing but sleep, so a manager can
                            // wait for a group to be assigned.
                            if (grupo != null)
                            {
                                //Asigna la ID al grupo
                                if (flag)
                                {
                                    // Setup runs once per group. flag goes false at the end of
                                    // setup and becomes true again only when a non-guard group
                                    // dies or the Flag setter sets it.
                                    grupo.IdGrupoClase = idMGC;
                                    // A single MiTimer serves both the attack callback and the
                                    // move callback for this manager.
                                    MiTimer relojes = new MiTimer(this);
                                    timerDelegateAtaque = new TimerCallback(relojes.relojAtaque);
                                    // A due time of 0 fires the attack callback at once, then
                                    // every FrecuenciaAtaque milliseconds.
                                    timerAtacar = new System.Threading.Timer(timerDelegateAtaque, null, 0, grupo.FrecuenciaAtaque);
                                    timerDelegateMover = new TimerCallback(relojes.relojMover);
                                    // The step period falls as speed rises: a Velocidad of 4 gives
                                    // 50 ms and a Velocidad of 2 gives 100 ms.
                                    timerMover = new System.Threading.Timer(timerDelegateMover, null, 0, (int)(200 / grupo.Velocidad));

                                    // Only team 1 gets mortality, satiety and evolution timers.
                                    // Teams 2 and 3 get patrol or revive behaviour instead.
                                    if (grupo.Equipo == 1)
                                    {
                                        timerDelegateMortalidad = new TimerCallback(Grupo.Mortalidad);
                                        timerMortalidad = new System.Threading.Timer(timerDelegateMortalidad, null, Grupo.FrecuenciaMortalidad, Grupo.FrecuenciaMortalidad);
                                        timerDelegateSaciedad = new TimerCallback(Grupo.Saciedad);
                                        timerSaciedad = new System.Threading.Timer(timerDelegateSaciedad, null, Grupo.FrecuenciaDismSaciedad, Grupo.FrecuenciaDismSaciedad);
                                        timerDelegateEvolucion = new TimerCallback(grupo.Evolucionar);
                                        // The evolution timer is parked at 10,000,000 ms, about
                                        // 2.8 hours, for both due time and period. It gets a real
                                        // period only when the group starts evolving.
                                        timerEvolucion = new System.Threading.Timer(timerDelegateEvolucion, null, 10000000, 10000000);
                                        flagEvolucion = true;
                                    }
                                    if (grupo.Equipo == 2)
                                    {
                                        Random ra3 = new Random(Environment.TickCount + idMGC);
                                        // Each enemy group gets a random patrol period between 10
                                        // and 15 seconds, so groups created together do not all
                                        // patrol on the same tick; the seed takes the manager's id,
                                        // since groups start within the same clock tick.
                                        int at = ra3.Next(10000, 15000);
                                        IA ia = new IA(this);
                                        timerDelegateMoverIA = new TimerCallback(ia.Patrulla);
                                        // The first patrol waits the same random delay as each
                                        // later one.
                                        timerMoverIA = new System.Threading.Timer(timerDelegateMoverIA, null, at, at);
                                        // Only the callback is stored here. The revive timer
                                        // itself is made when a guard dies, or on resume when the
                                        // group is empty.
                                        timerDelegateRevivo = new TimerCallback(Revivir);
                                    }
                                    // As with team 2, only the callback is stored here. The
                                    // 60-second timer that calls it is built by the resume step.
                                    if (grupo.Equipo == 3)
                                    {
                                        timerDelegateRevivo = new TimerCallback(RevivirAlimento);
                                    }
                                    flag = false;
                                }
                                ///////////////////PAUSA
                                while (pausa)
                                {
                                    // despausa is false only on the first spin of a pause, so the
                                    // timers are disposed once and the rest of the pause only
                                    // sleeps.
                                    if (!despausa)
                                    {
                                        if (timerMortalidad != null) timerMortalidad.Dispose();
                                        if (timerAtacar != null) timerAtacar.Dispose();
                                        if (timerEvolucion != null) timerEvolucion.Dispose();
                                        if (timerMover != null) timerMover.Dispose();
                                        if (timerMoverIA != null) timerMoverIA.Dispose();
                                        if (timerSaciedad != null) timerSaciedad.Dispose();
                                        timerRevivo?.Dispose(); // read once: Revivir may release it on a timer thread
                                        timerRevivo = null;
                                    }
                                    // The 1 ms sleep keeps the wait for Despausa from spinning
                                    // flat out.
                                    Thread.Sleep(1);
                                    // Setting despausa here skips the dispose block on later spins
                                    // and makes the rebuild below run once the pause ends.
                                    despausa = true;
                                }
                                // This runs right after a pause ends. Every timer is rebuilt from
                                // the group's current frequencies, not from any period it had been
                                // changed to before the pause.
                                if (despausa)
                                {
                                    timerAtacar = new System.Threading.Timer(timerDelegateAtaque, null, 0, grupo.FrecuenciaAtaque);
                                    timerMover = new System.Threading.Timer(timerDelegateMover, null, 0, (int)(200 / grupo.Velocidad));
                                    if (grupo.Equipo == 1)
                                    {
                                        timerMortalidad = new System.Threading.Timer(timerDelegateMortalidad, null, grupo.FrecuenciaMortalidad, grupo.FrecuenciaMortalidad);
                                        timerSaciedad = new System.Threading.Timer(timerDelegateSaciedad, null, grupo.FrecuenciaDismSaciedad, grupo.FrecuenciaDismSaciedad);
                                        timerEvolucion = new System.Threading.Timer(timerDelegateEvolucion, null, 10000000, 10000000);
                                        flagEvolucion = true;
                                        // Mortality starts again at the normal rate, so the hunger
                                        // state is cleared for the check below to apply it again.
                                        flagSaciedad = 0;
                                    }
                                    if (grupo.Equipo == 2)
                                    {
                                        // Guards and other team-2 groups resume on different
                                        // patrol schedules.
                                        if (!GuardianNido)
                                        {
                                            Random ra3 = new Random(Environment.TickCount + idMGC);
                                            int at = ra3.Next(10000, 15000);
                                            timerMoverIA = new System.Threading.Timer(timerDelegateMoverIA, null, at, at);
                                            // A non-guard team-2 group that resumes empty gets the
                                            // same 3-second revive timer that a dying guard gets.
                                            if (!(grupo.Cantidad > 0))
                                            {
                                                timerRevivo = new System.Threading.Timer(timerDelegateRevivo, null, 3000, 100000);
                                            }
                                        }
                                        else
                                        {
                                            // A nest guard's patrol timer, disposed by the pause,
                                            // is built again with its 2 second period.
                                            timerMoverIA = new System.Threading.Timer(timerDelegateMoverIA, null, 2000, 2000);
                                        }
                                    }
                                    if (grupo.Equipo == 3)
                                    {
                                        // After a pause, a team-3 group is checked every 60
                                        // seconds, and it is refilled only if it is empty.
                                        timerRevivo = new System.Threading.Timer(timerDelegateRevivo, null, 60000, 60000);
                                    }
                                    // Cleared so the rebuild runs once for each pause.
                                    despausa = false;
                                }
                                ///////////////////////////FIN PAUSA


                                //Cambiar frecuencia de la Mortalidad si hay Saciedad Mínima Unidad 
                                if (grupo.Equipo == 1)
                                {
                                    // Example: with SaciedadMinimaUnidad at 30, satiety falling to
                                    // 29 moves mortality to FrecuenciaMortHambre once. It returns
                                    // to FrecuenciaMortalidad only when satiety is back at 30 or
                                    // more.
                                    if (grupo.PorcentajeSaciedad() < grupo.SaciedadMinimaUnidad && flagSaciedad == 0)
                                    {
                                        flagSaciedad = 1;
                                        if (timerMortalidad != null)
                                        {
                                            timerMortalidad.Change(grupo.FrecuenciaMortHambre, grupo.FrecuenciaMortHambre);
                                        }
                                    }
                                    else if (flagSaciedad == 1 && grupo.PorcentajeSaciedad() >= grupo.SaciedadMinimaUnidad)
                                    {
                                        flagSaciedad = 0;
                                        if (timerMortalidad != null)
                                        {
                                            timerMortalidad.Change(Grupo.FrecuenciaMortalidad, Grupo.FrecuenciaMortalidad);
                                        }
                                    }
                                }
                                //Evolucion si grupo esta apto
                                if (grupo.Equipo == 1)
                                {
                                    if (grupo.Evolucionando)
                                    {
                                        // flagEvolucion is re-armed wherever the timer is created
                                        // parked, so the evolution period is set once per timer
                                        // when evolution starts rather than on every pass.
                                        if (flagEvolucion)
                                        {
                                            timerEvolucion.Change(grupo.FrecuenciaEvolucion, grupo.FrecuenciaEvolucion);
                                            flagEvolucion = false;
                                        }
                                    }
                                    if (!grupo.Evolucionando)
                                    {
                                        // When the group is not evolving and can no longer evolve,
                                        // its level drops to 0, every timer returns to the group's
                                        // base frequencies and evolution is parked again.
                                        // flagEvolucionCambio is set true only in the constructor,
                                        // so this reset runs at most once per manager.
                                        if (flagEvolucionCambio)
                                        {
                                            if (!grupo.PuedeEvolucionar)
                                            {
                                                grupo.NivelEvolucionActual = 0;
                                                timerAtacar.Change(grupo.FrecuenciaAtaque, grupo.FrecuenciaAtaque);
                                                timerMover.Change(0, (int)(200 / grupo.Velocidad));
                                                timerMortalidad.Change(Grupo.FrecuenciaMortalidad, Grupo.FrecuenciaMortalidad);
                                                timerSaciedad.Change(Grupo.FrecuenciaDismSaciedad, Grupo.FrecuenciaDismSaciedad);
                                                timerEvolucion.Change(10000000, 10000000);
                                                flagEvolucionCambio = false;
                                            }
                                        }
                                    }
                                    if (grupo.HaEvolucionado)
                                    {
                                        // The group's flag is moved into the manager's latch and
                                        // cleared, so one evolution is reported once.
                                        haevolucionado = true;
                                        grupo.HaEvolucionado = false;
                                    }

                                }

                                //acciones del timer a ejecutar              
                                if (grupo.Moviendose)
                                {
                                    // A pending egg laying completes when the group is within 20
                                    // units of the nest on both axes. The group stops there and
                                    // PonerHuevos is called once.
                                    if (ponerHuevo)
                                    {
                                        // Example: a group at 105,98 and a nest at 100,100 differ
                                        // by 5 and 2, so eggs are laid. A gap of 20 or more on
                                        // either axis is not close enough.
                                        if (Math.Abs(nido.PosicionX - Grupo.PosicionX) < 20  && Math.Abs(nido.PosicionY - Grupo.PosicionY) < 20)
                                        {
                                            ManejadorSonido ms = new ManejadorSonido();
                                            ms.Tocar("ponerhuevos");
                                            grupo.Moviendose = false;
                                            mover = false;
                                            grupo.PonerHuevos(nido);
                                            ponerHuevo = false;
                                        }
                                    }
                                    // Joining is tried only while the group holds no more than
                                    // CapacidadMaxima units. A nest that is not yet mature cancels
                                    // the request instead of waiting for it.
                                    if (unir && grupo.Cantidad<=grupo.CapacidadMaxima)
                                    {
                                        if (manNido.Nido.Maduro)
                                        {
                                            if (Math.Abs(nido.PosicionX - Grupo.PosicionX) < 20 && Math.Abs(nido.PosicionY - Grupo.PosicionY) < 20)
                                            {
                                                ManejadorSonido ms = new ManejadorSonido();
                                                ms.Tocar("nacer");
                                                grupo.Moviendose = false;
                                                mover = false;
                                                // The nest receives this group once it stops on the
                                                // nest, and clearing unir makes this happen once per
                                                // Unir call.
                                                manNido.Nido.UnirAGrupo(Grupo);
                                                unir = false;
                                            }

                                        }
                                        else
                                        {
                                            unir = false;
                                        }
                                    }
                                    // While a fight is on, each pass ends it by escape, stops the
                                    // group at contact range, or re-aims at an enemy that has
                                    // moved.
                                    if (atacar || atacado)
                                    {
                                        if (enemigo.Grupo != null)
                                        {
                                            
                                        
                                        // Escape applies only to a group that was attacked and is
                                        // not a recruited helper. Once the enemy is farther than
                                        // DistEscapeX or DistEscapeY on either axis, the fight
                                        // ends for this group and its helpers.
                                        if (!ayudaAtaque && atacado && (Math.Abs(enemigo.Grupo.PosicionX - Grupo.PosicionX) > def.DistEscapeX || Math.Abs(enemigo.Grupo.PosicionY - Grupo.PosicionY) > def.DistEscapeY))
                                        {
                                            grupo.Moviendose = false;
                                            atacado = false;
                                            enemigo = null;
                                            grupo.Peleando = false;
                                            // Each helper recruited by this group is released and
                                            // the list is emptied, so a later fight starts with no
                                            // helpers.
                                            foreach (ManejadorGrupoClase mc in amigosAlAyuda)
                                            {
                                                mc.TerminoAyuda();
                                            }
                                            amigosAlAyuda.Clear();
                                        }
                                        else if (Math.Abs(enemigo.Grupo.PosicionX - Grupo.PosicionX) < 20 && Math.Abs(enemigo.Grupo.PosicionY - Grupo.PosicionY) < 20)
                                            {
                                                // Within 20 units on both axes, the same contact
                                                // range at which the blow branches below strike.
                                                grupo.Moviendose = false;
                                                mover = false;
                                            }
                                            else
                                            {
                                                // Re-aiming only when the enemy's position differs
                                                // from the last target avoids resetting the line
                                                // walk every 10 ms.
                                                if (xcoorI != enemigo.Grupo.PosicionX || ycoorI != enemigo.Grupo.PosicionY)
                                                {
                                                    // Team-3 groups never walk toward an enemy, here or
                                                    // in AtacaA, AutoAtacaA and AtacadoPor.
                                                    if (!(grupo.Equipo == 3))
                                                    {
                                                        MoverAEnemigo(enemigo.Grupo.PosicionX, enemigo.Grupo.PosicionY);
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // One step per request: mover is cleared after Grupo.Mover, so
                                    // the group advances only as often as something sets it again,
                                    // such as the Mover setter or the out-of-range branches below.
                                    if (mover)
                                    {
                           
                                        Grupo.Mover();
                                        mover = false;
                                        
                                        // After a step, an idle group scans for others; a group
                                        // already in a fight skips the scan.
                                        if (!atacar && !atacado)
                                        {
                                            //Detecta los cercanos NPC y los agrega a su ataque
                                            if (grupo != null)
                                            {
                                                // A team-1 group starts no fight here. Instead it
                                                // wakes the first team-2 group whose own attack
                                                // square contains it and that has at least as many
                                                // units.
                                                if (grupo.Equipo == 1)
                                                {
                                                    IDictionaryEnumerator itr = tablaManejadoresId.GetEnumerator();
                                                    while (itr.MoveNext())  //para cada otro grupo de clase que haya....
                                                    {
                                                        if (((ManejadorGrupoClase)itr.Value).Grupo != null)
                                                        {
                                                            ai = (ManejadorGrupoClase)itr.Value;
                                                            if (ai.grupo != null)
                                                            {
                                                            if (ai.Grupo.Equipo == 2)
                                                            {
                                                                // The test uses the other group's radius. With its
                                                                // RadioAtaque at 80, a team-1 group 79 units away on
                                                                // both axes triggers it, while 80 on either axis
                                                                // does not.
                                                                if (Math.Abs(ai.grupo.PosicionX - Grupo.PosicionX) < ai.RadioAtaque && Math.Abs(ai.grupo.PosicionY - Grupo.PosicionY) < ai.RadioAtaque)
                                                                {
                                                                    // Example: a team-2 group of 40 reacts to a team-1
                                                                    // group of 40 units but not to one of 41.
                                                                    if (ai.grupo.Cantidad >= grupo.Cantidad)
                                                                    {
                                                                        // The team-2 group is told it was attacked, so it
                                                                        // turns on this group. The break stops the scan at
                                                                        // the first match.
                                                                        ai.AtacadoPor(this);
                                                                        break;
                                                                    }
                                                                }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                else if (grupo != null)
                                                {
                                                    if (!atacado && !atacar)
                                                    {
                                                        IDictionaryEnumerator itr = tablaManejadoresId.GetEnumerator();
                                                        while (itr.MoveNext())  //para cada otro grupo de clase que haya....
                                                        {
                                                            if (((ManejadorGrupoClase)itr.Value).Grupo != null)
                                                            {
                                                                ai = (ManejadorGrupoClase)itr.Value;
                                                                if (ai.grupo != null)
                                                                {
                                                                    // Any group not on team 1 scans here for team-1
                                                                    // groups inside its own patrol square.
                                                                    if ((ai.Grupo.Equipo == 1) && !atacar)
                                                                    {
                                                                        if (Math.Abs(ai.grupo.PosicionX - Grupo.PosicionX) < radioPatrulla && Math.Abs(ai.grupo.PosicionY - Grupo.PosicionY) < radioPatrulla)
                                                                        {
                                                                            // A target no larger than this group is engaged
                                                                            // straight away. AtacadoPor is called on this
                                                                            // manager to start the chase, so an NPC's own attack
                                                                            // runs through the atacado branch.
                                                                            if (ai.grupo.Cantidad <= grupo.Cantidad)
                                                                            {
                                                                                grupo.Moviendose = false;
                                                                                AtacadoPor(ai);
                                                                                break;
                                                                            }
                                                                            // A larger target makes a team-2 group call for help
                                                                            // and then attack anyway. For other teams such a
                                                                            // target is passed over and the scan goes on.
                                                                            if (grupo.Equipo == 2)
                                                                            {
                                                                            // A running total of the units sent against the
                                                                            // target, starting with this group's own.
                                                                            int cant = grupo.Cantidad;
                                                                            IDictionaryEnumerator itra = tablaManejadoresId.GetEnumerator();
                                                                           
                                                                                
                                                                                    while (itra.MoveNext())  //para cada otro grupo de clase que haya....
                                                                                    {
                                                                                        if (((ManejadorGrupoClase)itra.Value).Grupo != null)
                                                                                        {
                                                                                            
                                                                                            aj = (ManejadorGrupoClase)itra.Value;
                                                                                            if (aj.grupo != null)
                                                                                            {
                                                                                                // Allies must be other idle groups, on team 2, of the same Tipo
                                                                                                // and within 1000 units on both axes. Each one is
                                                                                                // sent after the same target and recorded in
                                                                                                // amigosAlAyuda, so the escape branch can release it
                                                                                                // later.
                                                                                                if ((aj.Grupo.Equipo == 2) && aj != this && !atacar && !aj.atacado && !aj.atacar && grupo.Tipo == aj.grupo.Tipo)
                                                                                                {
                                                                                                    // Allies are only stopped and set on the target
                                                                                                    // here. They still close in and strike through their
                                                                                                    // own managers' loops.
                                                                                                    if (Math.Abs(aj.grupo.PosicionX - Grupo.PosicionX) < 1000 && Math.Abs(aj.grupo.PosicionY - Grupo.PosicionY) < 1000)
                                                                                                    {
                                                                                                        cant += aj.grupo.Cantidad;
                                                                                                        aj.grupo.Moviendose = false;
                                                                                                        aj.ayudaAtaque = true;
                                                                                                        aj.AtacadoPor(ai);
                                                                                                        amigosAlAyuda.Add(aj);
                                                                                                    }
                                                                                                    // Example: own 30 against a target of 50. An ally of
                                                                                                    // 15 makes 45 and the search goes on, and a second
                                                                                                    // ally of 10 makes 55 and it stops. The check runs
                                                                                                    // only after an idle team-2 group of the same Tipo
                                                                                                    // is seen, near or not.
                                                                                                    if (cant >= ai.grupo.Cantidad)
                                                                                                    {
                                                                                                        
                                                                                                        break;
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                
                                                                                // The attack starts whether or not enough allies
                                                                                // were found.
                                                                                grupo.Moviendose = false;
                                                                                AtacadoPor(ai);
                                                                                break;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    }
                                // This branch runs a fight that this group started through AtacaA,
                                // and it strikes only while the group stands still.
                                if (atacar && !grupo.Moviendose)
                                {
                                    try
                                    {
                                        if (Math.Abs(enemigo.Grupo.PosicionX - Grupo.PosicionX) < 20 && Math.Abs(enemigo.Grupo.PosicionY - Grupo.PosicionY) < 20)
                                        {
                                            if (grupo != null)
                                            {
                                                // pegar allows one blow per arming and stays false
                                                // until the Pegar setter sets it again.
                                                if (pegar)
                                                {
                                                    // The damage also feeds this group: Alimentarse gets
                                                    // the same golpe that RecivoGolpe takes off the
                                                    // enemy.
                                                    int golpe = grupo.PoderAtaque();
                                                    enemigo.Grupo.RecivoGolpe(golpe);
                                                    grupo.Alimentarse(golpe);
                                                    // The victim turns on this group, unless it is
                                                    // already fighting someone as the attacked party.
                                                    enemigo.AtacadoPor(this);
                                                    pegar = false;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Out of contact range the group walks again, and the
                                            // chase branch above re-aims on the next pass.
                                            grupo.Moviendose = true;
                                            mover = true; //resistencia
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // Any failure, such as an enemy that has gone, ends this
                                        // attack and stops the group.
                                        atacar = false;
                                        enemigo = null;
                                        grupo.Moviendose = false;
                                    }
                                }
                                // autoAtacar takes priority: the atacado branch below is an
                                // else-if, so it is reached only when this branch is not taken.
                                if (autoAtacar && !grupo.Moviendose)
                                {
                                    try
                                    {
                                        if (Math.Abs(enemigo.Grupo.PosicionX - Grupo.PosicionX) < 20 && Math.Abs(enemigo.Grupo.PosicionY - Grupo.PosicionY) < 20)
                                        {
                                            if (grupo != null)
                                            {
                                                if (pegar)
                                                {
                                                    // Unlike the ordinary attack, an automatic attack
                                                    // does not call AtacadoPor on the victim.
                                                    int golpe = grupo.PoderAtaque();
                                                    enemigo.Grupo.RecivoGolpe(golpe);
                                                    grupo.Alimentarse(golpe);
                                                    pegar = false;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            grupo.Moviendose = true;
                                            mover = true; //resistencia
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        enemigo = null;
                                        grupo.Moviendose = false;
                                        autoAtacar = false;
                                    }
                                }
                                else if (atacado && !grupo.Moviendose)
                                {
                                    try {
                                        if (Math.Abs(enemigo.Grupo.PosicionX - Grupo.PosicionX) < 20 && Math.Abs(enemigo.Grupo.PosicionY - Grupo.PosicionY) < 20)
                                        {
                                            if (grupo != null && atacado)
                                            {
                                                if (pegar)
                                                {
                                                    int golpe = grupo.PoderAtaque();
                                                    enemigo.Grupo.RecivoGolpe(golpe);
                                                    grupo.Alimentarse(golpe);
                                                    // Each blow also calls AtacaA on the enemy, which
                                                    // takes effect only if that enemy is standing still
                                                    // and not already attacking.
                                                    enemigo.AtacaA(this);
                                                    pegar = false;
                                                    // The first blow clears ayudaAtaque, so a recruited
                                                    // helper is subject to the escape check from then
                                                    // on.
                                                    ayudaAtaque = false;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            grupo.Moviendose = true;
                                            mover = true; //resistencia
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // A failure here ends the defence and stops the group,
                                        // leaving both sides to be sorted out on later passes.
                                        atacado = false;
                                        enemigo = null;
                                        grupo.Moviendose = false;
                                    }
                                }
                                //Si el grupo quedo con 0, morir si no es guardian de nido
                                if (!(Grupo.Cantidad > 0))
                                {
                                    // A nest guard that dies is hidden and moved off-map at
                                    // -10,-10 instead of being removed. Keeping flag false stops
                                    // setup from running again, and the revive timer, made once
                                    // per death, brings the guard back after 3 seconds.
                                    if (guardianNido)
                                    {
                                        grupo.PosicionX = -10;
                                        grupo.PosicionY = -10;
                                        // Both combat states of the opponent are cleared so it
                                        // stops pursuing a dead guard.
                                        if (enemigo != null)
                                        {
                                            enemigo.Atacado = false;
                                            enemigo.Atacar = false;
                                        }
                                        Grupo.Grafica.Visible = false;
                                        atacado = false;
                                        atacar = false;
                                        grupo.Moviendose = false;
                                        grupo.Seleccionado = false;
                                        grupo.Peleando = false;
                                        flag = false;
                                        if (timerRevivo == null) timerRevivo = new System.Threading.Timer(timerDelegateRevivo, null, 3000, 100000);
                                    }
                                    else
                                    {
                                        // The death of a non-guard is final for this group. Its
                                        // timers are disposed, Equipo 0 keeps other managers'
                                        // scans from matching it, and the manager drops it.
                                        ManejadorSonido ms = new ManejadorSonido();
                                        ms.Tocar("morir");
                                        if (timerMortalidad != null) timerMortalidad.Dispose();
                                        if (timerAtacar != null) timerAtacar.Dispose();
                                        if (timerEvolucion != null) timerEvolucion.Dispose();
                                        if (timerMover != null) timerMover.Dispose();
                                        if (timerMoverIA != null) timerMoverIA.Dispose();
                                        if (timerSaciedad != null) timerSaciedad.Dispose();
                                        if (enemigo != null)
                                        {
                                            enemigo.Atacado = false;
                                            enemigo.Atacar = false;
                                        }
                                        Grupo.Grafica.Visible = false;
                                        atacado = false;
                                        atacar = false;
                                        grupo.Moviendose = false;
                                        grupo.Seleccionado = false;
                                        grupo.Equipo = 0;
                                        grupo.Peleando = false;
                                        // With flag true, a group assigned later through Grupo
                                        // gets the full setup again.
                                        flag = true;
                                        // From here on grupo is null and the loop only sleeps
                                        // until a new group is assigned.
                                        Grupo = null;
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // This catch-all teardown mirrors the death of a non-guard group,
                            // without the sound.
                            if (timerMortalidad != null) timerMortalidad.Dispose();
                            if (timerAtacar != null) timerAtacar.Dispose();
                            if (timerEvolucion != null) timerEvolucion.Dispose();
                            if (timerMover != null) timerMover.Dispose();
                            if (timerMoverIA != null) timerMoverIA.Dispose();
                            if (timerSaciedad != null) timerSaciedad.Dispose();
                            if (enemigo != null)
                            {
                                enemigo.Atacado = false;
                                enemigo.Atacar = false;
                            }
                            Grupo.Grafica.Visible = false;
                            atacado = false;
                            atacar = false;
                            grupo.Moviendose = false;
                            grupo.Seleccionado = false;
                            grupo.Seleccionado = false;
                            grupo.Equipo = 0;
                            grupo.Peleando = false;
                            Grupo = null;
                            atacado = false;
                            atacar = false;
                            if (enemigo != null)
                            {
                                enemigo.Atacado = false;
                                enemigo.Atacar = false;
                                if (enemigo.Grupo != null)
                                {
                                    enemigo.Grupo.Peleando = false;
                                }
                            }
                        }
                        // The 10 ms sleep caps the loop at about 100 passes a second, so a flag
                        // set from outside can wait that long before it is seen.
                        Thread.Sleep(10);
            }
     }

         /// <summary>
         /// Called by the group this one helped, when that group escapes. The fight ends for this
         /// helper, but ayudaAtaque is left true, so the escape check stays off for it until a
         /// first blow in the atacado branch clears it.
         /// </summary>
         public void TerminoAyuda()
         {
             grupo.Moviendose = false;
             ayudaAtaque = true;
             enemigo = null;
             atacado = false;
             grupo.Peleando = false;
         }

         /// <summary>
         /// Sends the group toward the given screen point and arms egg laying; Actualizar lays the
         /// eggs once the group is within 20 units of the nest. Because MoverA is used, any fight
         /// the group was in ends.
         /// </summary>
         public void PonerHuevo(Nido n, int xpos, int ypos)
         {
             MoverA(xpos, ypos);
             nido = n;
             ponerHuevo = true;
         }

         /// <summary>
         /// Works like PonerHuevo but joins the group to the manager's nest. nido is taken from
         /// mn.Nido so the proximity check uses that same nest, and maturity is checked only on
         /// arrival.
         /// </summary>
         public void Unir(ManejadorNido mn, int xpos, int ypos)
         {
             MoverA(xpos, ypos);
             manNido = mn;
             nido = mn.Nido;
             unir = true;
         }

         //Revive a un grupo
         private void Revivir(object obj)
         {
             // A revived guard comes back with a fixed 50 units at full HP, with its radii reset.
             // Its patrol resumes every 2 seconds and this one-shot revive timer is released, so
             // the next death makes a new one.
             grupo.Cantidad = 50;
             // Example: an HpUnidad of 12 gives an HpGrupo of 600 for the 50 revived units.
             grupo.HpGrupo = grupo.HpUnidad * grupo.Cantidad;
             grupo.Grafica.Visible = true;
             radioPatrulla = 80;
             radioAtaque = 80;
             // RecuperarNido exposes this flag, and this file sets it back to false only in the
             // constructor.
             recuperarNido = true;
             // timerMoverIA must exist here, which holds for team-2 groups once the setup pass has
             // run.
             timerMoverIA.Change(2000, 2000);
             // Read once, since a pause may release it on the manager's thread meanwhile.
             timerRevivo?.Dispose();
             timerRevivo = null;
         }

         /// <summary>
         /// Refills an empty team-3 group to 200 units at full HP and shows it again. A group that
         /// still has units, or a manager with no group, is left as it is.
         /// </summary>
         private void RevivirAlimento(object obj)
         {
             if (grupo != null)
             {
                 if (grupo.Cantidad < 1)
                 {
                     grupo.Cantidad = 200;
                     grupo.HpGrupo = grupo.HpUnidad * grupo.Cantidad;
                     grupo.Grafica.Visible = true;
                     // Only the attack radius is reset here; the patrol radius keeps its value.
                     radioAtaque = 80;
                 }

             }
         }

         //Usado para asignar nido a un guardián
         public void AsignarNido(Nido n)
         {
             // Makes the group the guard of nest n. PosicionX/Y and PosicionXAbs/YAbs are all set
             // to the nest's position, the patrol square shrinks to 30 and patrols run every 2
             // seconds. Call this only after the setup pass has built timerMoverIA.
             nido = n;
             grupo.PosicionX = nido.PosicionX;
             grupo.PosicionXAbs = nido.PosicionX;
             grupo.PosicionY = nido.PosicionY;
             grupo.PosicionYAbs = nido.PosicionY;
             radioPatrulla = 30;
             radioAtaque = 80;
             // Guard status turns death into hiding and reviving, and gives the resume step the
             // 2-second patrol.
             guardianNido = true;
             timerMoverIA.Change(2000, 2000);
         }

         //****************** Para Operaciones de Grupo de clase particular 
         public bool EsSeleccionado(int xcoor, int ycoor)   //Recibe coordenadas del mouse para ver si grupo seleccionado
         {                                                    
             // Mouse coordinates are screen coordinates, so the map focus is added to bring them
             // into map space before the hit test. Example: a click at 100,50 with the focus at
             // 400,300 tests the map point 500,350.
             return grupo.Grafica.GetCollitionRectangle().Contains(xcoor + grupo.MiMapa.FocoMapaX, ycoor + grupo.MiMapa.FocoMapaY);
         }

         //Recibe rectangulo para seleccion en modo propiedades
         public bool EsSeleccionadoM(Rectangle rec)
         {
             // Rectangle.Contains with a rectangle is true only when rec lies wholly inside the
             // group's collision rectangle, so a box drawn larger than the group does not select
             // it.
             return grupo.Grafica.GetCollitionRectangle().Contains(rec);
         }

         /// <summary>
         /// Player move order. It converts the screen point to map space, sets the facing animation
         /// from the angle of travel, loads the line-walk counters on the group and ends any fight
         /// the group was in.
         /// </summary>
         public void MoverA(int xcoor, int ycoor) //Recibe coordenadas adonde moverse
         {
             //*******************Esto es por si el grupo es atacado
             xcoorI = xcoor;
             ycoorI = ycoor;
             //*****************

             int difx,dify;  //Variables para calcular las diferencias 

             //Estado anterior de Posicion de las unidades
             int xx11 = grupo.PosicionX;
             int yy11 = grupo.PosicionY;


             //Estado actual de Posicion de las unidades
             int xx1 = xcoor + grupo.MiMapa.FocoMapaX - grupo.DevolverSize().Width/2;
             // The target is shifted back by half the group's size, so the clicked point becomes
             // the group's centre. Example: a 40x30 group ordered to screen 200,100 with the focus
             // at 0,0 aims its position at 180,85.
             int yy1 = ycoor + grupo.MiMapa.FocoMapaY - grupo.DevolverSize().Height/2;   

             ////coordenadas pantalla *************

             difx = Math.Abs(xx1 - xx11);                //Hay que calcular la diferencia de movimiento
             dify = Math.Abs(yy1 - yy11);

             // When xx1 equals xx11 this is a double division by zero, which gives Infinity or
             // NaN, not an exception. Atan of Infinity is 90 degrees, which the folding below turns
             // into 270 for a move straight down.
             double dir = (double)(yy1 - yy11) / (xx1 - xx11);
             // Atan gives -90 to 90 degrees. The absolute value leaves the angle to the
             // horizontal, 0 to 90, and the branches below choose the quadrant. Example: 100 right
             // and 100 down gives 45, which is folded to 315.
             double dirr = Math.Abs(180*Math.Atan(dir)/Math.PI);

             // The angle from Atan is folded into the range 0 to 360, counter-clockwise, with
             // screen Y pointing down. For example, a target up and to the left at 30 degrees
             // becomes 150, and one straight to the left 180.
             if ((xx1 < xx11) && (yy1 <= yy11))
             {
                 dirr = 180-dirr;
             }
             if ((xx1 <= xx11) && (yy1 > yy11))
             {
                 dirr = 180+dirr;
             }
             if ((xx1 > xx11) && (yy1 > yy11))
             {
                 dirr = 360 -dirr;
             }
             // Each of the eight facings covers 45 degrees, r on each side of its centre angle,
             // and starts at a multiple of 12 in the animation index. The != checks keep an
             // unchanged facing from restarting its animation. A zero-length move gives NaN, which
             // fails every test, so the facing stays as it was.
             double r = 22.5;
             //Indices de animacion de pelea!

             if (dirr >= (0.0 + 90 - r) && (dirr < 0.0 + 90 + r))
             {
                 if (grupo.Grafica.IndiceActualAnimacion != 0)
                 {
                     grupo.Grafica.IndiceActualAnimacion = 0;
                     grupo.Grafica.IndiceAnimacion = 0;
                 }
             }

     
             if ((dirr >= (0.0 + 45 - r)) && (dirr < (0.0 + 45 + r)))
             {
                 if (grupo.Grafica.IndiceActualAnimacion != 12)
                 {
                     grupo.Grafica.IndiceActualAnimacion = 12;
                     grupo.Grafica.IndiceAnimacion = 12;
                 }
             }
             // The 0-degree facing wraps around 360, so it is the only test joined with or.
             if ((dirr >= (0.0 + 360 - r)) || (dirr < (0.0 + 0.0 + r)))
             {
                 if (grupo.Grafica.IndiceActualAnimacion != 24)
                 {
                     grupo.Grafica.IndiceActualAnimacion = 24;
                     grupo.Grafica.IndiceAnimacion = 24;
                 }
             }
             if ((dirr >= (0.0 + 315 - r)) && (dirr < (0.0 + 315 + r)))
             {
                 if (grupo.Grafica.IndiceActualAnimacion != 36)
                 {
                     grupo.Grafica.IndiceActualAnimacion = 36;
                     grupo.Grafica.IndiceAnimacion = 36;
                 }
             }
             if ((dirr >= (0.0 + 270 - r)) && (dirr < (0.0 + 270 + r)))
             {
                 if (grupo.Grafica.IndiceActualAnimacion != 48)
                 {
                     grupo.Grafica.IndiceActualAnimacion = 48;
                     grupo.Grafica.IndiceAnimacion = 48;
                 }
             }
             if ((dirr >= (0.0 + 225 - r)) && (dirr < (0.0 + 225 + r)))
             {
                 if (grupo.Grafica.IndiceActualAnimacion != 60)
                 {
                     grupo.Grafica.IndiceActualAnimacion = 60;
                     grupo.Grafica.IndiceAnimacion = 60;
                 }
             }
             if ((dirr >= (0.0 + 180 - r)) && (dirr < (0.0 + 180 + r)))
             {
                 if (grupo.Grafica.IndiceActualAnimacion != 72)
                 {
                     grupo.Grafica.IndiceActualAnimacion = 72;
                     grupo.Grafica.IndiceAnimacion = 72;
                 }
             }
             if ((dirr >= (0.0 + 135 - r)) && (dirr < (0.0 + 135 + r)))
             {
                 if (grupo.Grafica.IndiceActualAnimacion != 84)
                 {
                     grupo.Grafica.IndiceActualAnimacion = 84;
                     grupo.Grafica.IndiceAnimacion = 84;
                 }
             }

             // These set the sign of the step on each axis. The longer axis then decides which
             // increments are zeroed.
             if (xx1 < xx11)                               //Ahora dependiendo de la direccion
             {
                 grupo.Xinc1 = -1;
                 grupo.Xinc2 = -1;
             }
             else
             {
                 grupo.Xinc1 = 1;
                 grupo.Xinc2 = 1;
             }
             if (yy1 < yy11)
             {
                 grupo.Yinc1 = -1;
                 grupo.Yinc2 = -1;
             }
             else
             {
                 grupo.Yinc1 = 1;
                 grupo.Yinc2 = 1;
             }
             // Example: a target 100 right and 40 down is the x-major case, with Den 100, Num 50,
             // Numsum 40 and Numpixels 100, leaving Xinc2 and Yinc1 at 1. This is the usual
             // integer line-drawing setup. A zero-length move also lands here, with Den and
             // Numpixels at 0.
             if (difx >= dify)
             {
                 grupo.Xinc1 = 0;
                 grupo.Yinc2 = 0;

                 grupo.Den = difx;
                 grupo.Num = difx / 2;
                 grupo.Numsum = dify;
                 grupo.Numpixels = difx;
             }
             else
             {
                 grupo.Xinc2 = 0;
                 grupo.Yinc1 = 0;

                 grupo.Den = dify;
                 grupo.Num = dify / 2;
                 grupo.Numsum = difx;
                 grupo.Numpixels = dify;
             }

             // Contmov restarts the step count for the new line.
             grupo.Contmov = 0;
             // A direct order clears both combat states, which is why PonerHuevo and Unir also end
             // fights.
             atacar = false;
             atacado = false;
             grupo.Peleando = false;
             grupo.Moviendose = true;
         }

         //Lo uso para mover el grupo hacia a un enemigo que definí
         public void MoverAEnemigo(int xcoor, int ycoor) //Recibe coordenadas adonde moverse
         {
             //*******************Esto es por si el grupo es atacado
             xcoorI = xcoor;
             ycoorI = ycoor;
             //*****************

             int difx, dify;  //Variables para calcular las diferencias 

             //Estado anterior de Posicion de las unidades
             int xx11 = grupo.PosicionX + grupo.MiMapa.FocoMapaX;
             // Unlike in MoverA, the map focus is added to the start as well as to the target, so
             // it cancels out. The line then depends only on the two map positions and half this
             // group's size. Combat flags are left alone, since this is called in the middle of
             // fights.
             int yy11 = grupo.PosicionY + grupo.MiMapa.FocoMapaY;

             //Estado actual de Posicion de las unidades
             int xx1 = xcoor + grupo.MiMapa.FocoMapaX - grupo.DevolverSize().Width/2;
             // Example: a 40x40 group at 100,100 chasing an enemy at 160,100 gets a walk of 40
             // right and 20 up.
             int yy1 = ycoor + grupo.MiMapa.FocoMapaY - grupo.DevolverSize().Height / 2;   

             ////coordenadas pantalla *************

             difx = Math.Abs(xx1 - xx11);                //Hay que calcular la diferencia de movimiento
             dify = Math.Abs(yy1 - yy11);

             double dir = (double)(yy1 - yy11) / (xx1 - xx11);
             double dirr = Math.Abs(180 * Math.Atan(dir) / Math.PI);

             if ((xx1 < xx11) && (yy1 <= yy11))
             {
                 dirr = 180 - dirr;
             }
             if ((xx1 <= xx11) && (yy1 > yy11))
             {
                 dirr = 180 + dirr;
             }
             if ((xx1 > xx11) && (yy1 > yy11))
             {
                 dirr = 360 - dirr;
             }
             double r = 22.5;
             // h is 0, so the shifted bounds below give the same eight 45-degree sectors that
             // MoverA uses.
             double h =0.0;
             //Indices de animacion de pelea!

             if (dirr >= ((0.0 + 90 - r)+h) && (dirr < ((0.0 + 90 + r))+h))
             {
                 if (grupo.Grafica.IndiceActualAnimacion != 0)
                 {
                     grupo.Grafica.IndiceActualAnimacion = 0;
                     grupo.Grafica.IndiceAnimacion = 0;
                 }
             }
             if ((dirr >= ((0.0 + 45 - r))-h) && (dirr < ((0.0 + 45 + r))-h))
             {
                 if (grupo.Grafica.IndiceActualAnimacion != 12)
                 {
                     grupo.Grafica.IndiceActualAnimacion = 12;
                     grupo.Grafica.IndiceAnimacion = 12;
                 }
             }
             if ((dirr >= ((0.0 + 360 - r))+h) || (dirr < ((0.0 + 0.0 + r))+h))
             {
                 if (grupo.Grafica.IndiceActualAnimacion != 24)
                 {
                     grupo.Grafica.IndiceActualAnimacion = 24;
                     grupo.Grafica.IndiceAnimacion = 24;
                 }
             }
             if ((dirr >= ((0.0 + 315 - r))-h) && (dirr < ((0.0 + 315 + r))-h))
             {
                 if (grupo.Grafica.IndiceActualAnimacion != 36)
                 {
                     grupo.Grafica.IndiceActualAnimacion = 36;
                     grupo.Grafica.IndiceAnimacion = 36;
                 }
             }
             if ((dirr >= ((0.0 + 270 - r))+h) && (dirr < ((0.0 + 270 + r))+h))
             {
                 if (grupo.Grafica.IndiceActualAnimacion != 48)
                 {
                     grupo.Grafica.IndiceActualAnimacion = 48;
                     grupo.Grafica.IndiceAnimacion = 48;
                 }
             }
             if ((dirr >= ((0.0 + 225 - r))-h) && (dirr < ((0.0 + 225 + r))-h))
             {
                 if (grupo.Grafica.IndiceActualAnimacion != 60)
                 {
                     grupo.Grafica.IndiceActualAnimacion = 60;
                     grupo.Grafica.IndiceAnimacion = 60;
                 }
             }
             if ((dirr >= ((0.0 + 180 - r))+h) && (dirr < ((0.0 + 180 + r))+h))
             {
                 if (grupo.Grafica.IndiceActualAnimacion != 72)
                 {
                     grupo.Grafica.IndiceActualAnimacion = 72;
                     grupo.Grafica.IndiceAnimacion = 72;
                 }
             }
             if ((dirr >= ((0.0 + 135 - r))-h) && (dirr < ((0.0 + 135 + r))-h))
             {
                 if (grupo.Grafica.IndiceActualAnimacion != 84)
                 {
                     grupo.Grafica.IndiceActualAnimacion = 84;
                     grupo.Grafica.IndiceAnimacion = 84;
                 }
             }

             if (xx1 < xx11)                               //Ahora dependiendo de la direccion
             {
                 grupo.Xinc1 = -1;
                 grupo.Xinc2 = -1;
             }
             else
             {
                 grupo.Xinc1 = 1;
                 grupo.Xinc2 = 1;
             }
             if (yy1 < yy11)
             {
                 grupo.Yinc1 = -1;
                 grupo.Yinc2 = -1;
             }
             else
             {
                 grupo.Yinc1 = 1;
                 grupo.Yinc2 = 1;
             }
             if (difx >= dify)
             {
                 grupo.Xinc1 = 0;
                 grupo.Yinc2 = 0;

                 grupo.Den = difx;
                 grupo.Num = difx / 2;
                 grupo.Numsum = dify;
                 grupo.Numpixels = difx;
             }
             else
             {
                 grupo.Xinc2 = 0;
                 grupo.Yinc1 = 0;

                 grupo.Den = dify;
                 grupo.Num = dify / 2;
                 grupo.Numsum = difx;
                 grupo.Numpixels = dify;
             }

             grupo.Contmov = 0;
             // Setting Moviendose hands the group to the loop's movement and chase branches.
             grupo.Moviendose = true;
         }

         
         /// <summary>
         /// Read and written directly. Setting it true without AutoAtacaA leaves enemigo as it was.
         /// </summary>
         public bool AutoAtacar
         {
             set
             {
                 autoAtacar = value;
             }
             get
             {
                 return autoAtacar;
             }
         }

         public Nido Nido
         {
             get
             {
                 return nido;
             }
         }

         /// <summary>
         /// Setting the enemy here does not change any combat flag.
         /// </summary>
         public ManejadorGrupoClase Enemigo
         {
             set
             {
                 enemigo = value;
             }
             get
             {
                 return enemigo;
             }
         }

         public bool AyudaAtaque
         {
             get
             {
                 return ayudaAtaque;
             }

             set
             {
                 ayudaAtaque = value;
             }
         }

         public int IdMGC
         {
             set
             {
                 idMGC = value;
             }
             get
             {
                 return idMGC;
             }
         }

         /// <summary>
         /// Opponents clear this from outside when they die or fail, to end this manager's attack.
         /// </summary>
         public bool Atacar
         {
             get
             {
                 return atacar;
             }
             set
             {
                 atacar = value;
             }
         }

         /// <summary>
         /// Opponents clear this from outside, in the same way as Atacar.
         /// </summary>
         public bool Atacado
         {
             get
             {
                 return atacado;
             }
             set
             {
                 atacado = value;
             }
         }




         //Ataca a otro grupo de clase
         public void AtacaA(ManejadorGrupoClase id_atacado)
         {

             // Starts a fight only when this group is neither attacking nor moving, so a moving
             // group ignores the call. A team-3 group records the enemy but stays in place.
             if (!atacar && !grupo.Moviendose)
             {
                 enemigo = id_atacado;
                 if (!(grupo.Equipo == 3))
                 {
                     MoverAEnemigo(enemigo.Grupo.PosicionX, enemigo.Grupo.PosicionY);
                 }
                 atacar = true;
                 grupo.Peleando = true;

             }
         }

         //Ataca automáticamente a otro grupo de clase
         public void AutoAtacaA(ManejadorGrupoClase id_atacado)
         {

             // Aims at the enemy's centre, its position plus half its size, which MoverAEnemigo
             // then offsets by half this group's size.
             if (!autoAtacar && !grupo.Moviendose)
             {
                 enemigo = id_atacado;
                 if (!(grupo.Equipo == 3))
                 {
                     MoverAEnemigo(enemigo.Grupo.PosicionX + enemigo.Grupo.DevolverSize().Width / 2, enemigo.Grupo.PosicionY + enemigo.Grupo.DevolverSize().Height / 2);
                 }
                 autoAtacar = true;
                 grupo.Peleando = true;

             }
         }
            //Atacado por otro grupo de clase
         public void AtacadoPor(ManejadorGrupoClase id_atacado)
         {
             // The first caller wins: while atacado is set, later attackers are ignored. Unlike
             // AtacaA, this acts even on a group that is moving.
             if (!atacado)
             {
                 enemigo = id_atacado;
                 if (!(grupo.Equipo == 3))
                 {
                     MoverAEnemigo(enemigo.Grupo.PosicionX, enemigo.Grupo.PosicionY);
                 }
                 atacado = true;
                 grupo.Peleando = true;
              }
         }

         //Establece la colección de manejadores de grupo de clases controlados por este controlador
         public Hashtable TablaManejadoresId
         {
             // Write-only. It must be set before the group's first idle scan, which reads it.
             set
             {
                 tablaManejadoresId = value;
             }
         }

         /// <summary>
         /// Assigning a group puts the loop to work on it, and setup runs on the next pass if flag
         /// is true.
         /// </summary>
         public GrupoClase Grupo
         {
             get
             {
                 return grupo;
             }
             set
             {
                 grupo = value;
             }
         }

         /// <summary>
         /// Arms one more blow for the combat branches.
         /// </summary>
         public bool Pegar
         {
             set{
                 pegar = value;
                }
         }

         /// <summary>
         /// Requests one more step from the movement branch.
         /// </summary>
         public bool Mover
         {
             set
             {
                 mover = value;
             }
         }

         /// <summary>
         /// AsignarNido also sets this. It decides whether a death hides the group or removes it.
         /// </summary>
         public bool GuardianNido
         {
             get
             {
                 return guardianNido;
             }
             set
             {
                 guardianNido = value;
             }
         }

         /// <summary>
         /// Read by team-1 groups in their scan to test whether they are inside this group's attack
         /// square.
         /// </summary>
         public int RadioAtaque
         {
             get
             {
                 return radioAtaque;
             }
             set
             {
                 radioAtaque = value;
             }
         }

         /// <summary>
         /// Sets how far this group looks for a target while idle; AsignarNido sets it to 30 and
         /// Revivir resets it to 80.
         /// </summary>
         public int RadioPatrulla
         {
             get
             {
                 return radioPatrulla;
             }
             set
             {
                 radioPatrulla = value;
             }
         }

         /// <summary>
         /// Outside code reads this latch and resets it once it has handled an evolution.
         /// </summary>
         public bool HaEvolucionado
         {
             get
             {
                 return haevolucionado;
             }
             set
             {
                 haevolucionado = value;
             }
         }

         /// <summary>
         /// Read-only; Revivir sets it when a guard comes back.
         /// </summary>
         public bool RecuperarNido
         {
             get
             {
                 return recuperarNido;
             }
         }
         /// <summary>
         /// These getters return the current timer instance, which a pause or a death may since
         /// have disposed or replaced.
         /// </summary>
         public System.Threading.Timer TimerAtacar
         {
             get
             {
                 return timerAtacar;
             }
         }

         public System.Threading.Timer TimerMortalidad
         {
             get
             {
                 return timerMortalidad;
             }
         }

         public System.Threading.Timer TimerEvolucion
         {
             get
             {
                 return timerEvolucion;
             }
         }

         public System.Threading.Timer TimerMover
         {
             get
             {
                 return timerMover;
             }
         }

         public System.Threading.Timer TimerMoverIA
         {
             get
             {
                 return timerMoverIA;
             }
         }

         public System.Threading.Timer TimerSaciedad
         {
             get
             {
                 return timerSaciedad;
             }
         }

         public System.Threading.Timer TimerRevivo
         {
             get
             {
                 return timerRevivo;
             }
         }



         /// <summary>
         /// Setting this true makes the loop run setup again for the current group on its next
         /// pass.
         /// </summary>
         public bool Flag
         {
             set
             {
                 flag = value;
             }
             get
             {
                 return flag;
             }
         }

         

         //Pausa del hilo del manejador
         public void Pausa()
         {
             // Clearing despausa makes the loop dispose the timers on the first spin of the pause.
             pausa = true;
             despausa = false;
         }

         //Quita la pausa del hilo del manejador
         public void Despausa()
         {
             // Only pausa is cleared here; the loop rebuilds the timers because despausa was set
             // during the pause. A pause that the loop never saw leaves despausa false, so nothing
             // is disposed or rebuilt.
             pausa = false;
         }
      }
}
