using System;
using System.Collections.Generic;
using System.ServiceModel;
using JalnoTro;

namespace csbeheresrv
{
    /// <summary>
    /// Self-service operations of a logged-in person, shared by the SOAP and the JSON endpoints.
    /// </summary>
    [ServiceContract]
    public interface ICSBeHereBaseAccess
    {
        [OperationContract]
        void DoWork();

        [OperationContract]
        void GetLastOperation(out DateTime? time, out string area, out string activity, out string activitysvgicon);

        [OperationContract]
        List<SWDevice> GetSWDevices();

        [OperationContract]
        bool TryPassSWDevice(int authentdeviceid, AuthType authtype);

        [OperationContract]
        void GetBilance(out TimeSpan previousdays, out TimeSpan today);

        [OperationContract]
        void GetFirstActivityOfToday(out DateTime? starttime, out int? activityid);

        [OperationContract]
        DoorInfo[] GetOpenableDoors();

        [OperationContract]
        [FaultContract(typeof(ControllerCommunicationFault))]
        void OpenDoor(int controllerid);

        [OperationContract]
        AuthDeviceInfo[] GetPassableAuthDevices();

        [OperationContract]
        [FaultContract(typeof(ControllerCommunicationFault))]
        [FaultContract(typeof(InvalidUserFault))]
        bool TryPassAuthDevice(int authentdeviceid);

        [OperationContract]
        ActivityInfo[] MobileAppActivities();

        [OperationContract]
        ActivityList MyActivities(DateTime from, DateTime to);

        [OperationContract]
        ActivitySum[] MyActivitySums(DateTime from, DateTime to);

        [OperationContract]
        ActivityIdAndCaption[] AllowedPassActivities();

        [OperationContract]
        ActivityIdAndCaption[] AllowedBlockActivities();

        [OperationContract]
        int NewBlockPresence_FirstHalfDay(int activityid, DateTime date, string note);

        [OperationContract]
        int NewBlockPresence_SecondHalfDay(int activityid, DateTime date, string note);

        [OperationContract]
        int NewBlockPresence_MoreDays(int activityid, DateTime fromdate, DateTime todate, string note);

        [OperationContract]
        void DeleteBlockPresence(int vacationid);

        [OperationContract]
        int NewPassPresence(int activityid, DateTime fromdatetime, DateTime? todatetime, string note, int? areaid);

        [OperationContract]
        int DeletePassPresence(DateTime fromdatetime, DateTime? todatetime);

        [OperationContract]
        int EditPassPresence(DateTime oldfromdatetime, DateTime? oldtodatetime, int activityid, DateTime newfromdatetime, DateTime? newtodatetime, string note, int? areaid);

        [OperationContract]
        VacationInfo VacationInfo(int vacationid);

        [OperationContract]
        void EditBlockPresence_FirstHalfDay(int vacationid, int activityid, DateTime date, string note);

        [OperationContract]
        void EditBlockPresence_SecondHalfDay(int vacationid, int activityid, DateTime date, string note);

        [OperationContract]
        void EditBlockPresence_MoreDays(int vacationid, int activityid, DateTime fromdate, DateTime todate, string note);

        [OperationContract]
        PersonState[] PersonStates();

        [OperationContract]
        void SetPassword(string password);

        [OperationContract]
        bool CanEditOwnPresence();
    }
}
