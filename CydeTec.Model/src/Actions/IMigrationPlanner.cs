using System.Collections.Generic;
using CydeTec.ConnectorsFramework;
using CydeTec.Model.Actions.Transformation;

namespace CydeTec.Model.Actions
{
    /// <summary>
    /// Plans migrations: metadata mappings, name transformations and path rationalisation.
    /// </summary>
    public interface IMigrationPlanner
    {
        /// <summary>
        /// Verifies the mappings.  This prefetches any metadata that may need to exist in the target location and outputs any exceptions found
        /// to the log.
        /// </summary>
        /// <param name="mappingSetId">The mapping set id.</param>
        /// <param name="metadataUtils">The metadata utils.</param>
        /// <param name="pathUtils"></param>
        /// <param name="targetPath">The target path.</param>
        void VerifyMappings(int mappingSetId, IMetadataUtils metadataUtils, IPathUtils pathUtils, string targetPath);
        /// <summary>
        /// Reports whether any metadata mappings exist to apply.
        /// </summary>
        bool MappingsDefined();

        /// <summary>
        /// Applies the mapping and returns the result as an Metadata Mapping Plan.
        /// </summary>
        /// <param name="mappingSetId">The mapping set id.</param>
        /// <param name="resourceId">ID of the resource in the database.</param>
        /// <param name="path">The path to the file.</param>
        /// <param name="existingValues">Metadata values that already exist at the target location.</param>
        /// <returns></returns>
        IMetadataMappingPlan GetMappingPlan(int mappingSetId, int resourceId, string path, IEnumerable<FileMetadataValue> existingValues = null);

        /// <summary>
        /// Applies the transformations.
        /// </summary>
        /// <param name="pathUtils"></param>
        /// <param name="transformationSetId">The transformation set id.</param>
        /// <param name="initialValue">The initial value.</param>
        /// <param name="transformationTarget">The transformation target.</param>
        /// <returns>The transformed value</returns>
        string ApplyTransformations(IPathUtils pathUtils, int transformationSetId, string initialValue, TransformationTarget transformationTarget);

        /// <summary>
        /// Applies specified rules to path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="keepParentContainer">Hint to specify database scheme applied to ancestors is not to be removed</param>
        /// <param name="maxContainerDepth">Determines the number of levels source scheme needs to achieve target scheme.  Negative values meaning
        /// include ancestors, positive values meaning remove ancestors.</param>
        /// <param name="startLocation">The start location.</param>
        /// <param name="sourceConnector">The connector the source is on.</param>
        /// <returns>Sequence of target paths (contains duplicate if rationalisation is appplied)</returns>
        IEnumerable<string> ApplyRationalisation(string path, bool keepParentContainer, int maxContainerDepth, string startLocation, IConnector sourceConnector);
    }
}
