using CydeTec.Model.Actions.ActionData;
using System;
using System.Collections.Generic;

namespace CydeTec.Model.Actions
{
    /// <summary>
    /// Loads the Action Data from the underlying data store.
    /// </summary>
    public interface IActionLoader
    {
        /// <summary>
        /// A method called Prior to load.  Executes identifier query.
        /// </summary>
        void Prepare();

        /// <summary>
        /// Loads the working batch.
        /// </summary>
        /// <returns>True for success, false otherwise.</returns>
        bool Load();

        /// <summary>
        /// Gets the loaded working batch.
        /// </summary>
        /// <returns>Batch, consisting of Action Data entities and Identifier Batch.</returns>
        Queue<IEnumerable<int>> GetQueue();

        /// <summary>
        /// Loads the batch.
        /// </summary>
        /// <param name="ids">List of IDs to load.</param>
        /// <param name="onlyDuplicates">if set to <c>true</c> only duplicates.</param>
        /// <returns>A list of data entities matching the given identifiers</returns>
        IEnumerable<ActionDataEntity> LoadBatch(IEnumerable<int> ids, bool onlyDuplicates = false);
    }
}
