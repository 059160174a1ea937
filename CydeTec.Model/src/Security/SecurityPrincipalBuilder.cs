/*
 * Creates SecurityPrincipal objects, either from names and types or as bare entries from ids.
 */
using System;
using System.Collections.Generic;

namespace CydeTec.Model.Security
{
    public static class SecurityPrincipalBuilder
    {
        public static SecurityPrincipal Build(string name, string sid, string principalType)
        {
            // The type text is parsed ignoring case, and Enum.Parse throws for a null or unknown
            // name. A null sid becomes empty, and Id is 0.
            return Build(0, name, sid ?? string.Empty, (PrincipalType)Enum.Parse(typeof(PrincipalType), principalType, true));
        }

        public static SecurityPrincipal Build(string name, PrincipalType type)
        {
            return Build(0, name, string.Empty, type);
        }

        public static SecurityPrincipal Build(int id, string name, string sid, PrincipalType type)
        {
            return new SecurityPrincipal
            {
                Id = id,
                Name = name,
                PrincipalType = type,
                Sid = sid
            };
        }

        /// <summary>
        /// A lazy iterator: a null input yields nothing. Each enumeration builds fresh principals
        /// carrying only the id, with empty strings and Uninitialized type.
        /// </summary>
        public static IEnumerable<SecurityPrincipal> Build(IEnumerable<int> principalIds)
        {
            if (principalIds == null)
                yield break;

            foreach (var pid in principalIds)
            {
                yield return Build(pid, string.Empty, string.Empty, PrincipalType.Uninitialized);
            }
        }
    }
}
