using System;

namespace CSBeHere.Tests.Web
{
    /// <summary>
    /// Creates web-side test steps in an AppDomain of their own with an application path. Once
    /// System.Web is loaded in a domain, EF switches that domain's configuration to the web one,
    /// which would hide App.config's connection string from the other tests.
    /// </summary>
    static class WebDomain
    {
        public static T Create<T>() where T : MarshalByRefObject
        {
            var domain = AppDomain.CreateDomain("web", null, AppDomain.CurrentDomain.SetupInformation);
            domain.SetData(".appVPath", "/");
            return (T)domain.CreateInstanceAndUnwrap(typeof(T).Assembly.FullName, typeof(T).FullName);
        }
    }
}
