using System.Collections.Generic;
using CydeTec.Model.Scheduling;

namespace CydeTec.Model.Data.Scheduling
{
    /// <summary>
    /// Just defines the implemented methods ontop of IConfigurationRepository
    /// </summary>
    public interface IScheduleConstraintRepository:IRepository
    {
        /// <summary>
        /// Retrives all schedule constraints for Indexing
        /// </summary>
        /// <returns></returns>
        IEnumerable<ScheduleConstraint> GetScheduleConstraints();

		/// <summary>
		/// Retrieves a Schedule Constraint with the given id
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		ScheduleConstraint GetScheduleConstraint(int id);

		/// <summary>
		/// Inserts or updates the supplied Schedule Constraint
		/// </summary>
		/// <param name="constraint"></param>
		/// <returns>The Schedule Constraint Id</returns>
		int AddOrUpdateScheduleConstraint(ScheduleConstraint constraint);

		/// <summary>
		/// Deletes a Schedule Constraint with the given id
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		bool DeleteScheduleConstraint(int id);
    }
}
