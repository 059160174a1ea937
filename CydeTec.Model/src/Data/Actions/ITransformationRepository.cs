using System.Collections.Generic;
using CydeTec.Model.Actions.Transformation;

namespace CydeTec.Model.Data.Actions
{
    /// <summary>
    /// A set's name is checked against its id, so an edit can be told apart from a clash with
    /// another set.
    /// </summary>
    public interface ITransformationRepository
    {
        /// <summary>
        /// Gets all transformation sets from the configuration database
        /// </summary>
        /// <param name="loadTransformations">Flag to determine if we should load the transformations or not</param>
        /// <returns></returns>
        IEnumerable<TransformationSet> GetTransformationSets(bool loadTransformations = false);
        
        /// <summary>
		/// Returns a given indexing transformation set by id
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
        TransformationSet GetTransformationSet(int id);

        /// <summary>
        /// Inserts the given transformation set into the configuration database
        /// </summary>
        /// <param name="transformationSet"></param>
		/// <returns></returns>
        int AddTransformationSet(TransformationSet transformationSet);

        /// <summary>
        /// Updates the given transformation set
        /// </summary>
        /// <param name="transformationSet"></param>
        void UpdateTransformationSet(TransformationSet transformationSet);

        /// <summary>
        /// Deletes the transformation sets with the given ids
        /// </summary>
        /// <param name="ids"></param>
        void DeleteTransformationSets(IEnumerable<int> ids);

        /// <summary>
        /// Checks if the given transformation set has a valid name
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        bool CheckValidTransformationSetName(int id, string name);
    }
}
