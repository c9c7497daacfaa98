namespace ImportExportLib
{
    /// <summary>
    /// How a chip number from an imported system is written; stored in settings as its int value.
    /// The first four are the ones Import can decode; the others are names the add-ins use.
    /// </summary>
    public enum ChipImportFormat
    {
        MIVEZO_EM = 1,
        MIVEZO = 2,
        Hex_Mifare = 3,
        E_EM = 4,
        Format3 = 5,
        HIDSektorPeopleDesfireRecord = 6,
        NumberHex = 7,
        SignumDecimal = 8,

        VISEMChip = MIVEZO_EM,
        MIVEZONormalChip = MIVEZO,
        MIVEZO_general = MIVEZO,
        MIVEZO2 = MIVEZO,
        BarCode = MIVEZO,
        EEM = E_EM,
        Hex = Hex_Mifare
    }
}
