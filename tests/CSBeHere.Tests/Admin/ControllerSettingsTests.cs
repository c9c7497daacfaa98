using Csbehere.Arduino;
using Csbehere.Modules.Controllers;
using Xunit;

namespace CSBeHere.Tests.Admin
{
    /// <summary>
    /// A controller's settings as its editor holds them. The block is handed in as QueryPubData hands
    /// in the service's answer (PublicData): a second WCF host in the test process crashes Mono.
    /// </summary>
    public class ControllerSettingsTests
    {
        [Fact]
        public void ReadSettingsAreModifiedOnlyWhenChangedAndAFlaggedAddressRefuses()
        {
            var vm = new PubDataVM { PublicData = new PubDataV12 { version = 12, serverport = 5000 } };
            Assert.False(vm.IsModified);
            vm.serverport = 5000;
            Assert.False(vm.IsModified);
            vm.opentime1 = 7;
            Assert.True(vm.IsModified);

            vm.GatewayIPHasError = true;
            Assert.False(vm.Validate());
            vm.GatewayIPHasError = false;
            Assert.True(vm.Validate());
        }
    }
}
