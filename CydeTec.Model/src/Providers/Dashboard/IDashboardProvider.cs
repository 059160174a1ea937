using CydeTec.Model.Dashboard;
using System.Collections.Generic;

namespace CydeTec.Model.Providers.Dashboard
{
    /// <summary>
    /// Interface for a class that provides widgets, either default or user defined
    /// </summary>
    public interface IDashboardProvider
    {
        /// <summary>
        /// Loads all elements
        /// </summary>
        /// <returns>Collection of widget elements in order specified by order</returns>
        ICollection<IDashboardWidget> Load();

        /// <summary>
        /// Saves the whole widget set at once.
        /// </summary>
        void Save(ICollection<IDashboardWidget> widgets);
    }
}
