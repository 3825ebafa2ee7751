namespace Modelo
{
    /// <summary>
    /// Sizes and places of the 240×320 screen: the play area above y = 240, the menu panel
    /// below it with the minimap at its right.
    /// </summary>
    public class Definiciones
    {
        public int TamanoPantallaX { get { return 240; } }
        public int TamanoPantallaY { get { return 240; } }
        public int LugarMenuY { get { return 240; } }
        public int TamanoMapaX { get { return 600; } }
        public int TamanoMapaY { get { return 600; } }
        public int FactorMapaMiniMap { get { return 10; } }
        public int LugarMiniMapX { get { return 178; } }
        public int LugarMiniMapY { get { return 244; } }
        public int TamanoMiniMapX { get { return TamanoMapaX / FactorMapaMiniMap; } }
        public int TamanoMiniMapY { get { return TamanoMapaY / FactorMapaMiniMap; } }
        public int TamanoFocoMiniMapX { get { return TamanoPantallaX / FactorMapaMiniMap; } }
        public int TamanoFocoMiniMapY { get { return TamanoPantallaY / FactorMapaMiniMap; } }
        public int DistEscapeX { get { return 120; } }
        public int DistEscapeY { get { return 120; } }
    }
}
