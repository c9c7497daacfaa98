/*
 * Found by install tooling through RunInstaller(true); the designer part registers CSBeHereService
 * to start automatically under LocalSystem.
 */
using System.Configuration.Install;
using System.ServiceProcess;

namespace csbeheresrv {
    [System.ComponentModel.RunInstaller(true)]
    public partial class ProjectInstaller : System.Configuration.Install.Installer {
        public ProjectInstaller() {
            InitializeComponent();
            }
        }
    }
