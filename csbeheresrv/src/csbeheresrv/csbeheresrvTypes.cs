using System;
using System.ServiceModel;
using System.Runtime.Serialization;


namespace csbeheresrv
{
  //Chyba v oblasti komunikace
  [Serializable, DataContract]
  public class ControllerCommunicationFault
  {
    //Číslo kontroleru
    [DataMember]
    public byte[] ControllerId { get; set; }
    //Funkce
    [DataMember]
    public string FunctionName { get; set; }
    //Nativní exception, která chybu stvořila
    [DataMember]
    public ExceptionDetail Exception { get; set; }

    internal ControllerCommunicationFault(Exception cause, byte[] controllerid, string functionname)
    {
      ControllerId = controllerid;
      FunctionName = functionname;
      // ExceptionDetail captures the message and stack as data so it can travel in a WCF fault.
      Exception = new ExceptionDetail(cause);
    }
  }

  [Serializable, DataContract]
  public class InvalidUserFault
  {
    public InvalidUserFault() { }
  }

  [Serializable, DataContract]
  public class SWDevice
  {
    /// <summary>
    /// Jméno zařízení
    /// </summary>
    [DataMember]
    public string name;
    /// <summary>
    /// podpůrné ID zařízení
    /// </summary>
    [DataMember]
    public int authentdeviceid;
    /// <summary>
    /// Barva zařízení reprezentace oblasti, kterou otevírá
    /// </summary>
    [DataMember]
    public int? areacolor;
    /// <summary>
    /// ID oblasti, kterou zařízení otevírá 
    /// </summary>
    [DataMember]
    public int? areaid;
  }

  [Serializable, DataContract]
  public class CsBeHereLicensingFault
  {
    private string _message;

    [DataMember]
    public string Message
    {
      get { return _message; }
      set { _message = value; }
    }

    [DataMember]
    public int? CustomerID
    {
      get;
      set;
    }

    [DataMember]
    public int? LicenceID
    {
      get;
      set;
    }

    /// <summary>
    /// The message is required, while the customer and licence IDs stay null unless set.
    /// </summary>
    public CsBeHereLicensingFault(string message)
    {
      _message = message;
    }
  }

  [Serializable, DataContract]
  public class ControllerOfflineAuthorizationFault
  {
    [DataMember]
    public int ControllerID { get; set; }

    public ControllerOfflineAuthorizationFault(int controllerid)
    {
      ControllerID = controllerid;
    }
  }

  [Serializable, DataContract]
  public class AccessDeniedFault
  {
    public AccessDeniedFault() { }
  }

  [Serializable, DataContract]
  public class VacationOverlapFault
  {
    public VacationOverlapFault() { }
  }

  [Serializable, DataContract]
  public class DbBackupInfo
  {
    [DataMember]
    public string FullPath { get; set; }
    [DataMember]
    public string BackupDescription { get; set; }
    [DataMember]
    public DateTime BackupStartDate { get; set; }
    [DataMember]
    public Int16 Position { get; set; }
    [DataMember]
    public bool IsFaulted { get; set; }

    /// <summary>
    /// Has no DataMember, so it is not serialized to clients.
    /// </summary>
    public string DatabaseName { get; set; }
  }

  [Serializable, DataContract]
  public class DoorInfo
  {
    /// <summary>
    /// Name of the unit
    /// </summary>
    [DataMember]
    public string name;
    /// <summary>
    /// CSBHCONTROLLER sub device id
    /// </summary>
    [DataMember]
    public int controllerid;
    /// <summary>
    /// Default opening time
    /// </summary>
    [DataMember]
    public int opentime;
  }

  [Serializable, DataContract]
  public class AuthDeviceInfo
  {
    /// <summary>
    /// Human readable device name
    /// </summary>
    [DataMember]
    public string name;
    /// <summary>
    /// ID in database
    /// </summary>
    [DataMember]
    public int authentdeviceid;
    [DataMember]
    public Int16 mobileappdooropentime;
  }

  [Serializable, DataContract]
  public class ActivityInfo
  {
    /// <summary>
    /// ID
    /// </summary>
    [DataMember]
    public int activityid;
    [DataMember]
    public string caption;
    [DataMember]
    public string svgicon;
  }

