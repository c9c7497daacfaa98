/*
 * Key technologies stored as short. The alias lines also bring in new values 7 to 11, such as
 * Mifare5bytes and DPRAM.
 */
namespace JalnoTro {
    /// <summary>
    /// Value 2 is not defined; numbers must stay stable.
    /// </summary>
    public enum KeyTechId : short {

        Wiegand26 = 1,

        FullEM = 3,

        Mifare = 4,

        MIVEZO = 5,

        VISEM = 6,

        wiegand26 = Wiegand26, em = FullEM, fullmifare = Mifare, mivezo = MIVEZO, mivezo_em = VISEM,
        /// <summary>
        /// Mifare4bytes and Mifare1K share 4 with Mifare, but Mifare5bytes is a separate value, 7.
        /// </summary>
        Mifare4bytes = Mifare, Mifare5bytes = 7, Mifare1K = Mifare, Hid = MIVEZO, DF = MIVEZO, MifareMIVEZO = VISEM,
        EM = FullEM, VISeM = VISEM, DPRAM = 8, MifareUltralight = 9,
        MIVEZO_EM = VISEM, MIVEZO_generic = MIVEZO, MifareKey = Mifare,
        MIFARE = Mifare, EMCSD1 = 10, EMOEM = 11,
    }
}
