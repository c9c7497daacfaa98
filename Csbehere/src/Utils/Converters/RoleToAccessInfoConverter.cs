/*
 * Builds a one-line, comma-separated summary of what a role grants, for display through a WPF
 * binding that only converts one way. Each non-empty category adds a label with its item count, in
 * a fixed order. Areas count only when access control is readers-only, and devices and terminal
 * buttons only when devices are allowed. The software access flags are gathered into a single
 * entry that lists the enabled channels.
 */
using JalnoTro;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Csbehere.Utils.Converters
{
    class RoleToAccessInfoConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a role. Anything else throws on the cast.
            var r = (role)value;
            List<string> l = new List<string>();
            if (r.activities.Any())
                l.Add(string.Format("aktivity ({0})", r.activities.Count));
            if (r.accesscontroltype == AccessControlLevel.ReadersOnly)
            {
                // An out-of-area rule whose access type is not None adds the "+ mimo" suffix even
                // when there are no areas, giving "oblasti (0 + mimo)".
                if (r.rolenoarea != null && r.rolenoarea.accesstype != NoAreaAccessType.None)
                    l.Add(string.Format("oblasti ({0} + mimo)", r.roleareas.Count));
                else if (r.roleareas.Any())
                    l.Add(string.Format("oblasti ({0})", r.roleareas.Count));
            }
            if (r.accesscontroltype == AccessControlLevel.DevicesAllowed)
            {
                if (r.roledevices.Any())
                    l.Add(string.Format("zařízení ({0})", r.roledevices.Count));
                if (r.roleterminalbuttons.Any())
                    l.Add(string.Format("tlačítka ({0})", r.roleterminalbuttons.Count));
            }
            if (r.rolemoduleaccesses.Any())
                l.Add(string.Format("moduly ({0})", r.rolemoduleaccesses.Count));
            if (r.roleroles.Any())
                l.Add(string.Format("provázané role ({0})", r.roleroles.Count));
            if (r.rolecontrollers.Any())
                l.Add(string.Format("vzdálené otevírání dveří ({0})", r.rolecontrollers.Count));
            if (r.terminaladministration)
                l.Add("správa terminálů");
            // Example: with desktop and web enabled, the entry is "SW přístup: nástěnka, web".
            if (r.swaccess_desktop || r.swaccess_mobile || r.swaccess_www)
            {
                List<string> sa = new List<string>();
                if (r.swaccess_desktop)
                    sa.Add("nástěnka");
                if (r.swaccess_mobile)
                    sa.Add("mobilní aplikace");
                if (r.swaccess_www)
                    sa.Add("web");
                l.Add("SW přístup: " + string.Join(", ", sa));
            }
            if (r.swdooropening)
                l.Add("SW přístup s otevřením dveří");
            if (r.caneditownpresence)
                l.Add("úpravy vlastní docházky");
            // A role that grants nothing yields an empty string.
            return string.Join(", ", l);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
