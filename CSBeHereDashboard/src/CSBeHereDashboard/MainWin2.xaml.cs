/*
 * Hosts the main dashboard window, whose data comes from a MainWinViewModel set as its data
 * context, together with helper types for its bindings. A converter formats an authentication
 * record as controller name, device name and request time on separate lines, leaving out the parts
 * whose objects are null. ZoneStats builds one AreaStats per area of a zone, and each AreaStats
 * builds one TeamValues per team plus one with no team. TeamValues exposes filtered and total
 * person lists through change-notifying properties.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Lantavex.Base;
using JalnoTro;

namespace CSBeHereDashboard
{
    /// <summary>
    /// Interaction logic for MainWin2.xaml
    /// </summary>
    public partial class MainWin2 : Window
    {
        public MainWin2()
        {
            InitializeComponent();
            DataContext = new MainWinViewModel();
        }

        private void ClearButton_Click(object sender, RoutedEventArgs e)
        {
            SearchTextBox.Clear();
        }

        private void Card_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Keeps CelkemCard as wide as the card that raised the event.
            CelkemCard.Width = e.NewSize.Width;
        }

    }

    class AuthenticationHintForAuthenticationListConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any value that is not an effauthentication yields a marker text rather than an
            // exception.
            if (!(value is effauthentication ea))
                return "<not an effauthentication>";
            if (ea.authentdevice == null)
                return ea.requesttime.ToString("g") ?? "";
            if (ea.authentdevice.controller == null)
                return ea.authentdevice.name + "\r\n" + ea.requesttime.ToString("g");
            else
                return ea.authentdevice.controller.name + "\r\n" + ea.authentdevice.name + "\r\n" + ea.requesttime.ToString("g");
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The converter is one-way only.
            throw new System.NotSupportedException();
        }
    }

    class TeamValues : Lantavex.Base.VMBase {
        public TeamValues(team t, string aareaname) {
            team = t;
            areaname = aareaname;
        }
        public team team { get; }
        public string areaname { get; }
        /// <summary>
        /// Example: area North with team A gives "North, A"; the entry with no team gives just
        /// "North".
        /// </summary>
        public string GetAreaAndTeamString() {
            if (team == null)
                return areaname;
            else
                return areaname + ", " + team.name;
        }

        List<person> _filtered;
        public List<person> filtered {
            get { return _filtered; }
            set { SetProperty(ref _filtered, value); }
        }
        List<person> _total;
        public List<person> total {
            get { return _total; }
            set { SetProperty(ref _total, value); }
        }
    }

    class AreaStats {
        public area area { get; }
        public List<TeamValues> teamstats { get; }
        public AreaStats(area a, List<team> teams) {
            area = a;
            teamstats=teams.Select(t => new TeamValues(t, a.name)).Concat(new TeamValues(null, a.name)).ToList();
        }
    }

    class ZoneStats {
        public zone zone { get; }
        public List<AreaStats> AreaData { get; }
        public ZoneStats(zone z, List<team> teams) {
            zone = z;
            // The same teams list is passed for every area, so each area gets an entry for every
            // team.
            AreaData = z.areas.ToList().Select(a => new AreaStats(a, teams)).ToList();
        }
    }
}
