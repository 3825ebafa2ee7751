/*
 * Key codes for hardware buttons, numbered upward from 193, and combinable modifier flags,
 * including a key-up flag.
 */
using System.Windows.Forms;

namespace Test
{
    public enum KeysHardware
    {
        Hardware1 = 193,
        Hardware2,
        Hardware3,
        Hardware4,
        Hardware5
    }
    public enum KeyModifiers
    {
        None = 0,
        Alt = 1,
        Control = 2,
        Shift = 4,
        Windows = 8,
        Modkeyup = 4096
    }
}
