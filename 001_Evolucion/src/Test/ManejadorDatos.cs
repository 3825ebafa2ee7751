/*
 * Saves and restores one user's game as XML under Almacenamiento integrado/Evolucion. Guardar
 * walks two handler tables, which callers must set first along with the map. It writes one
 * GrupoClase element per group and one Nido element per nest, then their counts. CargadorJuego2
 * reads the user's file, or the shared Juego.xml when that file is absent, sizes its arrays from
 * those counts and fills them with CargarGrupoClase and CargarNido records, which callers then
 * read through GruposClase and Nidos. Both methods catch exceptions, per entry when saving and for
 * the whole load when reading, so a bad entry or file leaves partial results instead of an error.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Xml;
using Modelo;

namespace Test
{
    public class ManejadorDatos
    {
        // Coleccion de distintos manejadores de grupo de clase que contiene la
        // imagen del motor Grafico
        Hashtable tablaManejadoresId;
        // La extnesion de ManejadorGrupoClase que añade los atribut guardianNido
        // Se carga su info de Nido por diferente ruta
        Hashtable tablaManejadoresIdNido;
        /// <summary>
        /// Filled from CantidadGrupoClase and CantidadNido by CargadorJuego2 and used to size the
        /// arrays below; both stay 0 when no Usuario element matches the user.
        /// </summary>
        private int nGruposClase = 0, nNidos = 0;
        /// <summary>
        /// One record per GrupoClase element of the loaded user; null until a load reaches that
        /// user, and slots after a parse failure stay null.
        /// </summary>
        private CargarGrupoClase[] gruposClase;
        private CargarNido[] nidos;
        /// <summary>
        /// Set by the caller or by CargadorJuego2 from the mapa element; Guardar reads its Nombre,
        /// so it must be set before saving.
        /// </summary>
        private Mapa mapa;

        /// <summary>
        /// A relative path, so it resolves against the process's working directory; Guardar writes
        /// this file and CargadorJuego2 tries it first.
        /// </summary>
        private string archivoJuego;
        private string idUsuario;

        /// <summary>
        /// True only while Guardar is running, so other code can tell that a save is in progress.
        /// </summary>
        private bool guardando = false;

        /// <summary>
        /// Both branches point at the same per-user file and set the same fields; resetear only
        /// adds the delete.
        /// </summary>
        public ManejadorDatos(string usuario, bool resetear)
        {
            if (resetear)
            {
                // On reset the user's file is deleted, so CargadorJuego2 falls back to the shared
                // Juego.xml, and a save writes the user's file again.
                archivoJuego = "Almacenamiento integrado/Evolucion/" + usuario + ".xml";
                // File.Delete does not fail when the file is missing, so resetting a user who
                // never saved still works.
                File.Delete("Almacenamiento integrado/Evolucion/"+ usuario +".xml");
                idUsuario = usuario;
                guardando = false;
            }
            else
            {
                archivoJuego = "Almacenamiento integrado/Evolucion/" + usuario + ".xml";
                idUsuario = usuario;
                guardando = false;
            }
        }

        /// <summary>
        /// Guarda el juego
        /// </summary>
        public void Guardar()
        {
            guardando = true;
            int contGrupos = 0;
            // With a null encoding, XmlTextWriter writes UTF-8, and it replaces any existing file
            // at archivoJuego.
            XmlTextWriter writer = new XmlTextWriter(archivoJuego, null);
            writer.Formatting = Formatting.Indented;
            writer.WriteStartDocument();
            writer.WriteStartElement("Evolucion");
            writer.WriteStartElement("Usuario");
            writer.WriteAttributeString("nombre", idUsuario);
            writer.WriteStartElement("Juego");

            // FocoX and FocoY are always written as 1, and CargadorJuego2 does not read them.
            writer.WriteElementString("FocoX", 1 + "");
            writer.WriteElementString("FocoY", 1 + "");
            writer.WriteElementString("mapa", mapa.Nombre);

            ManejadorGrupoClase mGC;
            ManejadorNido mNido;
            // TablaManejadoresId must have been set; a null table throws here, outside the
            // per-entry try, so the save stops.
            foreach (DictionaryEntry entry in this.tablaManejadoresId)
            {
                try
                {
                    // An entry that is not a ManejadorGrupoClase throws on this cast and is
                    // skipped by the catch below, and an entry whose Grupo is null is skipped too.
                    if (((ManejadorGrupoClase)entry.Value).Grupo != null)
                    {
                        mGC = (ManejadorGrupoClase)entry.Value;
                        if (mGC.Grupo != null)
                        {
                            // CargadorJuego2 looks up each child by name, so order does not matter
                            // when reading, but every child it reads must be written here or
                            // parsing that group throws and ends the load.
                            writer.WriteStartElement("GrupoClase");
                            writer.WriteElementString("Id", "" + mGC.Grupo.IdGrupoClase);
                            writer.WriteElementString("Tipo", "" + mGC.Grupo.Tipo);
                            writer.WriteElementString("Cantidad", mGC.Grupo.Cantidad + "");
                            writer.WriteElementString("Equipo", mGC.Grupo.Equipo + "");
                            writer.WriteElementString("PosicionX", mGC.Grupo.PosicionX + "");
                            writer.WriteElementString("PosicionY", mGC.Grupo.PosicionY + "");
                            writer.WriteElementString("PosicionXAbs", mGC.Grupo.PosicionXAbs + "");
                            writer.WriteElementString("PosicionYAbs", mGC.Grupo.PosicionYAbs + "");
                            // -1 stands for no enemy id; it is written both when there is no enemy
                            // and when reading the enemy's group throws.
                            if (mGC.Enemigo != null)
                            {
                                try
                                {
                                    writer.WriteElementString("IdEnemigo", mGC.Enemigo.Grupo.IdGrupoClase + "");
                                }
                                catch (Exception)
                                {
                                    writer.WriteElementString("IdEnemigo", "-1");
                                }
                            }
                            else
                            {
                                writer.WriteElementString("IdEnemigo", "-1");
                            }
                            // These three are written in their text form and come back as plain
                            // strings in CargarGrupoClase; the element is named HelpAtaque while
                            // the property read is AyudaAtaque.
                            writer.WriteElementString("Atacado", mGC.Atacado + "");
                            writer.WriteElementString("Atacar", mGC.Atacar + "");
                            writer.WriteElementString("HelpAtaque", mGC.AyudaAtaque + "");
                            writer.WriteElementString("Saciedad", mGC.Grupo.NivelSaciedadActual + "");
                            writer.WriteElementString("Evolucion", mGC.Grupo.NivelEvolucionActual + "");
                            // Only nest guardians carry a nest id; every other group gets -1.
                            if (mGC.GuardianNido) writer.WriteElementString("IdNido", mGC.Nido.IdNido + "");
                            else writer.WriteElementString("IdNido", "-1");
                            writer.WriteEndElement();
                            // Counts only groups that reach this line; for example, three entries
                            // where one has a null Grupo give 2.
                            contGrupos++;
                        }
                    }
                }
                catch (Exception)
                {
                    
                }
            }
            int contNidos = 0;
            // TablaManejadoresIdNido must also be set. Entries that are not ManejadorNido or have
            // a null Nido are skipped, as in the group loop.
            foreach (DictionaryEntry entry in this.tablaManejadoresIdNido)
            {
                try
                {
                    // Hay algun manejador temporal ofrecido por findbyId
                    if (((ManejadorNido)entry.Value).Nido != null)
                    {
                        mNido = (ManejadorNido)entry.Value;
                        if (mNido.Nido != null)
                        {
                            writer.WriteStartElement("Nido");
                            writer.WriteElementString("Id", "" + mNido.Nido.IdNido);
                            // Written as the Especie name, which is the text the loader compares
                            // with the enum names.
                            writer.WriteElementString("Tipo", "" + mNido.Nido.Especie);
                            writer.WriteElementString("PosicionX", "" + mNido.Nido.PosicionX);
                            writer.WriteElementString("PosicionY", "" + mNido.Nido.PosicionY);
                            writer.WriteElementString("Cantidad", "" + mNido.Nido.CantidadHuevos);
                            // When CantidadHuevos is negative, NivelMaduracion is written as the
                            // literal text null instead of a number.
                            if (mNido.Nido.CantidadHuevos >= 0)
                            {
                                writer.WriteElementString("NivelMaduracion", "" + mNido.Nido.NivelMaduracion);
                            }
                            else
                            {
                                writer.WriteElementString("NivelMaduracion", "null");
                            }
                            writer.WriteEndElement();
                            contNidos++;
                        }
                    }
                }
                catch (Exception)
                {

                }
            }
            // The counts come after the elements; the loader finds them by name with
            // SelectSingleNode, so their position does not matter, and it sizes its arrays from
            // them.
            writer.WriteElementString("CantidadGrupoClase", "" + contGrupos);
            writer.WriteElementString("CantidadNido", "" + contNidos);
            // Closes Juego, Usuario and Evolucion in that order.
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndDocument();
            // Close flushes the file to disk; guardando returns to false only when the method gets
            // this far.
            writer.Close();
            guardando = false;
        }
        /// <summary>
        /// Loads into nGruposClase, nNidos, mapa, gruposClase and nidos; callers read the results
        /// through the accessors after it returns.
        /// </summary>
        public void CargadorJuego2()
        {
            string archivo;

            if (File.Exists(archivoJuego))
            {
                archivo = archivoJuego;
            }
            else
            {
                // The shared file only loads if it holds a Usuario whose nombre equals this user's
                // id; otherwise nothing is loaded and the arrays stay null.
                archivo = "Almacenamiento integrado/Evolucion/Juego.xml";
            }
            XmlDocument docu = new XmlDocument();
            // With no resolver, external DTDs and entities named in the file are not fetched.
            docu.XmlResolver = null;

            try
            {
                docu.Load(archivo);

                XmlNodeList fil = docu.GetElementsByTagName("Usuario");

                foreach (XmlNode fi in fil)
                {
                    // A Usuario element without a nombre attribute throws here, and the outer
                    // catch then ends the whole load.
                    if (fi.Attributes["nombre"].InnerText == idUsuario)
                    {
                        XmlNodeList fil1 = ((XmlElement)fi).GetElementsByTagName("Juego");

                        // If a user has several Juego elements, each one overwrites the counts and
                        // the map, so the last one wins.
                        foreach (XmlNode fi1 in fil1)
                        {
                            nGruposClase = int.Parse(fi1.SelectSingleNode("CantidadGrupoClase").InnerText);
                            // Parsed as a short, so a nest count above 32767 throws and ends the
                            // load.
                            nNidos = short.Parse(fi1.SelectSingleNode("CantidadNido").InnerText);
                            string m = fi1.SelectSingleNode("mapa").InnerText;
                            mapa = new Mapa(m);
                        }
                        // The arrays are sized from the stored counts. If the file has more
                        // elements than counted, indexing past the end throws and the load stops
                        // with the array already full. If it has fewer, the trailing slots stay
                        // null.
                        gruposClase = new CargarGrupoClase[nGruposClase];
                        nidos = new CargarNido[nNidos];

                        // GetElementsByTagName searches every descendant of this Usuario in
                        // document order, so it collects groups under any of its Juego elements.
                        XmlNodeList filGC = ((XmlElement)fi).GetElementsByTagName("GrupoClase");
                        int pos = 0;

                        int posx;
                        int posy;

                        int cantidad;
                        Especie tipo;
                        int equipo;
                        int id;
                        int posicionXAbs;
                        int posicionYAbs;
                        int idEnemigo;
                        int saciedad;
                        int evolucion;
                        int idNido;
                        string atacado;
                        string atacar;
                        string helpAtaque;
                        // A missing child or non-numeric text throws, which leaves this slot and
                        // all later ones null.
                        foreach (XmlNode fi1 in filGC)
                        {

                            posx = int.Parse(fi1.SelectSingleNode("PosicionX").InnerText);
                            posy = int.Parse(fi1.SelectSingleNode("PosicionY").InnerText);
                            cantidad = int.Parse(fi1.SelectSingleNode("Cantidad").InnerText);
                            equipo = int.Parse(fi1.SelectSingleNode("Equipo").InnerText);
                            // The name is compared case-sensitively with the enum names. Any
                            // unknown name becomes PezBasico.
                            string s = fi1.SelectSingleNode("Tipo").InnerText;
                            if (s.Equals(Especie.PezBasico.ToString()))
                            {
                                tipo = Especie.PezBasico;
                            }
                            else if (s.Equals(Especie.PezLight.ToString()))
                            {
                                tipo = Especie.PezLight;
                            }
                            else if (s.Equals(Especie.PezHeavy.ToString()))
                            {
                                tipo =  Especie.PezHeavy;
                            }
                            else if (s.Equals(Especie.AnfibioBasico.ToString()))
                            {
                                tipo = Especie.AnfibioBasico;
                            }
                            else if (s.Equals(Especie.AnfibioLight.ToString()))
                            {
                                tipo = Especie.AnfibioLight;
                            }
                            else if (s.Equals(Especie.AnfibioHeavy.ToString()))
                            {
                                tipo = Especie.AnfibioHeavy;
                            }
                            else if (s.Equals(Especie.ReptilBasico.ToString()))
                            {
                                tipo = Especie.ReptilBasico;
                            }
                            else if (s.Equals(Especie.ReptilLight.ToString()))
                            {
                                tipo = Especie.ReptilLight;
                            }
                            else if (s.Equals(Especie.ReptilHeavy.ToString()))
                            {
                                tipo = Especie.ReptilHeavy;
                            }
                            else if (s.Equals(Especie.AveBasico.ToString()))
                            {
                                tipo = Especie.AveBasico;
                            }
                            else if (s.Equals(Especie.AveLight.ToString()))
                            {
                                tipo = Especie.AveLight;
                            }
                            else if (s.Equals(Especie.AveHeavy.ToString()))
                            {
                                tipo = Especie.AveHeavy;
                            }
                            else if (s.Equals(Especie.PEZ.ToString()))
                            {
                                tipo = Especie.PEZ;
                            }
                            else if (s.Equals(Especie.ANFIBIO.ToString()))
                            {
                                tipo = Especie.ANFIBIO;
                            }
                            else if (s.Equals(Especie.REPTIL.ToString()))
                            {
                                tipo = Especie.REPTIL;
                            }
                            else if (s.Equals(Especie.AVE.ToString()))
                            {
                                tipo = Especie.AVE;
                            }
                            else
                            {
                                tipo = Especie.PezBasico;
                            }
                            id = int.Parse(fi1.SelectSingleNode("Id").InnerText);
                            posicionXAbs = int.Parse(fi1.SelectSingleNode("PosicionXAbs").InnerText);
                            posicionYAbs = int.Parse(fi1.SelectSingleNode("PosicionYAbs").InnerText);
                            idEnemigo = int.Parse(fi1.SelectSingleNode("IdEnemigo").InnerText);
                            atacado = fi1.SelectSingleNode("Atacado").InnerText;
                            atacar = fi1.SelectSingleNode("Atacar").InnerText;
                            helpAtaque = fi1.SelectSingleNode("HelpAtaque").InnerText;
                            saciedad = int.Parse(fi1.SelectSingleNode("Saciedad").InnerText);
                            evolucion = int.Parse(fi1.SelectSingleNode("Evolucion").InnerText);
                            // -1 means the group guards no nest, matching what Guardar writes.
                            idNido = int.Parse(fi1.SelectSingleNode("IdNido").InnerText);
                            gruposClase[pos] = new CargarGrupoClase(posx, posy, cantidad, tipo, equipo, id,
                                                                    posicionXAbs, posicionYAbs, idEnemigo,
                                                                    saciedad, evolucion, idNido, atacado, atacar, helpAtaque);
                            pos++;
                        }
                        XmlNodeList filGC2 = ((XmlElement)fi).GetElementsByTagName("Nido");
                        // pos is reset so that nests fill nidos starting from index 0.
                        pos = 0;
                        foreach (XmlNode fi1 in filGC2)
                        {
                            posx = int.Parse(fi1.SelectSingleNode("PosicionX").InnerText);
                            posy = int.Parse(fi1.SelectSingleNode("PosicionY").InnerText);
                            // This list has only the twelve species. A nest of PEZ, ANFIBIO,
                            // REPTIL or AVE loads as PezBasico.
                            string s = fi1.SelectSingleNode("Tipo").InnerText;
                            if (s.Equals(Especie.PezBasico.ToString()))
                            {
                                tipo = Especie.PezBasico;
                            }
                            else if (s.Equals(Especie.PezLight.ToString()))
                            {
                                tipo = Especie.PezLight;
                            }
                            else if (s.Equals(Especie.PezHeavy.ToString()))
                            {
                                tipo = Especie.PezHeavy;
                            }
                            else if (s.Equals(Especie.AnfibioBasico.ToString()))
                            {
                                tipo = Especie.AnfibioBasico;
                            }
                            else if (s.Equals(Especie.AnfibioLight.ToString()))
                            {
                                tipo = Especie.AnfibioLight;
                            }
                            else if (s.Equals(Especie.AnfibioHeavy.ToString()))
                            {
                                tipo = Especie.AnfibioHeavy;
                            }
                            else if (s.Equals(Especie.ReptilBasico.ToString()))
                            {
                                tipo = Especie.ReptilBasico;
                            }
                            else if (s.Equals(Especie.ReptilLight.ToString()))
                            {
                                tipo = Especie.ReptilLight;
                            }
                            else if (s.Equals(Especie.ReptilHeavy.ToString()))
                            {
                                tipo = Especie.ReptilHeavy;
                            }
                            else if (s.Equals(Especie.AveBasico.ToString()))
                            {
                                tipo = Especie.AveBasico;
                            }
                            else if (s.Equals(Especie.AveLight.ToString()))
                            {
                                tipo = Especie.AveLight;
                            }
                            else if (s.Equals(Especie.AveHeavy.ToString()))
                            {
                                tipo = Especie.AveHeavy;
                            }
                            else
                            {
                                tipo = Especie.PezBasico;
                            }
                            // Only position and species are kept; the stored Id, Cantidad and
                            // NivelMaduracion of a nest are not read.
                            nidos[pos] = new CargarNido(posx, posy, tipo);
                            pos++;
                        }
                    }
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Returns fileName joined to the directory part of the executing assembly's CodeBase
        /// string.
        /// </summary>
        private string GetFullPath(string fileName)
        {
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            string directoryName = Path.GetDirectoryName(executingAssembly.GetName().CodeBase);
            return Path.Combine(directoryName, fileName);
        }

        #region Accessors

        /// <summary>
        /// Set-only; the group handler table must be assigned here before Guardar is called.
        /// </summary>
        public Hashtable TablaManejadoresId
        {
            set { tablaManejadoresId = value; }
        }

        /// <summary>
        /// Set-only; the nest handler table that Guardar's second loop walks.
        /// </summary>
        public Hashtable TablaManejadoresIdNido
        {
            set { tablaManejadoresIdNido = value; }
        }

        /// <summary>
        /// The same field Guardar takes Nombre from; CargadorJuego2 replaces it with a Mapa built
        /// from the stored name.
        /// </summary>
        public Mapa CargarMapa
        {
            get { return mapa; }
            set { mapa = value; }
        }
        public int NGruposClase
        {
            get { return nGruposClase; }
        }

        /// <summary>
        /// Null before a load that finds this user; its length is NGruposClase, and it may hold
        /// null slots after a failed parse.
        /// </summary>
        public CargarGrupoClase[] GruposClase
        {
            get { return gruposClase; }
        }

        public int NNidos
        {
            get { return nNidos; }
        }

        /// <summary>
        /// Null before a load that finds this user; its length is NNidos.
        /// </summary>
        public CargarNido[] Nidos
        {
            get { return nidos; }
        }

        /// <summary>
        /// Has a public setter, so code outside Guardar can also change the flag.
        /// </summary>
        public bool Guardando
        {
            get { return guardando; }
            set { guardando = value; }
        }

        #endregion
    }

    /// <summary>
    /// Record of one saved group as CargadorJuego2 read it; the public fields hold the stored
    /// values unchanged, with idEnemigo and idNido at -1 meaning none.
    /// </summary>
    public class CargarGrupoClase
    {
        public int posX;
        public int posY;
        public int cantidad;
        public int equipo;
        public int id;
        public int posicionXAbs;
        public int posicionYAbs;
        public int idEnemigo;
        public int saciedad;
        public int evolucion;
        public int idNido;
        public Especie tipo;
        public string atacado;
        public string atacar;
        public string helpAtaque;

        /// <summary>
        /// The parameter order differs from the XML element order, with tipo fourth and id sixth,
        /// so callers must keep to this order exactly.
        /// </summary>
        public CargarGrupoClase(int posx, int posy, int cantidad, Especie tipo, int equipo, int id,
                                    int posicionXAbs, int posicionYAbs, int idEnemigo,
                                    int saciedad, int evolucion, int idNido, string atacado, string atacar, string helpAtaque)
        {
            posX = posx;
            posY = posy;
            this.cantidad = cantidad;
            this.tipo = tipo;
            this.equipo = equipo;
            this.id = id;
            this.posicionXAbs = posicionXAbs;
            this.posicionYAbs = posicionYAbs;
            this.idEnemigo = idEnemigo;
            this.saciedad = saciedad;
            this.evolucion = evolucion;
            this.idNido = idNido;
            this.atacado = atacado;
            this.atacar = atacar;
            this.helpAtaque = helpAtaque;
        }
    }
    /// <summary>
    /// Record of one saved nest, with its position and species only.
    /// </summary>
    public class CargarNido
    {
        private int posX;
        private int posY;
        private Especie tipo;

        public CargarNido(int posx, int posy, Especie tipo)
        {
            posX = posx;
            posY = posy;
            this.tipo = tipo;
        }

        #region Accesors

        public Especie Tipo
        {
            get { return tipo; }
            set { tipo = value; }
        }
        public int PosY
        {
            get { return posY; }
            set { posY = value; }
        }

        public int PosX
        {
            get { return posX; }
            set { posX = value; }
        }
        #endregion
    }
}
