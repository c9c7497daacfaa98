using System;
using System.Web;
using System.Web.Security;
using Newtonsoft.Json;
using PelriDor;
using PelriDor.Extensions.CsAuthentication;
using Xunit;

namespace CSBeHere.Tests.Web
{
    public class AuthenticationTests
    {
        // Forms authentication maps its URLs against the application path, which only an ASP.NET
        // application domain has; this one is given the root path.
        static AuthenticationTests() { AppDomain.CurrentDomain.SetData(".appVPath", "/"); }

        static HttpCookie Cookie(DateTime expires, string userData) =>
            new HttpCookie("CsCookie", FormsAuthentication.Encrypt(new FormsAuthenticationTicket(1, "jnovak", DateTime.Now.AddMinutes(-1), expires, false, userData)));

        [Fact]
        public void AuthCookieBecomesPrincipalWithItsModulesAndRoles()
        {
            var data = JsonConvert.SerializeObject(new CookieModel { UserId = 7, FirstName = "Jan", LastName = "Novák", Modules = new System.Collections.Generic.List<string> { "Dashboard", "Druzina" }, Roles = new[] { 1 } });

            var principal = MvcApplication.PrincipalFromCookie(Cookie(DateTime.Now.AddMinutes(15), data));

            Assert.Equal("jnovak", principal.Identity.Name);
            Assert.True(principal.Identity.IsAuthenticated);
            Assert.Equal(7, principal.UserId);
            Assert.True(principal.IsInModule("Druzina"));
            Assert.False(principal.IsInModule("Roles"));
            Assert.True(principal.IsInRole(Role.Everyone));
        }

        [Fact]
        public void ExpiredOrForeignCookieGivesNoPrincipal()
        {
            Assert.Null(MvcApplication.PrincipalFromCookie(Cookie(DateTime.Now.AddMinutes(-1), "{\"UserId\":7}")));
            Assert.Null(MvcApplication.PrincipalFromCookie(new HttpCookie("CsCookie", "not-a-ticket")));
            Assert.Null(MvcApplication.PrincipalFromCookie(null));
        }

        class Authorize : CsAuthorizeAttribute
        {
            readonly CsPrincipal user;
            public Authorize(CsPrincipal user, string module) : base(module) { this.user = user; }
            public Authorize(CsPrincipal user, Role role) : base(role) { this.user = user; }
            public Authorize(CsPrincipal user, bool access) : base(access) { this.user = user; }
            protected override CsPrincipal CurrentUser => user;
            public bool Allows() => AuthorizeCore(null);
        }

        static CsPrincipal User(params string[] modules) => new CsPrincipal("jnovak") { Modules = modules, Roles = new[] { 1 } };

        [Theory]
        [InlineData("Dashboard", new[] { "Dashboard" }, true)]
        [InlineData("DayOverview", new[] { "Dashboard", "Druzina" }, false)]
        [InlineData("Persons", new[] { "PersonsAdmin" }, false)]
        public void CsAuthorizeAllowsOnlyTheModuleOfTheUser(string module, string[] userModules, bool allowed)
        {
            Assert.Equal(allowed, new Authorize(User(userModules), module).Allows());
        }

        [Fact]
        public void CsAuthorizeDeniesForbiddenAndAnonymous()
        {
            Assert.True(new Authorize(User(), Role.Everyone).Allows());
            Assert.False(new Authorize(User("Dashboard"), false).Allows());
            Assert.False(new Authorize(null, "Dashboard").Allows());
        }
    }
}
