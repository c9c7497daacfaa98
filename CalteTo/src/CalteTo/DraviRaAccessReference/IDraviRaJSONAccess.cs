/*
 * Declares the operations of the JSON access service, most of them as a blocking method plus a
 * Task-returning twin. WCF maps each such pair to a single wire operation, so either form reaches
 * the same server method. The usings bring in the data types of CSBeHereAccessReference and the
 * AuthType of JalnoTro. Each operation takes only ids, dates and notes, so the acting person is
 * identified by the call's credentials, not by a parameter.
 */
using CalteTo.CSBeHereAccessReference;

namespace CalteTo.DraviRaAccessReference {
    using System;
    using System.ServiceModel;
    using System.Threading.Tasks;

    // The JSON (REST) access contract as its client DraviRaJSONAccessClient calls it; the data and
    // message contracts are the same wire types as CSBeHereAccessReference's.
    [ServiceContract(ConfigurationName="DraviRaAccessReference.IDraviRaJSONAccess")]
    public interface IDraviRaJSONAccess {
        /// <summary>
        /// DoWork and DoWorkAsync take and return nothing.
        /// </summary>
        [OperationContract] void DoWork();
        [OperationContract] Task DoWorkAsync();
        /// <summary>
        /// This pair uses the request/response wrapper types of a message contract rather than
        /// plain parameters, as GetBilance and GetFirstActivityOfToday also do.
        /// </summary>
        [OperationContract] GetLastOperationResponse GetLastOperation(GetLastOperationRequest request);
        [OperationContract] Task<GetLastOperationResponse> GetLastOperationAsync(GetLastOperationRequest request);
        [OperationContract] SWDevice[] GetSWDevices();
        [OperationContract] Task<SWDevice[]> GetSWDevicesAsync();
        /// <summary>
        /// The bool result tells whether the pass was accepted. Unlike TryPassAuthDevice, the
        /// caller also names the AuthType.
        /// </summary>
        [OperationContract] bool TryPassSWDevice(int authentdeviceid, JalnoTro.AuthType authtype);
        [OperationContract] Task<bool> TryPassSWDeviceAsync(int authentdeviceid, JalnoTro.AuthType authtype);
        [OperationContract] GetBilanceResponse GetBilance(GetBilanceRequest request);
        [OperationContract] Task<GetBilanceResponse> GetBilanceAsync(GetBilanceRequest request);
        [OperationContract] GetFirstActivityOfTodayResponse GetFirstActivityOfToday(GetFirstActivityOfTodayRequest request);
        [OperationContract] Task<GetFirstActivityOfTodayResponse> GetFirstActivityOfTodayAsync(GetFirstActivityOfTodayRequest request);
        [OperationContract] DoorInfo[] GetOpenableDoors();
        [OperationContract] Task<DoorInfo[]> GetOpenableDoorsAsync();
        /// <summary>
        /// The door is chosen by an int controllerid here, whereas the WCF connection base opens a
        /// door by a byte[] id with a timeout.
        /// </summary>
        [OperationContract] void OpenDoor(int controllerid);
        [OperationContract] Task OpenDoorAsync(int controllerid);
        [OperationContract] AuthDeviceInfo[] GetPassableAuthDevices();
        [OperationContract] Task<AuthDeviceInfo[]> GetPassableAuthDevicesAsync();
        [OperationContract] bool TryPassAuthDevice(int authentdeviceid);
        [OperationContract] Task<bool> TryPassAuthDeviceAsync(int authentdeviceid);
        [OperationContract] ActivityInfo[] MobileAppActivities();
        [OperationContract] Task<ActivityInfo[]> MobileAppActivitiesAsync();
        /// <summary>
        /// MyActivities returns one ActivityList for the range, while MyActivitySums returns an
        /// array of sums over the same from/to range.
        /// </summary>
        [OperationContract] ActivityList MyActivities(DateTime from, DateTime to);
        [OperationContract] Task<ActivityList> MyActivitiesAsync(DateTime from, DateTime to);
        [OperationContract] ActivitySum[] MyActivitySums(DateTime from, DateTime to);
        [OperationContract] Task<ActivitySum[]> MyActivitySumsAsync(DateTime from, DateTime to);
        [OperationContract] ActivityIdAndCaption[] AllowedPassActivities();
        [OperationContract] Task<ActivityIdAndCaption[]> AllowedPassActivitiesAsync();
        [OperationContract] ActivityIdAndCaption[] AllowedBlockActivities();
        [OperationContract] Task<ActivityIdAndCaption[]> AllowedBlockActivitiesAsync();
        /// <summary>
        /// The three NewBlockPresence variants differ in their time span: the first or second half
        /// of one date, or a fromdate–todate range. Each returns an int.
        /// </summary>
        [OperationContract] int NewBlockPresence_FirstHalfDay(int activityid, DateTime date, string note);
        [OperationContract] Task<int> NewBlockPresence_FirstHalfDayAsync(int activityid, DateTime date, string note);
        [OperationContract] int NewBlockPresence_SecondHalfDay(int activityid, DateTime date, string note);
        [OperationContract] Task<int> NewBlockPresence_SecondHalfDayAsync(int activityid, DateTime date, string note);
        [OperationContract] int NewBlockPresence_MoreDays(int activityid, DateTime fromdate, DateTime todate, string note);
        [OperationContract] Task<int> NewBlockPresence_MoreDaysAsync(int activityid, DateTime fromdate, DateTime todate, string note);
        /// <summary>
        /// Block presences are deleted, read and edited by vacationid, whereas pass presences are
        /// addressed by their time range.
        /// </summary>
        [OperationContract] void DeleteBlockPresence(int vacationid);
        [OperationContract] Task DeleteBlockPresenceAsync(int vacationid);
        /// <summary>
        /// todatetime is nullable here and in the delete and edit operations below, so a pass
        /// presence can be given without an end.
        /// </summary>
        [OperationContract] int NewPassPresence(int activityid, DateTime fromdatetime, DateTime? todatetime, string note);
        [OperationContract] Task<int> NewPassPresenceAsync(int activityid, DateTime fromdatetime, DateTime? todatetime, string note);
        [OperationContract] int DeletePassPresence(DateTime fromdatetime, DateTime? todatetime);
        [OperationContract] Task<int> DeletePassPresenceAsync(DateTime fromdatetime, DateTime? todatetime);
        /// <summary>
        /// The old from/to pair identifies the record to change, and the remaining arguments give
        /// its new values.
        /// </summary>
        [OperationContract] int EditPassPresence(DateTime oldfromdatetime, DateTime? oldtodatetime, int activityid, DateTime newfromdatetime, DateTime? newtodatetime, string note);
        [OperationContract] Task<int> EditPassPresenceAsync(DateTime oldfromdatetime, DateTime? oldtodatetime, int activityid, DateTime newfromdatetime, DateTime? newtodatetime, string note);
        [OperationContract] VacationInfo VacationInfo(int vacationid);
        [OperationContract] Task<VacationInfo> VacationInfoAsync(int vacationid);
        [OperationContract] void EditBlockPresence_FirstHalfDay(int vacationid, int activityid, DateTime date, string note);
        [OperationContract] Task EditBlockPresence_FirstHalfDayAsync(int vacationid, int activityid, DateTime date, string note);
        [OperationContract] void EditBlockPresence_SecondHalfDay(int vacationid, int activityid, DateTime date, string note);
        [OperationContract] Task EditBlockPresence_SecondHalfDayAsync(int vacationid, int activityid, DateTime date, string note);
        [OperationContract] void EditBlockPresence_MoreDays(int vacationid, int activityid, DateTime fromdate, DateTime todate, string note);
        [OperationContract] Task EditBlockPresence_MoreDaysAsync(int vacationid, int activityid, DateTime fromdate, DateTime todate, string note);
        [OperationContract] PersonState[] PersonStates();
        [OperationContract] Task<PersonState[]> PersonStatesAsync();
        /// <summary>
        /// The new password travels as a plain string argument of the call.
        /// </summary>
        [OperationContract] void SetPassword(string password);
        [OperationContract] Task SetPasswordAsync(string password);
        [OperationContract] bool CanEditOwnPresence();
        [OperationContract] Task<bool> CanEditOwnPresenceAsync();
        [OperationContract] bool HandleHttpOptionsRequest();
        [OperationContract] Task<bool> HandleHttpOptionsRequestAsync();
    }
}