  [Serializable, DataContract]
  public class UsedActivity
  {
    /// <summary>
    /// ID
    /// </summary>
    [DataMember]
    public int activityid;
    [DataMember]
    public string caption;
    [DataMember]
    public string svgicon;
  }

  /// <summary>
  /// Reprezentuje jeden záznam o přítomnosti
  /// </summary>
  [Serializable, DataContract]
  public class PresenceItem
  {
    /// <summary>
    /// ID aktivity pro zobrazení odpovídající ikony a popisku
    /// </summary>
    [DataMember]
    public int activityid;
    /// <summary>
    /// Skutečný začátek(bez zpracování proti pravidlum nebo vyplnění meziprostoru)
    /// </summary>
    [DataMember]
    public DateTime? rawfrom;
    /// <summary>
    /// Skutečný konec(detekovaný samotným systémem)
    /// </summary>
    [DataMember]
    public DateTime? rawto;
    /// <summary>
    /// Zpracovaný začátek záznamu o přítomnosti
    /// </summary>
    [DataMember]
    public DateTime? processedfrom;
    /// <summary>
    /// Zpracovaný konec přítomnosti
    /// </summary>
    [DataMember]
    public DateTime? processedto;
    /// <summary>
    /// ID dovolené, pokud se na tento záznam o přítomnosti vztahuje. 
    /// </summary>
    [DataMember]
    public int? vacationid;
    /// <summary>
    /// ID svátku, pokud se na tento záznam o přítomnosti vztahuje.
    /// </summary>
    [DataMember]
    public int? holidayid;
    /// <summary>
    /// Zvláštní poznámka
    /// </summary>
    [DataMember]
    public string note;
    /// <summary>
    /// ID místa, kde byl zaznamenán přechod
    /// </summary>
    [DataMember]
    public int? areaid;
  }

  /// <summary>
  /// Seznam činností, kterými se osoba zabývala a záznamu o přítomnosti
  /// </summary>
  [Serializable, DataContract]
  public class ActivityList
  {
    [DataMember]
    public UsedActivity[] UsedActivities;
    [DataMember]
    public PresenceItem[] Presence;
  }

  [Serializable, DataContract]
  public class ActivitySum
  {
    /// <summary>
    /// ID
    /// </summary>
    [DataMember]
    public int activityid;
    [DataMember]
    public string caption;
    [DataMember]
    public string svgicon;
    [DataMember]
    public TimeSpan sum;
  }

  [Serializable, DataContract]
  public class ActivityIdAndCaption
  {
    /// <summary>
    /// ID
    /// </summary>
    [DataMember]
    public int activityid;
    /// <summary>
    /// Jmeno
    /// </summary>
    [DataMember]
    public string caption;
  }


  /// <summary>
  /// Reprezenuje časový prostor, kdy osoba bude/byla na dovolené
  /// </summary>
  [Serializable, DataContract]
  public class VacationInfo
  {
    [DataMember]
    public DateTime datefrom;
    [DataMember]
    public DateTime dateto;
    [DataMember]
    public decimal timefrom;
    [DataMember]
    public decimal timeto;
    [DataMember]
    public int activityid;
    [DataMember]
    public string note;

    [DataMember]
    public string daypart
    {
      get
      {
        // timefrom and timeto are fractions of a day. A start above 0 means the afternoon part, an
        // end below 1 means the morning part, and 0 to 1 gives an empty string for the whole day.
        if (timefrom != 0.0M) return "SecondPart";
        else if (timeto != 1.0M) return "FirstPart";
        else return "";
      }
      // The setter ignores its value, because daypart is always derived from timefrom and timeto.
      set
      {

      }
    }
  }

  [Serializable, DataContract]
  public class PersonState
  {
    [DataMember]
    public string firstname;
    [DataMember]
    public string lastname;
    [DataMember]
    public int teamid;
    [DataMember]
    public string teamname;
    [DataMember]
    public string activitycaption;
    [DataMember]
    public string activitysvgicon;
    [DataMember]
    public DateTime? activitystart;
    [DataMember]
    public string area;
    [DataMember]
    public int? persongroupid;
    [DataMember]
    public string persongroupname;
  }

  [Serializable, DataContract]
  public class AreaAndCaption
  {
    [DataMember]
    public int areaid;
    [DataMember]
    public string caption;
  }
}
