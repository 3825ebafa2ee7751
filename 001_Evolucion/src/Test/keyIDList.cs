namespace Test
{
    /// <summary>
    /// Virtual-key codes of the device's hardware buttons: Record is F10, and the soft keys
    /// are F1 to F3.
    /// </summary>
    public enum keyIDList
    {
        F_1 = 0x70,
        F_2 = 0x71,
        F_3 = 0x72,
        Record = 0x79
    }
}
