namespace Modelo
{
    /// <summary>
    /// The twelve species, from fish to birds in three levels each, then the four zones of the
    /// map. A species is saved under its name and the loader compares with that same name, so a
    /// saved group loads back as its species.
    /// </summary>
    public enum Especie
    {
        PezBasico, PezLight, PezHeavy,
        AnfibioBasico, AnfibioLight, AnfibioHeavy,
        ReptilBasico, ReptilLight, ReptilHeavy,
        AveBasico, AveLight, AveHeavy,
        PEZ, ANFIBIO, REPTIL, AVE
    }
}
