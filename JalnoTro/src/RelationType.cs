/*
 * Numbers the kinds of relation between items; every name after the first four is an alias sharing
 * one of their values.
 */
namespace JalnoTro
{
    public enum RelationType
    {
        Visible            =1,
        Editable           =2,
        AuthenticationEditing =3,
        VacationEditing =4,
        /// <summary>
        /// Four names share value 4, so its text form may be any of them.
        /// </summary>
        CanCreateAbsenceRequestsForOthers = VacationEditing,
        // Names the admin client uses for the same values.
        CanSeeRole = Visible,
        CanModifyRole = Editable,
        CanAddAuthenticationToPerson = AuthenticationEditing,
        CanSimulateVacationForPerson = VacationEditing,
        CanSeeData = Visible,
        CanEditDataExceptTarget = Editable,
        CanChangePresence = AuthenticationEditing,
        CanChangeVacationms = VacationEditing,
    }
}
