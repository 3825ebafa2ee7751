namespace Modelo
{
    /// <summary>
    /// The twelve species, from fish to birds in three levels each, then the four zones of the
    /// map. Each short name of the game file stands for the species or zone in the same place.
    /// A species is saved under the name ToString gives for its value and the loader compares
    /// with that same name, so a saved group loads back as its species.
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
