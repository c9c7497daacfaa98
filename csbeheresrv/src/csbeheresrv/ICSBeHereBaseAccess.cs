/*
 * Declares the operations that both endpoints implement. On the JSON endpoint a request body is
 * one object whose members carry the parameters by name. The answer is one object that wraps the
 * result together with every out parameter. No operation takes a person as a parameter. Several
 * operations are linked by the same vacationid: VacationInfo reads a record by it,
 * DeleteBlockPresence removes one, and the three EditBlockPresence variants change one.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using JalnoTro;

namespace csbeheresrv
{
    /// <summary>
    /// Self-service operations of a logged-in person, shared by the SOAP and the JSON endpoints.
    /// On the JSON endpoint each is a POST to its own name with wrapped JSON parameters and results.
    /// </summary>
    [ServiceContract]
    public interface ICSBeHereBaseAccess
    {
        /// <summary>
        /// With no parameters and no result, the JSON request is an empty wrapped object and the
        /// answer carries no data.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        void DoWork();

        /// <summary>
        /// All four values come back as out parameters, so on the JSON endpoint they arrive as
        /// members of one wrapped answer object named time, area, activity and activitysvgicon.
        /// Because time is nullable, the answer may carry null for it.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        void GetLastOperation(out DateTime? time, out string area, out string activity, out string activitysvgicon);

        /// <summary>
        /// This returns a List rather than an array, but the serializer sends both as the same JSON
        /// array, so clients see no difference.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        List<SWDevice> GetSWDevices();

        /// <summary>
        /// AuthType is an enum, and the JSON serializer sends an enum as its underlying number, so
        /// authtype must be given as a number and not as a name.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        bool TryPassSWDevice(int authentdeviceid, AuthType authtype);

        /// <summary>
        /// Both durations are out parameters, returned side by side in the wrapped answer under the
        /// names previousdays and today.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        void GetBilance(out TimeSpan previousdays, out TimeSpan today);

        /// <summary>
        /// Both outputs are nullable, so the answer can carry null for starttime and for activityid
        /// independently of each other.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        void GetFirstActivityOfToday(out DateTime? starttime, out int? activityid);

        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DoorInfo[] GetOpenableDoors();

        /// <summary>
        /// The fault contract lets a ControllerCommunicationFault reach SOAP clients as a typed
        /// fault instead of a generic one.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(ControllerCommunicationFault))]
        void OpenDoor(int controllerid);

        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AuthDeviceInfo[] GetPassableAuthDevices();

        /// <summary>
        /// Two typed faults are declared, so a client can tell a controller communication failure
        /// apart from an invalid user. The bool result is a separate outcome from both faults.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(ControllerCommunicationFault))]
        [FaultContract(typeof(InvalidUserFault))]
        bool TryPassAuthDevice(int authentdeviceid);

        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ActivityInfo[] MobileAppActivities();

        /// <summary>
        /// from and to travel as dates in the serializer's JSON date format. MyActivitySums takes
        /// the same pair of bounds.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ActivityList MyActivities(DateTime from, DateTime to);

        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ActivitySum[] MyActivitySums(DateTime from, DateTime to);

        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ActivityIdAndCaption[] AllowedPassActivities();

        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ActivityIdAndCaption[] AllowedBlockActivities();

        /// <summary>
        /// The half-day variants take one date. The MoreDays variant takes fromdate and todate. All
        /// three New variants return an int.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int NewBlockPresence_FirstHalfDay(int activityid, DateTime date, string note);

        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int NewBlockPresence_SecondHalfDay(int activityid, DateTime date, string note);

        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int NewBlockPresence_MoreDays(int activityid, DateTime fromdate, DateTime todate, string note);

        /// <summary>
        /// Removes by vacationid, the same key that VacationInfo and the EditBlockPresence variants
        /// take.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        void DeleteBlockPresence(int vacationid);

        /// <summary>
        /// todatetime and areaid are nullable, so a request may send null for either of them.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int NewPassPresence(int activityid, DateTime fromdatetime, DateTime? todatetime, string note, int? areaid);

        /// <summary>
        /// Unlike DeleteBlockPresence, this picks its target by a pair of times rather than by an
        /// id.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int DeletePassPresence(DateTime fromdatetime, DateTime? todatetime);

        /// <summary>
        /// The two old times come first, followed by the same values that NewPassPresence takes, in
        /// the same order.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int EditPassPresence(DateTime oldfromdatetime, DateTime? oldtodatetime, int activityid, DateTime newfromdatetime, DateTime? newtodatetime, string note, int? areaid);

        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        VacationInfo VacationInfo(int vacationid);

        /// <summary>
        /// Takes a vacationid followed by the same parameters as NewBlockPresence_FirstHalfDay.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        void EditBlockPresence_FirstHalfDay(int vacationid, int activityid, DateTime date, string note);

        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        void EditBlockPresence_SecondHalfDay(int vacationid, int activityid, DateTime date, string note);

        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        void EditBlockPresence_MoreDays(int vacationid, int activityid, DateTime fromdate, DateTime todate, string note);

        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        PersonState[] PersonStates();

        /// <summary>
        /// The password travels as a plain string member of the wrapped request body.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        void SetPassword(string password);

        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        bool CanEditOwnPresence();
    }
}
