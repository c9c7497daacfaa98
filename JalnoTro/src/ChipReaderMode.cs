/*
 * Short values 0 to 7, each documented by its own name, followed by aliases.
 */
namespace JalnoTro {

    public enum ChipReaderMode : short {

        ///<summary>No</summary>
        No = 0,

        ///<summary>ClassicAllCOMPorts</summary>
        ClassicAllCOMPorts = 1,

        ///<summary>VISCOM</summary>
        VISCOM = 2,

        ///<summary>MIVEZOKeyboard</summary>
        MIVEZOKeyboard = 3,

        ///<summary>DecimalKeyboard</summary>
        DecimalKeyboard = 4,

        ///<summary>VISCOMMifare</summary>
        VISCOMMifare = 5,

        ///<summary>SmartCard</summary>
        SmartCard = 6,

        ///<summary>VISCOM_S</summary>
        VISCOM_S = 7,

        /// <summary>
        /// Values repeat: ClassicAllCOMPorts is also InpuMagicTechReader and FullChipReader, VISCOM
        /// is also MIVEZO and MIVEZO_EM, and MIVEZOKeyboard is also EmSubReader and MIVEZO_Keys, so
        /// ToString may give any of them.
        /// </summary>
        None = No, InpuMagicTechReader = ClassicAllCOMPorts, MIVEZO = VISCOM, EmSubReader = MIVEZOKeyboard,
        EmSubReaderDecimal = DecimalKeyboard, MIVEZO_Mifare = VISCOMMifare, HidOmnikeyReader = VISCOM_S, SmartCardReader = SmartCard,
        FullChipReader = ClassicAllCOMPorts, MIVEZO_EM = VISCOM, MIVEZO_Keys = MIVEZOKeyboard,
    }
}
