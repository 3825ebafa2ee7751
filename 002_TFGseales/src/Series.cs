/*
 * Holds eleven independent float values as settable auto-properties, with no logic, validation or
 * links between them.
 */
namespace TFG_señales
{
    public class Series
    {
        public float Px { get; set; }
        public float Py { get; set; }
        public float Pyf { get; set; }
        public float Pxf { get; set; }
        public float Vx { get; set; }
        public float Vy {get; set; }
        public float t { get; set; }

        /// <summary>
        /// Like those above, these default to 0 until set.
        /// </summary>
        public float Fx { get; set; }
        public float Fdx { get; set; }
        public float Fy { get; set; }
        public float Fdy { get; set; }

  
    }
}
