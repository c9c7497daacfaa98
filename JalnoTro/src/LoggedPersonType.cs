/*
 * Short values 0 to 2, with NotSet as the zero default.
 */
namespace JalnoTro {
    public enum LoggedPersonType : short {
        NotSet = 0,
        BackgroundTask = 1,
        NormalUser = 2,
    }
}
