namespace Evolucion
{
    /// <summary>
    /// One point of an evolution chart: a therapy session, its date and the value of each
    /// metric computed over its samples.
    /// </summary>
    public class Series
    {
        public string Fecha { get; set; }
        public int Terapia { get; set; }

        public int Marcador { get; set; }
        public float Media { get; set; }
        public float Desviacion { get; set; }
        public float ErrorX { get; set; }
        public float ErrorY { get; set; }
        public int RobParado { get; set; }
        public int ObjParado { get; set; }
        public int Compara { get; set; }
        public float MediaX { get; set; }
        public float MediaY { get; set; }
        public int Magnitud { get; set; }
        public int Angulo { get; set; }
    }
}
