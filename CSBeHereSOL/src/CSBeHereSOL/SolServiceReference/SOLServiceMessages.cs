// Message contracts of the SOL SOAP client, written from the operations SOLServiceSoapClient
// calls (request body members and result names); the service is an ASMX-style document/literal one.
using System.Runtime.Serialization;
using System.ServiceModel;

namespace CSBeHereSOL.SolServiceReference {
    [MessageContract(IsWrapped=false)]
    public partial class TestRequest {
        /// <summary>
        /// With IsWrapped false no element named after TestRequest is written; the SOAP body holds
        /// this member directly as an element named Test in the shared namespace. That element is
        /// what the call is matched on, so changing Name changes the operation invoked, while
        /// renaming the field or class changes nothing on the wire.
        /// </summary>
        [MessageBodyMember(Name="Test", Namespace="http://tempuri.org/", Order=0)] public TestRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class TestRequestBody {
    }
    [MessageContract(IsWrapped=false)]
    public partial class TestResponse {
        /// <summary>
        /// A reply is read the same way: its body must hold an element named TestResponse in this
        /// namespace, and that element's children are deserialized into TestResponseBody.
        /// </summary>
        [MessageBodyMember(Name="TestResponse", Namespace="http://tempuri.org/", Order=0)] public TestResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class TestResponseBody {
        /// <summary>
        /// With EmitDefaultValue false a null string is left out when this body is written. On
        /// reading, a reply without a TestResult element leaves the field at null. An empty string
        /// is not the default, so it is written as an empty element and reads back as an empty
        /// string.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string TestResult;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ExportSeznamOsobRequest {
        /// <summary>
        /// The body class's data members become child elements of the ExportSeznamOsob element,
        /// each named after its field because no DataMember Name is given, and each in the
        /// namespace of the body class's DataContract.
        /// </summary>
        [MessageBodyMember(Name="ExportSeznamOsob", Namespace="http://tempuri.org/", Order=0)] public ExportSeznamOsobRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ExportSeznamOsobRequestBody {
        /// <summary>
        /// Order 0 and 1 fix the sequence as orgLogin, then orgHeslo. Without them the data
        /// contract serializer sorts members by name, and orgHeslo would come first because H sorts
        /// before L. That would change the order of the elements sent.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string orgLogin;
        /// <summary>
        /// A null orgHeslo is left out of the request instead of being sent as an empty or nil
        /// element; an empty string is still sent as an empty element.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)] public string orgHeslo;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ExportSeznamOsobResponse {
        /// <summary>
        /// The reply element name is the operation name plus Response, the same pattern every
        /// response contract in this namespace follows.
        /// </summary>
        [MessageBodyMember(Name="ExportSeznamOsobResponse", Namespace="http://tempuri.org/", Order=0)] public ExportSeznamOsobResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ExportSeznamOsobResponseBody {
        /// <summary>
        /// The result travels as a single string element, so any structure inside it arrives as
        /// text for the caller to parse.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string ExportSeznamOsobResult;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ExportSeznamOsobVcetneOdeslychStudentuRequest {
        /// <summary>
        /// The contract has the same shape as ExportSeznamOsob. On the wire the two requests differ
        /// only in this element name, so a wrong Name here would call the other operation with
        /// valid-looking parameters.
        /// </summary>
        [MessageBodyMember(Name="ExportSeznamOsobVcetneOdeslychStudentu", Namespace="http://tempuri.org/", Order=0)] public ExportSeznamOsobVcetneOdeslychStudentuRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ExportSeznamOsobVcetneOdeslychStudentuRequestBody {
        /// <summary>
        /// Same credential pair and the same Order 0 and 1 as the other export requests, so a
        /// caller can fill all of them the same way.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string orgLogin;
        [DataMember(EmitDefaultValue=false, Order=1)] public string orgHeslo;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ExportSeznamOsobVcetneOdeslychStudentuResponse {
        [MessageBodyMember(Name="ExportSeznamOsobVcetneOdeslychStudentuResponse", Namespace="http://tempuri.org/", Order=0)] public ExportSeznamOsobVcetneOdeslychStudentuResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ExportSeznamOsobVcetneOdeslychStudentuResponseBody {
        /// <summary>
        /// The result element name repeats the full operation name plus Result; a reply using any
        /// other element name leaves this field null.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string ExportSeznamOsobVcetneOdeslychStudentuResult;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ExportSeznamOsobVcetneOdeslychStudentuXsdRequest {
        /// <summary>
        /// The Xsd variant is a separate operation with its own element name; it takes the same two
        /// credential members as the plain export.
        /// </summary>
        [MessageBodyMember(Name="ExportSeznamOsobVcetneOdeslychStudentuXsd", Namespace="http://tempuri.org/", Order=0)] public ExportSeznamOsobVcetneOdeslychStudentuXsdRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ExportSeznamOsobVcetneOdeslychStudentuXsdRequestBody {
        /// <summary>
        /// Order 0 keeps the login ahead of the password here too; the two members share no Order
        /// value, so name sorting never comes into play.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string orgLogin;
        [DataMember(EmitDefaultValue=false, Order=1)] public string orgHeslo;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ExportSeznamOsobVcetneOdeslychStudentuXsdResponse {
        [MessageBodyMember(Name="ExportSeznamOsobVcetneOdeslychStudentuXsdResponse", Namespace="http://tempuri.org/", Order=0)] public ExportSeznamOsobVcetneOdeslychStudentuXsdResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ExportSeznamOsobVcetneOdeslychStudentuXsdResponseBody {
        /// <summary>
        /// As with the other string results, null and absent are the same to the caller once the
        /// reply is read.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string ExportSeznamOsobVcetneOdeslychStudentuXsdResult;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ExportSeznamOsobXsdRequest {
        /// <summary>
        /// Element name ExportSeznamOsobXsd, carrying only the two credential members.
        /// </summary>
        [MessageBodyMember(Name="ExportSeznamOsobXsd", Namespace="http://tempuri.org/", Order=0)] public ExportSeznamOsobXsdRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ExportSeznamOsobXsdRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string orgLogin;
        [DataMember(EmitDefaultValue=false, Order=1)] public string orgHeslo;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ExportSeznamOsobXsdResponse {
        /// <summary>
        /// The reply body must carry ExportSeznamOsobXsdResponse; the member holds the deserialized
        /// inner body.
        /// </summary>
        [MessageBodyMember(Name="ExportSeznamOsobXsdResponse", Namespace="http://tempuri.org/", Order=0)] public ExportSeznamOsobXsdResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ExportSeznamOsobXsdResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string ExportSeznamOsobXsdResult;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ImportSeznamOsobRequest {
        /// <summary>
        /// Unlike the export requests, this body carries a payload string as well as the two
        /// credential members.
        /// </summary>
        [MessageBodyMember(Name="ImportSeznamOsob", Namespace="http://tempuri.org/", Order=0)] public ImportSeznamOsobRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ImportSeznamOsobRequestBody {
        /// <summary>
        /// Order 0 puts the XML payload before the credentials. Sorted by name the sequence would
        /// be orgHeslo, orgLogin, xmlSeznamOsob, so without these Order values the payload would be
        /// sent last.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string xmlSeznamOsob;
        /// <summary>
        /// Order 1 and 2 put the login second and the password third. This is the reverse of the
        /// export requests, where the credentials open the body.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)] public string orgLogin;
        /// <summary>
        /// A null password is omitted, and the request then holds only xmlSeznamOsob and orgLogin.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)] public string orgHeslo;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ImportSeznamOsobResponse {
        [MessageBodyMember(Name="ImportSeznamOsobResponse", Namespace="http://tempuri.org/", Order=0)] public ImportSeznamOsobResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ImportSeznamOsobResponseBody {
        /// <summary>
        /// The import result comes back as one string element, like the export results.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string ImportSeznamOsobResult;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ImportSeznamOsobXsdRequest {
        /// <summary>
        /// Same three members and Order values as ImportSeznamOsob; only this element name differs.
        /// </summary>
        [MessageBodyMember(Name="ImportSeznamOsobXsd", Namespace="http://tempuri.org/", Order=0)] public ImportSeznamOsobXsdRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ImportSeznamOsobXsdRequestBody {
        /// <summary>
        /// The payload is a plain string member, so the XML it holds is sent as escaped text inside
        /// the element, not as child elements.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string xmlSeznamOsob;
        [DataMember(EmitDefaultValue=false, Order=1)] public string orgLogin;
        [DataMember(EmitDefaultValue=false, Order=2)] public string orgHeslo;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ImportSeznamOsobXsdResponse {
        /// <summary>
        /// Matched by element name on reading, like every response contract here.
        /// </summary>
        [MessageBodyMember(Name="ImportSeznamOsobXsdResponse", Namespace="http://tempuri.org/", Order=0)] public ImportSeznamOsobXsdResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ImportSeznamOsobXsdResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string ImportSeznamOsobXsdResult;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ImportSeznamOsobXsdVstupRequest {
        /// <summary>
        /// ImportSeznamOsobXsdVstupRequestBody has no data members, so the request body is an empty
        /// ImportSeznamOsobXsdVstup element, and the call sends no credentials or other parameters.
        /// </summary>
        [MessageBodyMember(Name="ImportSeznamOsobXsdVstup", Namespace="http://tempuri.org/", Order=0)] public ImportSeznamOsobXsdVstupRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ImportSeznamOsobXsdVstupRequestBody {
    }
    [MessageContract(IsWrapped=false)]
    public partial class ImportSeznamOsobXsdVstupResponse {
        [MessageBodyMember(Name="ImportSeznamOsobXsdVstupResponse", Namespace="http://tempuri.org/", Order=0)] public ImportSeznamOsobXsdVstupResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ImportSeznamOsobXsdVstupResponseBody {
        /// <summary>
        /// Whatever the service returns for this parameterless call arrives as this single string.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string ImportSeznamOsobXsdVstupResult;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ImportPrichodyOdchodyRequest {
        /// <summary>
        /// Same payload-then-credentials layout as the person imports, under a different element
        /// name.
        /// </summary>
        [MessageBodyMember(Name="ImportPrichodyOdchody", Namespace="http://tempuri.org/", Order=0)] public ImportPrichodyOdchodyRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ImportPrichodyOdchodyRequestBody {
        /// <summary>
        /// Order 0 puts the payload first; by name alone it would sort after orgHeslo and orgLogin.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string xmlPrichodyOdchody;
        [DataMember(EmitDefaultValue=false, Order=1)] public string orgLogin;
        /// <summary>
        /// The password is the last element of the body.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)] public string orgHeslo;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ImportPrichodyOdchodyResponse {
        [MessageBodyMember(Name="ImportPrichodyOdchodyResponse", Namespace="http://tempuri.org/", Order=0)] public ImportPrichodyOdchodyResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ImportPrichodyOdchodyResponseBody {
        /// <summary>
        /// One string result, null when the reply leaves the element out.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string ImportPrichodyOdchodyResult;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ImportPrichodyOdchodyXsdRequest {
        /// <summary>
        /// The Xsd variant of this import sends the same three members in the same order.
        /// </summary>
        [MessageBodyMember(Name="ImportPrichodyOdchodyXsd", Namespace="http://tempuri.org/", Order=0)] public ImportPrichodyOdchodyXsdRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ImportPrichodyOdchodyXsdRequestBody {
        /// <summary>
        /// Null payload is omitted, leaving a body with only the credentials.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string xmlPrichodyOdchody;
        [DataMember(EmitDefaultValue=false, Order=1)] public string orgLogin;
        [DataMember(EmitDefaultValue=false, Order=2)] public string orgHeslo;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ImportPrichodyOdchodyXsdResponse {
        [MessageBodyMember(Name="ImportPrichodyOdchodyXsdResponse", Namespace="http://tempuri.org/", Order=0)] public ImportPrichodyOdchodyXsdResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ImportPrichodyOdchodyXsdResponseBody {
        /// <summary>
        /// Result element named ImportPrichodyOdchodyXsdResult.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string ImportPrichodyOdchodyXsdResult;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ImportPrichodyOdchodyXsdVstupRequest {
        /// <summary>
        /// The body class has no members, so this request is an empty element, like the
        /// ImportSeznamOsobXsdVstup call.
        /// </summary>
        [MessageBodyMember(Name="ImportPrichodyOdchodyXsdVstup", Namespace="http://tempuri.org/", Order=0)] public ImportPrichodyOdchodyXsdVstupRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ImportPrichodyOdchodyXsdVstupRequestBody {
    }
    [MessageContract(IsWrapped=false)]
    public partial class ImportPrichodyOdchodyXsdVstupResponse {
        [MessageBodyMember(Name="ImportPrichodyOdchodyXsdVstupResponse", Namespace="http://tempuri.org/", Order=0)] public ImportPrichodyOdchodyXsdVstupResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ImportPrichodyOdchodyXsdVstupResponseBody {
        /// <summary>
        /// The parameterless call's reply carries only this string.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string ImportPrichodyOdchodyXsdVstupResult;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetKalendarUciteleRequest {
        /// <summary>
        /// This request takes user credentials under different names from the org ones above, plus
        /// a date range.
        /// </summary>
        [MessageBodyMember(Name="GetKalendarUcitele", Namespace="http://tempuri.org/", Order=0)] public GetKalendarUciteleRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetKalendarUciteleRequestBody {
        /// <summary>
        /// sUzivJmeno and sHeslo come first and second, so they open the body ahead of the two
        /// dates.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string sUzivJmeno;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sHeslo;
        /// <summary>
        /// EmitDefaultValue false on a DateTime leaves it out when it equals default(DateTime),
        /// that is DateTime.MinValue, so an unset date is not sent at all. Any other value is
        /// written in xs:dateTime form: a Utc value ends in Z, a Local one carries its offset, and
        /// an Unspecified one has no suffix.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)] public System.DateTime dtOd;
        /// <summary>
        /// Order 3 makes dtDo the last element. Sorted by name, dtDo would come before dtOd and
        /// both before sHeslo and sUzivJmeno.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=3)] public System.DateTime dtDo;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetKalendarUciteleResponse {
        [MessageBodyMember(Name="GetKalendarUciteleResponse", Namespace="http://tempuri.org/", Order=0)] public GetKalendarUciteleResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetKalendarUciteleResponseBody {
        /// <summary>
        /// The calendar comes back as one string element.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string GetKalendarUciteleResult;
    }
    [MessageContract(IsWrapped=false)]
    public partial class AuthenticateUserRequest {
        /// <summary>
        /// Same user credential pair as GetKalendarUcitele, without dates.
        /// </summary>
        [MessageBodyMember(Name="AuthenticateUser", Namespace="http://tempuri.org/", Order=0)] public AuthenticateUserRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class AuthenticateUserRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string sUzivJmeno;
        /// <summary>
        /// A null password is omitted, and the request then carries only sUzivJmeno.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)] public string sHeslo;
    }
    [MessageContract(IsWrapped=false)]
    public partial class AuthenticateUserResponse {
        [MessageBodyMember(Name="AuthenticateUserResponse", Namespace="http://tempuri.org/", Order=0)] public AuthenticateUserResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class AuthenticateUserResponseBody {
        /// <summary>
        /// false is the default of bool, so with EmitDefaultValue false a false result is not
        /// written. A reply with no AuthenticateUserResult element also leaves the field false, so
        /// the caller cannot tell a missing result from a false one.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public bool AuthenticateUserResult;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetUserInfoRequest {
        /// <summary>
        /// This request carries a single member: a user name with no password.
        /// </summary>
        [MessageBodyMember(Name="GetUserInfo", Namespace="http://tempuri.org/", Order=0)] public GetUserInfoRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetUserInfoRequestBody {
        /// <summary>
        /// Order 0 on the only member has no effect on sequence; a null name makes the GetUserInfo
        /// element empty.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string sUzivJmeno;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetUserInfoResponse {
        [MessageBodyMember(Name="GetUserInfoResponse", Namespace="http://tempuri.org/", Order=0)] public GetUserInfoResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetUserInfoResponseBody {
        /// <summary>
        /// User information arrives as one string.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string GetUserInfoResult;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetStupniceHodnoceniRequest {
        /// <summary>
        /// Same single-member request shape as GetUserInfo, under its own element name.
        /// </summary>
        [MessageBodyMember(Name="GetStupniceHodnoceni", Namespace="http://tempuri.org/", Order=0)] public GetStupniceHodnoceniRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetStupniceHodnoceniRequestBody {
        /// <summary>
        /// The only parameter; if it is null the request body is an empty GetStupniceHodnoceni
        /// element.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string sUzivJmeno;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetStupniceHodnoceniResponse {
        [MessageBodyMember(Name="GetStupniceHodnoceniResponse", Namespace="http://tempuri.org/", Order=0)] public GetStupniceHodnoceniResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetStupniceHodnoceniResponseBody {
        /// <summary>
        /// Result string named after the operation plus Result.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string GetStupniceHodnoceniResult;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetObdobiDneRequest {
        /// <summary>
        /// Another single-name request, matched by the element name GetObdobiDne.
        /// </summary>
        [MessageBodyMember(Name="GetObdobiDne", Namespace="http://tempuri.org/", Order=0)] public GetObdobiDneRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetObdobiDneRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string sUzivJmeno;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetObdobiDneResponse {
        [MessageBodyMember(Name="GetObdobiDneResponse", Namespace="http://tempuri.org/", Order=0)] public GetObdobiDneResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetObdobiDneResponseBody {
        /// <summary>
        /// One string result.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string GetObdobiDneResult;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetZapisyTridniceRequest {
        /// <summary>
        /// Credentials plus a date range, the same four members and Order values as
        /// GetKalendarUcitele.
        /// </summary>
        [MessageBodyMember(Name="GetZapisyTridnice", Namespace="http://tempuri.org/", Order=0)] public GetZapisyTridniceRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetZapisyTridniceRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string sUzivJmeno;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sHeslo;
        /// <summary>
        /// An unset dtOd equal to DateTime.MinValue is omitted; dtDo follows with Order 3.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)] public System.DateTime dtOd;
        [DataMember(EmitDefaultValue=false, Order=3)] public System.DateTime dtDo;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetZapisyTridniceResponse {
        [MessageBodyMember(Name="GetZapisyTridniceResponse", Namespace="http://tempuri.org/", Order=0)] public GetZapisyTridniceResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetZapisyTridniceResponseBody {
        /// <summary>
        /// The entries come back as one string element.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string GetZapisyTridniceResult;
    }
    [MessageContract(IsWrapped=false)]
    public partial class SaveZapisyTridniceRequest {
        /// <summary>
        /// The save request pairs the credentials with a payload string.
        /// </summary>
        [MessageBodyMember(Name="SaveZapisyTridnice", Namespace="http://tempuri.org/", Order=0)] public SaveZapisyTridniceRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class SaveZapisyTridniceRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string sUzivJmeno;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sHeslo;
        /// <summary>
        /// Order 2 puts the payload after the credentials. This is the reverse of the import
        /// requests above, where the payload is Order 0.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)] public string sXmlSeznamZapisuTridnice;
    }
    [MessageContract(IsWrapped=false)]
    public partial class SaveZapisyTridniceResponse {
        [MessageBodyMember(Name="SaveZapisyTridniceResponse", Namespace="http://tempuri.org/", Order=0)] public SaveZapisyTridniceResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class SaveZapisyTridniceResponseBody {
        /// <summary>
        /// Result of the save as one string.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string SaveZapisyTridniceResult;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetOsobyVeTrideRequest {
        /// <summary>
        /// Credentials only, with no dates or payload.
        /// </summary>
        [MessageBodyMember(Name="GetOsobyVeTride", Namespace="http://tempuri.org/", Order=0)] public GetOsobyVeTrideRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetOsobyVeTrideRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string sUzivJmeno;
        /// <summary>
        /// Second and last element of the request.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)] public string sHeslo;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetOsobyVeTrideResponse {
        [MessageBodyMember(Name="GetOsobyVeTrideResponse", Namespace="http://tempuri.org/", Order=0)] public GetOsobyVeTrideResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetOsobyVeTrideResponseBody {
        /// <summary>
        /// The list arrives as a single string.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string GetOsobyVeTrideResult;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetDochazkaRequest {
        /// <summary>
        /// Credentials and a date range, laid out like the other dated reads.
        /// </summary>
        [MessageBodyMember(Name="GetDochazka", Namespace="http://tempuri.org/", Order=0)] public GetDochazkaRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetDochazkaRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string sUzivJmeno;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sHeslo;
        /// <summary>
        /// With the four Order values fixed, the elements go out as sUzivJmeno, sHeslo, dtOd, dtDo
        /// whatever their names.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)] public System.DateTime dtOd;
        [DataMember(EmitDefaultValue=false, Order=3)] public System.DateTime dtDo;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetDochazkaResponse {
        [MessageBodyMember(Name="GetDochazkaResponse", Namespace="http://tempuri.org/", Order=0)] public GetDochazkaResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetDochazkaResponseBody {
        /// <summary>
        /// One string result.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string GetDochazkaResult;
    }
    [MessageContract(IsWrapped=false)]
    public partial class SaveDochazkaRequest {
        /// <summary>
        /// Credentials followed by a payload, the same layout as SaveZapisyTridnice.
        /// </summary>
        [MessageBodyMember(Name="SaveDochazka", Namespace="http://tempuri.org/", Order=0)] public SaveDochazkaRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class SaveDochazkaRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string sUzivJmeno;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sHeslo;
        /// <summary>
        /// Payload as Order 2, the last element; a null payload is omitted.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)] public string sXmlSeznamDochazky;
    }
    [MessageContract(IsWrapped=false)]
    public partial class SaveDochazkaResponse {
        [MessageBodyMember(Name="SaveDochazkaResponse", Namespace="http://tempuri.org/", Order=0)] public SaveDochazkaResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class SaveDochazkaResponseBody {
        /// <summary>
        /// Result of the save, null if the reply leaves it out.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string SaveDochazkaResult;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ExportSkolniAkceRequest {
        /// <summary>
        /// This request uses a third set of member names for its credentials and dates.
        /// </summary>
        [MessageBodyMember(Name="ExportSkolniAkce", Namespace="http://tempuri.org/", Order=0)] public ExportSkolniAkceRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ExportSkolniAkceRequestBody {
        /// <summary>
        /// Sorted by name the members would run datumDo, datumOd, hesloOrganizace, loginOrganizace,
        /// almost the reverse of this order, so the Order values decide the sequence here.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string loginOrganizace;
        [DataMember(EmitDefaultValue=false, Order=1)] public string hesloOrganizace;
        /// <summary>
        /// datumOd and datumDo follow the DateTime rule: a MinValue date is left out of the
        /// request.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)] public System.DateTime datumOd;
        [DataMember(EmitDefaultValue=false, Order=3)] public System.DateTime datumDo;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ExportSkolniAkceResponse {
        [MessageBodyMember(Name="ExportSkolniAkceResponse", Namespace="http://tempuri.org/", Order=0)] public ExportSkolniAkceResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ExportSkolniAkceResponseBody {
        /// <summary>
        /// One string result.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string ExportSkolniAkceResult;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetDruhyHodnoceniRequest {
        /// <summary>
        /// Credentials only, under the sUzivJmeno and sHeslo names.
        /// </summary>
        [MessageBodyMember(Name="GetDruhyHodnoceni", Namespace="http://tempuri.org/", Order=0)] public GetDruhyHodnoceniRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetDruhyHodnoceniRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string sUzivJmeno;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sHeslo;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetDruhyHodnoceniResponse {
        [MessageBodyMember(Name="GetDruhyHodnoceniResponse", Namespace="http://tempuri.org/", Order=0)] public GetDruhyHodnoceniResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetDruhyHodnoceniResponseBody {
        /// <summary>
        /// One string result.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string GetDruhyHodnoceniResult;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetHodnoceniRequest {
        /// <summary>
        /// Credentials and a date range with the same Order layout as GetDochazka.
        /// </summary>
        [MessageBodyMember(Name="GetHodnoceni", Namespace="http://tempuri.org/", Order=0)] public GetHodnoceniRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetHodnoceniRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string sUzivJmeno;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sHeslo;
        /// <summary>
        /// Dates are written in xs:dateTime form; their Kind decides the suffix.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)] public System.DateTime dtOd;
        [DataMember(EmitDefaultValue=false, Order=3)] public System.DateTime dtDo;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetHodnoceniResponse {
        [MessageBodyMember(Name="GetHodnoceniResponse", Namespace="http://tempuri.org/", Order=0)] public GetHodnoceniResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetHodnoceniResponseBody {
        /// <summary>
        /// One string result.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string GetHodnoceniResult;
    }
    [MessageContract(IsWrapped=false)]
    public partial class SaveHodnoceniRequest {
        /// <summary>
        /// Credentials and a payload, payload last.
        /// </summary>
        [MessageBodyMember(Name="SaveHodnoceni", Namespace="http://tempuri.org/", Order=0)] public SaveHodnoceniRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class SaveHodnoceniRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string sUzivJmeno;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sHeslo;
        /// <summary>
        /// The payload is the third element, behind sUzivJmeno and sHeslo.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)] public string sXmlSeznamHodnoceni;
    }
    [MessageContract(IsWrapped=false)]
    public partial class SaveHodnoceniResponse {
        [MessageBodyMember(Name="SaveHodnoceniResponse", Namespace="http://tempuri.org/", Order=0)] public SaveHodnoceniResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class SaveHodnoceniResponseBody {
        /// <summary>
        /// One string result.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string SaveHodnoceniResult;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ExportSeznamOsobOlatRequest {
        /// <summary>
        /// The request adds a numeric third member to the org credentials.
        /// </summary>
        [MessageBodyMember(Name="ExportSeznamOsobOlat", Namespace="http://tempuri.org/", Order=0)] public ExportSeznamOsobOlatRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ExportSeznamOsobOlatRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string orgLogin;
        [DataMember(EmitDefaultValue=false, Order=1)] public string orgHeslo;
        /// <summary>
        /// A long timestamp of 0 is the default and is omitted, so a zero value sends only the
        /// credentials. Any other value, negative ones included, is written.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)] public long timestamp;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ExportSeznamOsobOlatResponse {
        /// <summary>
        /// The reply element is ExportSeznamOsobOlatResponse, matched like every other response.
        /// </summary>
        [MessageBodyMember(Name="ExportSeznamOsobOlatResponse", Namespace="http://tempuri.org/", Order=0)] public ExportSeznamOsobOlatResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ExportSeznamOsobOlatResponseBody {
        /// <summary>
        /// This result member is named SeznamOsob rather than operation name plus Result, so the
        /// reply's child element must be named SeznamOsob for it to be filled; its content is read
        /// as SeznamOsobOlat.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public SeznamOsobOlat SeznamOsob;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ImportOlatLoginyRequest {
        /// <summary>
        /// Credentials plus a typed third member instead of a string payload.
        /// </summary>
        [MessageBodyMember(Name="ImportOlatLoginy", Namespace="http://tempuri.org/", Order=0)] public ImportOlatLoginyRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ImportOlatLoginyRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string orgLogin;
        [DataMember(EmitDefaultValue=false, Order=1)] public string orgHeslo;
        /// <summary>
        /// loginy is a data contract type, so it is written as a nested element whose children come
        /// from that type's own data members; a null value is omitted.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)] public ImportOlatLoginVstup loginy;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ImportOlatLoginyResponse {
        [MessageBodyMember(Name="ImportOlatLoginyResponse", Namespace="http://tempuri.org/", Order=0)] public ImportOlatLoginyResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ImportOlatLoginyResponseBody {
        /// <summary>
        /// The result is read into ImportOlatLoginVysledek, not a string.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public ImportOlatLoginVysledek ImportOlatLoginyResult;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ZiskejOlatLoginPodleSolLoginuRequest {
        /// <summary>
        /// Credentials plus one extra string key.
        /// </summary>
        [MessageBodyMember(Name="ZiskejOlatLoginPodleSolLoginu", Namespace="http://tempuri.org/", Order=0)] public ZiskejOlatLoginPodleSolLoginuRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ZiskejOlatLoginPodleSolLoginuRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string orgLogin;
        [DataMember(EmitDefaultValue=false, Order=1)] public string orgHeslo;
        /// <summary>
        /// Order 2 places solLogin last; a null value leaves only the credentials in the request.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)] public string solLogin;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ZiskejOlatLoginPodleSolLoginuResponse {
        [MessageBodyMember(Name="ZiskejOlatLoginPodleSolLoginuResponse", Namespace="http://tempuri.org/", Order=0)] public ZiskejOlatLoginPodleSolLoginuResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ZiskejOlatLoginPodleSolLoginuResponseBody {
        /// <summary>
        /// The result is read into OlatLoginVysledek from an element named
        /// ZiskejOlatLoginPodleSolLoginuResult.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public OlatLoginVysledek ZiskejOlatLoginPodleSolLoginuResult;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ExportSeznamTridOlatRequest {
        /// <summary>
        /// Same three-member layout as ExportSeznamOsobOlat, under its own element name.
        /// </summary>
        [MessageBodyMember(Name="ExportSeznamTridOlat", Namespace="http://tempuri.org/", Order=0)] public ExportSeznamTridOlatRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ExportSeznamTridOlatRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string orgLogin;
        [DataMember(EmitDefaultValue=false, Order=1)] public string orgHeslo;
        /// <summary>
        /// A timestamp of 0 is omitted here as well.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)] public long timestamp;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ExportSeznamTridOlatResponse {
        [MessageBodyMember(Name="ExportSeznamTridOlatResponse", Namespace="http://tempuri.org/", Order=0)] public ExportSeznamTridOlatResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ExportSeznamTridOlatResponseBody {
        /// <summary>
        /// As with SeznamOsob, the element name SeznamTrid is what the reply must use.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public SeznamTridOlat SeznamTrid;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ExportOsobyVeSkupineOlatRequest {
        /// <summary>
        /// This is the only request with four members that mixes a long and a string after the
        /// credentials.
        /// </summary>
        [MessageBodyMember(Name="ExportOsobyVeSkupineOlat", Namespace="http://tempuri.org/", Order=0)] public ExportOsobyVeSkupineOlatRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ExportOsobyVeSkupineOlatRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string orgLogin;
        [DataMember(EmitDefaultValue=false, Order=1)] public string orgHeslo;
        /// <summary>
        /// A zero timestamp is omitted, and skupinaID then directly follows orgHeslo.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)] public long timestamp;
        /// <summary>
        /// Order 3 makes the group id the last element; a null id is omitted.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=3)] public string skupinaID;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ExportOsobyVeSkupineOlatResponse {
        [MessageBodyMember(Name="ExportOsobyVeSkupineOlatResponse", Namespace="http://tempuri.org/", Order=0)] public ExportOsobyVeSkupineOlatResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ExportOsobyVeSkupineOlatResponseBody {
        /// <summary>
        /// The child element must be named OsobyVeSkupine and is read as OsobyVeSkupineOlat.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public OsobyVeSkupineOlat OsobyVeSkupine;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ExportVyucovaniXMLRequest {
        /// <summary>
        /// Credentials under yet other names, login and heslo, plus an interval.
        /// </summary>
        [MessageBodyMember(Name="ExportVyucovaniXML", Namespace="http://tempuri.org/", Order=0)] public ExportVyucovaniXMLRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ExportVyucovaniXMLRequestBody {
        /// <summary>
        /// Sorted by name, heslo would precede login; Order 0 and 1 keep login first.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string login;
        [DataMember(EmitDefaultValue=false, Order=1)] public string heslo;
        [DataMember(EmitDefaultValue=false, Order=2)] public System.DateTime zacatekIntervalu;
        /// <summary>
        /// konecIntervalu is Order 3, so the interval start precedes its end although k sorts
        /// before z.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=3)] public System.DateTime konecIntervalu;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ExportVyucovaniXMLResponse {
        [MessageBodyMember(Name="ExportVyucovaniXMLResponse", Namespace="http://tempuri.org/", Order=0)] public ExportVyucovaniXMLResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ExportVyucovaniXMLResponseBody {
        /// <summary>
        /// One string result.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string ExportVyucovaniXMLResult;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ExportDochazkaUvolneniXMLRequest {
        /// <summary>
        /// Same member names, types and Order values as ExportVyucovaniXML.
        /// </summary>
        [MessageBodyMember(Name="ExportDochazkaUvolneniXML", Namespace="http://tempuri.org/", Order=0)] public ExportDochazkaUvolneniXMLRequestBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ExportDochazkaUvolneniXMLRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public string login;
        [DataMember(EmitDefaultValue=false, Order=1)] public string heslo;
        /// <summary>
        /// A MinValue interval start is omitted from the request.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)] public System.DateTime zacatekIntervalu;
        [DataMember(EmitDefaultValue=false, Order=3)] public System.DateTime konecIntervalu;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ExportDochazkaUvolneniXMLResponse {
        [MessageBodyMember(Name="ExportDochazkaUvolneniXMLResponse", Namespace="http://tempuri.org/", Order=0)] public ExportDochazkaUvolneniXMLResponseBody Body;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ExportDochazkaUvolneniXMLResponseBody {
        /// <summary>
        /// The last result contract: one string, null when the reply omits it.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string ExportDochazkaUvolneniXMLResult;
    }
    // Data contracts of operations the product does not call; their members are not known here.
    [DataContract(Namespace="http://tempuri.org/")] public partial class SeznamOsobOlat { }
    [DataContract(Namespace="http://tempuri.org/")] public partial class SeznamTridOlat { }
    [DataContract(Namespace="http://tempuri.org/")] public partial class OsobyVeSkupineOlat { }
    [DataContract(Namespace="http://tempuri.org/")] public partial class OlatLoginVysledek { }
    [DataContract(Namespace="http://tempuri.org/")] public partial class ImportOlatLoginVstup { }
    [DataContract(Namespace="http://tempuri.org/")] public partial class ImportOlatLoginVysledek { }
}
