/*
 * Numbers reporting kinds implicitly from 0; later names either alias these or extend the range
 * with explicit values 5 to 10.
 */
namespace JalnoTro
{
    public enum ReportingType : short
    {
        No,
        Days,
        Hours,
        WageByHours,
        FixedWage,
        None = No,
        HOURS = Hours,
        FIXEDWAGE_DAILYHOURS_LUNCHTICKETS = Days,
        HOURLYWAGE_HOURS_LUNCHTOKENS = WageByHours,
        GUEST = FixedWage,
        // Names the admin client uses for the same values.
        OnlyAmountCalc = WageByHours,
        OnlyAmountFixed = FixedWage,
        /// <summary>
        /// Error takes 5, right after FixedWage's implicit 4, so no value collides.
        /// </summary>
        Error = 5,
        Approved = 6,
        ApprovedPartially = 7,
        ApprovedByUserAdministrator = 8,
        CardUnknownAndLogged = 9,
        DAY = Days,
        HALFDAY = 10,
        CP = Days,
        PZ = HALFDAY,
    }
}
