/*
 * Supplies the WCF authorization policy that, each time it is evaluated, copies the dispatching
 * thread's current principal and its identity into the evaluation context under the "Principal"
 * and "Identities" keys.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Claims;
using System.IdentityModel.Policy;
using System.Security.Principal;
using System.Threading;
namespace Syncfusion.DashboardService.Authorization
{
	public class AuthorizationPolicy : IAuthorizationPolicy
	{
		#region IAuthorizationPolicy Members

		/// <summary>
		/// Returning true tells WCF this policy is complete and need not be evaluated again for the
		/// same context.
		/// </summary>
		public bool Evaluate(EvaluationContext evaluationContext, ref object state)
		{
			// insert claimset to evaluation context
			evaluationContext.Properties["Principal"] = Thread.CurrentPrincipal;

			// insert Identies to evaluation context
			evaluationContext.Properties["Identities"] = new List<IIdentity>() { Thread.CurrentPrincipal.Identity };

			// Policey allways return true;
			return true;
		}

		public ClaimSet Issuer
		{
			get { return ClaimSet.System; }
		}

		private string _id = Guid.NewGuid().ToString();

		public string Id
		{
			get { return _id; }
		}

		#endregion
	}
}
