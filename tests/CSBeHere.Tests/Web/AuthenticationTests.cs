/*
 * Tests the web app's forms-authentication cookie handling and its module and role authorization
 * attribute. Each test gets a Steps object from WebDomain.Create; Steps derives from
 * MarshalByRefObject, so the test holds a proxy and only strings, bools and arrays cross back to
 * it. Steps encrypts a ticket, turns a cookie into a principal and reports the principal's fields
 * as one string. It also calls the protected AuthorizeCore of a subclassed attribute for a given
 * user.
 */
extern alias web;
using System;
using System.Web;
using System.Web.Security;
using web::PelriDor;
using web::PelriDor.Extensions.CsAuthentication;
using Xunit;

namespace CSBeHere.Tests.Web
{
    public class AuthenticationTests
    {
        internal class Steps : MarshalByRefObject
        {
            // Members of Steps name no System.Web type, so that its proxy in the test domain does not load System.Web there.
            public string Principal(int validMinutes, string userData)
            {
                // The ticket was issued a minute ago and expires validMinutes from now, so a
                // negative value gives a ticket that has already expired.
                var ticket = FormsAuthentication.Encrypt(new FormsAuthenticationTicket(1, "jnovak", DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(validMinutes), false, userData));
                var p = MvcApplication.PrincipalFromCookie(new HttpCookie("CsCookie", ticket));
                // Returns null for no principal; otherwise joins, with spaces, the name, the
                // authenticated flag, the user id, two module checks and the Everyone role check.
                return p == null ? null : $"{p.Identity.Name} {p.Identity.IsAuthenticated} {p.UserId} {p.IsInModule("Druzina")} {p.IsInModule("Roles")} {p.IsInRole(Role.Everyone)}";
            }

            /// <summary>
            /// A null value means the request carries no cookie at all.
            /// </summary>
            public bool Refuses(string value) => MvcApplication.PrincipalFromCookie(value == null ? null : new HttpCookie("CsCookie", value)) == null;

            class Authorize : CsAuthorizeAttribute
            {
                readonly CsPrincipal user;
                public Authorize(CsPrincipal user, string module) : base(module) { this.user = user; }
                public Authorize(CsPrincipal user, Role role) : base(role) { this.user = user; }
                public Authorize(CsPrincipal user, bool access) : base(access) { this.user = user; }
                /// <summary>
                /// Supplies the user that the attribute checks, so the check works even though null
                /// is passed as the HTTP context.
                /// </summary>
                protected override CsPrincipal CurrentUser => user;
                // Called by reflection so that the test assembly holds no token of System.Web.Mvc (see refs/Web.props).
                public bool Allows() => (bool)typeof(CsAuthorizeAttribute).GetMethod("AuthorizeCore", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(this, new object[] { null });
            }

            /// <summary>
            /// A null module list stands for no signed-in user; any other user gets role 1.
            /// </summary>
            static CsPrincipal User(string[] modules) => modules == null ? null : new CsPrincipal("jnovak") { Modules = modules, Roles = new[] { 1 } };

            public bool ModuleAllows(string module, string[] userModules) => new Authorize(User(userModules), module).Allows();
            public bool RoleAllows(string[] userModules) => new Authorize(User(userModules), Role.Everyone).Allows();
            public bool ForbiddenAllows(string[] userModules) => new Authorize(User(userModules), false).Allows();
        }

        [Fact]
        public void AuthCookieBecomesPrincipalWithItsModulesAndRoles()
        {
            // The user data grants Druzina but not Roles, and role 1, which gives the expected
            // fields True 7 True False True.
            var data = "{\"UserId\":7,\"FirstName\":\"Jan\",\"LastName\":\"Novák\",\"Modules\":[\"Dashboard\",\"Druzina\"],\"Roles\":[1]}";

            Assert.Equal("jnovak True 7 True False True", WebDomain.Create<Steps>().Principal(15, data));
        }

        [Fact]
        public void ExpiredOrForeignCookieGivesNoPrincipal()
        {
            var steps = WebDomain.Create<Steps>();
            // A ticket that expired a minute ago yields no principal.
            Assert.Null(steps.Principal(-1, "{\"UserId\":7}"));
            Assert.True(steps.Refuses("not-a-ticket"));
            Assert.True(steps.Refuses(null));
        }

        /// <summary>
        /// Modules must match exactly: Dashboard does not grant DayOverview, PersonsAdmin does not
        /// grant Persons, and a missing user is denied.
        /// </summary>
        [Theory]
        [InlineData("Dashboard", new[] { "Dashboard" }, true)]
        [InlineData("DayOverview", new[] { "Dashboard", "Druzina" }, false)]
        [InlineData("Persons", new[] { "PersonsAdmin" }, false)]
        [InlineData("Dashboard", null, false)]
        public void CsAuthorizeAllowsOnlyTheModuleOfTheUser(string module, string[] userModules, bool allowed)
        {
            Assert.Equal(allowed, WebDomain.Create<Steps>().ModuleAllows(module, userModules));
        }

        [Fact]
        public void CsAuthorizeGoesByRoleAndDeniesForbidden()
        {
            var steps = WebDomain.Create<Steps>();
            // The Everyone role admits a user with no modules, while an attribute built with false
            // denies even a user who has a module.
            Assert.True(steps.RoleAllows(new string[0]));
            Assert.False(steps.ForbiddenAllows(new[] { "Dashboard" }));
        }
    }
}
