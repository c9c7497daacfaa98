using System.Configuration;

namespace CalteTo
{
  public class CSBehereSrvConnection
  {
    static ICSBehereSrvConnection _Instance;
    /// <summary>
    /// Built once on first use and not locked, so parallel first calls could build two instances.
    /// </summary>
    public static ICSBehereSrvConnection Instance => _Instance ?? (_Instance = configprepare());

    /// <summary>
    /// jako první se sáhne po configu, jestli existuje connectionstring pro protokol GRPC, a pokud ano, pak se vrátí objekt v režimu grpc
    /// pokud jej nenajde, pak se vrácí tradiční Implementace pro WCF
    /// </summary>
    static ICSBehereSrvConnection configprepare()
    {
      // A GrpcConnection entry in the config picks gRPC; without it WCF is used.
      var gp = ConfigurationManager.ConnectionStrings["GrpcConnection"];
      if (gp != null)
        return new CSBehereSrvConnection_Grpc(gp.ConnectionString);
      else
        return new CSBehereSrvConnection_WCF();
    }
  }
}
