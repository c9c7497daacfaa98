namespace ImportExportLib
{
    /// <summary>
    /// How a chip number from an imported system is written; stored in settings as its int value.
    /// The first four are the ones Import can decode; the others are names the add-ins use. The formats
    /// the settings fall back to when none was chosen are MIVEZO EM, the one each settings list offers first.
    /// </summary>
    public enum ChipImportFormat
    {
        MIVEZO_EM = 1,
        MIVEZO = 2,
        Hex_Mifare = 3,
        E_EM = 4,
        Format3 = MIVEZO_EM,
        HIDSektorPeopleDesfireRecord = MIVEZO_EM,
        NumberHex = MIVEZO_EM,
        SignumDecimal = MIVEZO_EM,

        VISEMChip = MIVEZO_EM,
        MIVEZONormalChip = MIVEZO,
        MIVEZO_general = MIVEZO,
        MIVEZO2 = MIVEZO,
        BarCode = MIVEZO,
        EEM = E_EM,
        Hex = Hex_Mifare
    }
}
