/*
 * Fetches a saved view configuration by hash identifier and adds, updates or deletes one. Update
 * takes an isSnapshot flag that defaults to false.
 */
using CydeTec.Model.Reporting.SavedViews;

namespace CydeTec.Model.Services.Reporting
{
    public interface ISavedViewConfigurationService
    {
        SavedViewConfiguration GetByHash(HashIdentifier configurationHash);
        void Add(SavedViewConfiguration configuration);

        void Update(SavedViewConfiguration configuration, bool isSnapshot = false);

        void Delete(int id);
    }
}
