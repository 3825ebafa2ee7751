namespace Modelo
{
    /// <summary>
    /// The twelve species, from fish to birds in three levels each, then the four zones of the
    /// map. The short names are the ones the game file uses; each stands for the species or
    /// zone in the same place, so a saved name loads back as the same value.
    /// </summary>
    public enum Especie
    {
        poo, tus, sip, cac, zop, cat, fod, ped, ket, som, lux, gup, jur, lep, kuf, zum,

        PezBasico = poo, PezLight = tus, PezHeavy = sip,
        AnfibioBasico = cac, AnfibioLight = zop, AnfibioHeavy = cat,
        ReptilBasico = fod, ReptilLight = ped, ReptilHeavy = ket,
        AveBasico = som, AveLight = lux, AveHeavy = gup,
        PEZ = jur, ANFIBIO = lep, REPTIL = kuf, AVE = zum
    }
}
