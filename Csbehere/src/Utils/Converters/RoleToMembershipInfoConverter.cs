/*
 * Summarizes who belongs to a role as comma-separated text: the everybody flag, then the counts of
 * persons, teams and person groups. The team and group labels are read from application resources
 * and lowercased, and FindResource throws if either key is missing.
 */
using JalnoTro;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Csbehere.Utils.Converters
{
    class RoleToMembershipInfoConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a role, and a role with no members gives an empty string.
            var r = (role)value;
            List<string> l = new List<string>();
            if (r.everybody)
                l.Add("každý");
            if (r.persons.Any())
                l.Add(string.Format("lidé ({0})", r.persons.Count));
            if (r.teams.Any())
                l.Add(string.Format("{0} ({1})", Application.Current.FindResource("Label_teams").ToString().ToLower(), r.teams.Count));
            if (r.persongroups.Any())
                l.Add(string.Format("{0} ({1})", Application.Current.FindResource("Label_persongroups").ToString().ToLower(), r.persongroups.Count));
            return string.Join(", ", l);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
