using CydeTec.Model.Actions;
using System.Collections.Generic;

namespace CydeTec.Model.Data
{
    /// <summary>
    /// Keeps reporting associations consistent after deletes and audits.
    /// </summary>
    public interface IDataIntegrityEnforcer
    {
        /// <summary>
        /// Propagates a delete in the Dependencies contained on the
        /// ManagementReportDbItem will result in the removal of 'stale' associations in 
        /// the QuotaController database.
        /// </summary>
        /// <param name="dependencies"></param>
        void EnforceDependencyIntegrity(Dependencies dependencies);
        /// <summary>
        /// Archives the AoI snapshot, linking the new id to the previous one.
        /// </summary>
        void ArchiveAreaOfInterestSnapshot(int id, int previousId);
        
        /// <summary>
        /// Enforces auditd location integrity.
        /// </summary>
        /// <param name="auditedFiles">The audited files.</param>
        /// <param name="auditedContainers">The audited containers.</param>
        void EnforceAuditedLocationIntegrity(IEnumerable<int> auditedFiles, IEnumerable<int> auditedContainers);
    }
}
