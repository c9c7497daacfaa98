/*
 * Runs the CalteTo client against a csbeheresrv host, each test in a new AppDomain, so its
 * configuration and the CSBehereSrvConnection singleton start afresh. ClientSide derives from
 * MarshalByRefObject, so its methods run inside that domain and only strings come back. The srv
 * alias keeps the service's assembly apart from the client's generated reference types.
 */
extern alias srv;
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using CalteTo;
using CalteTo.CSBeHereAccessReference;
using Xunit;

namespace CSBeHere.Tests.CalteTo
{
    /// <summary>
    /// CalteTo's client against a real csbeheresrv CSBeHereAccess host on 127.0.0.1. Mono's WCF host
    /// has no HTTP Basic user check, so this host runs without transport security (the user name
    /// check itself is tested with the service). Runs in an AppDomain of its own: Mono resolves a
    /// config contract name by scanning every loaded assembly and fails on those with WPF types.
    /// </summary>
    public class ServiceConnectionTests
    {
        [Fact]
        public void ClientReachesTheServiceAndTheLicenceCheckRefusesTheLogin()
        {
            // The new domain copies the current setup, including its base directory and
            // configuration file.
            var domain = AppDomain.CreateDomain("calteto", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                var client = (ClientSide)domain.CreateInstanceAndUnwrap(typeof(ClientSide).Assembly.FullName, typeof(ClientSide).FullName);
                // The expected string joins the connection type name, the address the service
                // returns and the login result.
                Assert.Equal("CSBehereSrvConnection_WCF 127.0.0.1 refused", client.Run());
            }
            finally
            {
                // Unloading in finally removes the domain even when the assertion fails.
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void AGrpcConnectionStringChoosesTheGrpcClient()
        {
            // A temporary configuration holding only a GrpcConnection string.
            var config = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllText(config, "<configuration><connectionStrings><add name=\"GrpcConnection\" connectionString=\"127.0.0.1:43639\" /></connectionStrings></configuration>");
            var setup = AppDomain.CurrentDomain.SetupInformation;
            // The new domain reads this file as its application configuration.
            setup.ConfigurationFile = config;
            var domain = AppDomain.CreateDomain("calteto-grpc", null, setup);
            try
            {
                var client = (ClientSide)domain.CreateInstanceAndUnwrap(typeof(ClientSide).Assembly.FullName, typeof(ClientSide).FullName);
                Assert.Equal("CSBehereSrvConnection_Grpc", client.ConnectionKind());
            }
            finally
            {
                AppDomain.Unload(domain);
                // The file is deleted only after the domain that read it has been unloaded.
                System.IO.File.Delete(config);
            }
        }

        public class ClientSide : MarshalByRefObject
        {
            /// <summary>
            /// The type name shows which client Instance chose from the configuration.
            /// </summary>
            public string ConnectionKind() => CSBehereSrvConnection.Instance.GetType().Name;

            public string Run()
            {
                // Listens on port 43638, apart from the 43639 used in the gRPC test's
                // configuration.
                var host = new ServiceHost(typeof(srv::csbeheresrv.CSBeHereAccess), new Uri("http://127.0.0.1:43638/csbeheresrv/CSBeHereAccess/"));
                host.AddServiceEndpoint(typeof(srv::csbeheresrv.ICSBeHereAccess), new BasicHttpBinding(), "");
                // Fault details let the service's exception messages reach the client.
                host.Description.Behaviors.Find<ServiceDebugBehavior>().IncludeExceptionDetailInFaults = true;
                host.Open();
                try
                {
                    var ip = new CSBeHereAccessClient().GetIpAddress();
                    var conn = CSBehereSrvConnection.Instance;
                    // Empty credentials, which the test expects the licence check to refuse.
                    conn.SetUserAndPassword("", "");
                    string login;
                    try
                    {
                        login = conn.LoginAndGetSqlConnectionString();
                    }
                    catch (MessageException)
                    {
                        // A refusal reaches the client as a MessageException and is reported as
                        // "refused".
                        login = "refused";
                    }
                    return conn.GetType().Name + " " + ip + " " + login;
                }
                finally
                {
                    // Closing the host in finally frees the port for later runs.
                    host.Close();
                }
            }
        }
    }
}
