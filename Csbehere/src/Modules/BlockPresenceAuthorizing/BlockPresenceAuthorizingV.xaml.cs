/*
 * Provides a navigation-tree module with a small icon badge. The badge counts vacations that have
 * no presauthid, end today or later, and belong to people the logged person may edit vacations
 * for. On the first icon read, the module subscribes to vacation-change notifications; each
 * notification raises the icon-changed event so the count is read again. The view only creates its
 * view model and sets it as the data context.
 */
using JalnoTro;
using Lantavex.UI.Desktop;
using System;
using System.Linq;
using System.Windows.Controls;

namespace Csbehere.Modules.BlockPresenceAuthorizing
{
    class BlockPresenceAuthorizingModuleInfo : ModuleInfoAttribute
    {
        public BlockPresenceAuthorizingModuleInfo() : base(
            moduleid: "BlockPresenceAuthorizing",
            position: TreePositions.Provoz,
            tabTitle: "Autorizace blokových prezencí",
            feature: AccessLevelNames.Simple,
            parameters: null
            )
        {
        }
        /// <summary>
        /// Makes sure the vacation-change handler is registered only once per attribute instance,
        /// however often the icon is read.
        /// </summary>
        bool SmallIconDelivered = false;
        public override System.Windows.FrameworkElement SmallIcon
        {
            get
            {
                // Each icon read opens its own context and runs a fresh count query.
                using (var ctx = new CsbehereDbContext())
                {
                    if (!SmallIconDelivered)
                    {
                        commoncs.DBStateMonitor.RegisterAllVacationChanged(SomeVacationChanged);
                        SmallIconDelivered = true;
                    }
                    // Compares dateto with the start of today, so a vacation ending today still
                    // counts but one that ended yesterday does not.
                    var q= ctx.vacations
                        .Where(v=>v.presauthid==null && v.dateto >= DateTime.Today)
                        .Select(v=>v.personduty.person)
                        .Where(person.VacationCanBeEditedBy_Expression(App.LoggedPersonId))
                        .Count();
                    // A zero count returns null, so no badge is shown rather than a "0".
                    if (q > 0)
                        return new TextBlock { Text = q.ToString() };
                    return null;
                }
            }
        }
        /// <summary>
        /// Asks the host to read SmallIcon again, which runs a new count.
        /// </summary>
        private void SomeVacationChanged(System.Data.SqlClient.SqlNotificationEventArgs args) => RaiseSmallIconChanged();
    }

    /// <summary>
    /// Interaction logic for BlockPresenceAuthorizingV.xaml
    /// </summary>
    [BlockPresenceAuthorizingModuleInfo]
    public partial class BlockPresenceAuthorizingV : UserModule
    {
        public BlockPresenceAuthorizingV()
        {
            InitializeComponent();
            this.DataContext = new BlockPresenceAuthorizingVM();
        }
    }
}
