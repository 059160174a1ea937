using System.Collections.Generic;
using CydeTec.Model.Security;

namespace CydeTec.Model.Data.Security
{
    /// <summary>
    /// The lookup fills in ids on the principals passed in, so the caller's objects are changed.
    /// </summary>
    public interface ISecurityRepository:IRepository
    {
		/// <summary>
		/// Inserts security principals that dont already exist
		/// and loads the ids of the supplied list.
		/// </summary>
		/// <param name="principals">List of security principals to hydrate.</param>
        void LookupOrInsertSecurityPrincipals( IEnumerable<SecurityPrincipal> principals );

		/// <summary>
		/// Filters a list of document ids that are secured by the given
		/// security principals.
		/// </summary>
		/// <param name="ids"></param>
		/// <param name="securityNames"></param>
        /// <returns></returns>
		IEnumerable<SecuredFileInfo> FilterSecurityDocuments( IEnumerable<int> ids, string securityNames );

		/// <summary>
		/// Retrieves the list of security principals that don't have a sid set.
		/// </summary>
		/// <returns>The list of security principals</returns>
		IEnumerable<SecurityPrincipal> RetrievePrincipalsWithoutSids();

		/// <summary>
		/// Updates the given security principal's sid value.
		/// </summary>
		/// <param name="principal">The principal holding the new sid</param>
		void UpdateSidForPrincipal( SecurityPrincipal principal );
    }
}
