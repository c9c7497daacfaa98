/*
 * Lists every role, ordered by name, with two Czech summary strings per role: one for what the
 * role grants access to and one for who holds it. GetAllRoles loads the roles with their related
 * collections and calls RoleToAccessInfoConverter and ConvertMemberShipCount once per role. It
 * then hands the view three parallel lists. Both converters read only navigation collections and
 * flags that GetAllRoles has already loaded.
 */
using JalnoTro;
using PelriDor.Extensions.CsAuthentication;
using PelriDor.Models.UserVMs;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Web.Mvc;

namespace PelriDor.Controllers
{
    [CsAuthorize("Roles")]
    public class RoleController : Controller
    {
        public ActionResult GetAllRoles()
        {
            using (var db = new CsbehereDbContext())
            {
                // Each Include loads a collection that one of the converters reads, and copying
                // into a List runs the query while the context is still open.
                var roles = new List<role>(db.roles
                    .Include(r => r.persons)
                    .Include(r => r.teams)
                    .Include(r => r.activities)
                    .Include(r => r.roleareas)
                    .Include(r => r.roleroles)
                    .Include(r => r.rolemoduleaccesses)
                    .Include(r => r.roledevices)
                    .Include(r => r.rolenoarea)
                    .Include(r => r.rolecontrollers)
                    .OrderBy(r => r.name));

                var accessInfo = new List<object>();
                var memberShipInfo = new List<object>();
                // Both lists are filled in the same order as roles, so index i in each list
                // describes roles[i].
                foreach (var r in roles)
                {
                    accessInfo.Add(RoleToAccessInfoConverter(r));
                    memberShipInfo.Add(ConvertMemberShipCount(r));
                }

                var rolesModel = new Models.RolesModel()
                {
                    roles = roles,
                    AccessInfo = accessInfo,
                    MemberShipInfo = memberShipInfo
                };

                return View(rolesModel);
            }
        }

        /// <summary>
        /// The argument must be a role, or the cast throws. For example, a role with everybody set
        /// and three persons gives "každý, lidé (3)", and a role with neither gives an empty
        /// string.
        /// </summary>
        [NonAction]
        public object ConvertMemberShipCount(object value)
        {
            var defaultCulture = new CultureInfo("cs-CZ", false);
            role role = (role)value;
            List<string> result = new List<string>();

            if (role.everybody)
                result.Add("každý");

            if (role.persons.Any())
                result.Add($"lidé ({role.persons.Count})");

            return String.Join(", ", result);
        }

        /// <summary>
        /// Builds a comma-separated summary in a fixed order: activities, areas, devices, modules,
        /// linked roles, remote door opening, terminal administration, software access. Empty
        /// collections and false flags add nothing.
        /// </summary>
        [NonAction]
        public object RoleToAccessInfoConverter(object value)
        {
            var defaultCulture = new CultureInfo("cs-CZ", false);
            role role = (role)value;
            List<string> result = new List<string>();

            if (role.activities.Any())
                result.Add($"aktivity ({ role.activities.Count})");

            // Area counts appear only for Area-level roles. A rolenoarea whose access type is not
            // NoAccess adds "+ mimo" even with no areas, giving "oblasti (0 + mimo)".
            if (role.accesscontroltype == AccessControlLevel.Area)
            {
                if (role.rolenoarea != null && role.rolenoarea.accesstype != NoAreaAccessType.NoAccess)
                    result.Add($"oblasti ({ role.roleareas.Count} + mimo)");
                else if(role.roleareas.Any())
                    result.Add($"oblasti ({ role.roleareas.Count})");
            }
                

            // Devices are counted only when the role uses Device-level access control.
            if (role.accesscontroltype == AccessControlLevel.Device && role.roledevices.Any())
                result.Add($"zařízení ({ role.roledevices.Count})");

            if (role.rolemoduleaccesses.Any())
                result.Add($"moduly ({ role.rolemoduleaccesses.Count})");

            if (role.roleroles.Any())
                result.Add($"provázané role ({ role.roleroles.Count})");

            if (role.rolecontrollers.Any())
                result.Add($"vzdálené otevírání dveří ({ role.rolecontrollers.Count})");

            if (role.terminaladministration)
                result.Add("správa terminálů");

            // The three software flags collapse into one entry. For example, desktop and www give
            // "SW přístup: nástěnka, web".
            if (role.swaccess_desktop || role.swaccess_mobile || role.swaccess_www)
            {
                List<string> softwareAccess = new List<string>();

                if (role.swaccess_desktop)
                    softwareAccess.Add("nástěnka");

                if (role.swaccess_mobile)
                    softwareAccess.Add("mobilní aplikace");

                if (role.swaccess_www)
                    softwareAccess.Add("web");

                result.Add("SW přístup: " + String.Join(", ", softwareAccess));
            }

            return String.Join(", ", result);
        }
    }
}
