using System.Linq.Expressions;
using CydeTec.Core;
using CydeTec.Core.StringUtils;

namespace CydeTec.Model
{
    /// <summary>
    /// Base for hashers that build a signature string from parts using the templates below and then
    /// hash it.
    /// </summary>
    public abstract class HasherBase 
    {
        /// <summary>
        /// The template for appending to a string when building a signature hash.
        /// </summary>
        protected const string SeparatorTemplate = "+{0}";

        /// <summary>
        /// The template for appending a named value to a string when building a signature hash.
        /// </summary>
        protected const string SeparatorTemplateWithName = "+{0}:{1}";

        /// <summary>
        /// Build and compute a hash crom a base signature.
        /// </summary>
        /// <param name="signature">The string from which the hash will be calculated.</param>
        protected static HashIdentifier CreateHashIdentifier(string signature)
        {
            // An empty signature is refused, so no hash is ever computed from an empty string.
            Guard.NotNullOrEmpty(() => signature, signature);

            var hash = signature.ComputeHash();
            // The signature is kept next to its hash so the input behind the hash can be seen
            // later.
            return new HashIdentifier
                                 {
                                     Signature = signature,
                                     Hash = hash,
                                 };

        }

    }
}
