/*
 * Three short values: Never 0, Always 1, InDateRange 2.
 */
namespace JalnoTro {    

    public enum KeepVacationMode : short {
        Never = 0,
        Always = 1,
        InDateRange = 2,
    }
}
