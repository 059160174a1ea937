/*
 * Abstract base for action settings: subclasses supply a display name and an options summary, and
 * may override GetActionType to remap the stored type. GetActionTypeName builds on that result.
 */
using CydeTec.Model.Reporting.SavedViews;
using CydeTec.Model.Topology;

namespace CydeTec.Model.Actions.Configurations
{
    public abstract class ActionConfiguration
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public virtual ActionType ActionType { get; set; }

        public abstract string GenerateName();
        public abstract string GetOptionsSummary();

        public virtual ActionType GetActionType()
        {
            return ActionType;
        }

        public virtual string GetActionTypeName()
        {
            return GetActionType().ToString();
        }

        /// <summary>
        /// Get and Set reach any public property by name through reflection. A misspelt name finds
        /// no property, and a wrong T fails at the cast.
        /// </summary>
        public T Get<T>(string propertyName)
        {
            return (T)GetType().GetProperty(propertyName).GetValue(this, null);
        }

        public void Set<T>(string propertyName, T value)
        {
            GetType().GetProperty(propertyName).SetValue(this, value, null);
        }
    }
}
