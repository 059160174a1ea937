using System.Collections.Generic;
using CydeTec.Core.Permissions;
using CydeTec.Model.Actions.Transformation;
using System.Security.Permissions;
using System.IO;

namespace CydeTec.Model.Services.Actions
{
    /// <summary>
    /// Manages transformation sets. Adding, updating, deleting and importing demand the admin
    /// permission, while reading and exporting do not.
    /// </summary>
    public interface ITransformationService
    {
        /// <summary>
        /// Retrieves a list of transformation sets defined in the system.
        /// </summary>
        /// <param name="loadTransformations">If true, populates the transformations for the transformation sets.</param>
        /// <returns></returns>
        IEnumerable<TransformationSet> GetTransformationSets(bool loadTransformations = false);

        /// <summary>
        /// Retrieves the details of the specified transformation set.
        /// </summary>
        /// <param name="id">The ID of the transformation set.</param>
        /// <returns></returns>
        TransformationSet GetTransformationSet(int id);

        /// <summary>
        /// Adds the provided transformation set to the system.
        /// </summary>
        /// <param name="transformationSet"></param>
        /// <returns></returns>
        [ActiveNavAdminPermission(SecurityAction.Demand)]
        int AddTransformationSet(TransformationSet transformationSet);

        /// <summary>
        /// Saves the changes to the provided transformation set.
        /// </summary>
        /// <param name="transformationSet"></param>
        [ActiveNavAdminPermission(SecurityAction.Demand)]
        void UpdateTransformationSet(TransformationSet transformationSet);

        /// <summary>
        /// Deletes the specified transformation sets.
        /// </summary>
        /// <param name="ids">The IDs of the transformation set to delete.</param>
        [ActiveNavAdminPermission(SecurityAction.Demand)]
        void DeleteTransformationSets(IEnumerable<int> ids);

        /// <summary>
        /// Ensures the provided name is not used in the system.
        /// </summary>
        /// <param name="id">The transformation set ID.</param>
        /// <param name="name">The name to be saved on the transformation set.</param>
        /// <returns></returns>
        bool CheckValidTransformationSetName(int id, string name);

        /// <summary>
        /// Imports transformation sets from the provided file.
        /// </summary>
        /// <param name="input">The stream to import from.</param>
        /// <returns>Collection of failed transformations.</returns>
        [ActiveNavAdminPermission(SecurityAction.Demand)]
        IEnumerable<string> Import(Stream input);

        /// <summary>
        /// Exports the specified transformation sets.
        /// </summary>
        /// <param name="ids">The transformation set IDs to export.</param>
        /// <returns>A stream containing the exported transformation sets.</returns>
        Stream Export(IEnumerable<int> ids);
    }
}
