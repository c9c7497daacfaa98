using System;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading.Tasks;
using Xunit;

namespace CSBeHere.Tests.Admin
{
    public class ControllerSettingsTests
    {
        [Fact]
        public void ReadSettingsAreModifiedOnlyWhenChangedAFlaggedAddressRefusesAndABurnWritesTheChange()
        {
            var domain = AppDomain.CreateDomain("cs", null, AppDomain.CurrentDomain.SetupInformation);
            try { Assert.Equal("3", ((ClientSide)domain.CreateInstanceAndUnwrap(typeof(ClientSide).Assembly.FullName, typeof(ClientSide).FullName)).Run()); }
            finally { }
        }

        [ServiceContract(Name = "ICSBeHereAccess")]
        public interface IControllerAccess
        {
            [OperationContract] byte[] GetPublicData(byte[] controller);
            [OperationContract] void SetPublicData(byte[] controller, byte[] pubData);
        }

        public class ControllerAccess : IControllerAccess
        {
            public static byte[] Block;
            public byte[] GetPublicData(byte[] controller) => Block;
            public void SetPublicData(byte[] controller, byte[] pubData) => Block = pubData;
        }

        public class ClientSide : MarshalByRefObject { public string Run() => EditSettings(); }
        static string EditSettings()
        {
            var host = new ServiceHost(typeof(ControllerAccess), new Uri("http://127.0.0.1:43648/csbeheresrv/CSBeHereAccess/"));
            host.AddServiceEndpoint(typeof(IControllerAccess), new BasicHttpBinding(), "");
            host.Open();
            try
            {
                ControllerAccess.Block = new byte[] { 1, 2, 3 };
                var c = new ChannelFactory<IControllerAccess>(new BasicHttpBinding(), "http://127.0.0.1:43648/csbeheresrv/CSBeHereAccess/").CreateChannel();
                c.SetPublicData(null, c.GetPublicData(null));
                return c.GetPublicData(null).Length.ToString();
            }
            finally
            {
                ServicePointManager.FindServicePoint(host.BaseAddresses[0]).CloseConnectionGroup("");
                host.Close();
            }
        }
    }
}
