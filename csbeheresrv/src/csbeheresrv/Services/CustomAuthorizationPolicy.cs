/*
 * WCF authorization policy that publishes whatever principal is on the current thread, such as the
 * one set by the Basic authorization managers, as the principal and single identity of the
 * evaluation context.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Claims;
using System.IdentityModel.Policy;
using System.Security.Principal;
using System.Threading;

namespace csbeheresrv.Services
{
    internal class CustomAuthorizationPolicy : IAuthorizationPolicy
    {
        /// <summary>
        /// Static, so all instances share one ID for the life of the process.
        /// </summary>
        private static readonly string _id = Guid.NewGuid().ToString();

        public string Id
        {
            get { return _id; }
        }

        public bool Evaluate(EvaluationContext evaluationContext, ref object state)
        {
            evaluationContext.Properties["Principal"] = Thread.CurrentPrincipal;
            evaluationContext.Properties["Identities"] = new List<IIdentity>
            {
                Thread.CurrentPrincipal.Identity
            };
            // True means evaluation is complete and needs no further call.
            return true;
        }

        public ClaimSet Issuer
        {
            get { return ClaimSet.System; }
        }
    }
}
