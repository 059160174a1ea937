/*
 * Accepts actions of the listed types without any checks. Validate always returns true with a null
 * message. It is picked up through SupportedTypes like every other validator.
 */
using CydeTec.Model.Actions.ActionData;
using System.Collections.Generic;

namespace CydeTec.Model.Actions.Validation
{
    public class NotRequiredActionValidator : IActionValidator
    {
        /// <summary>
        /// Markup is not listed here; MarkupActionValidator declares it. ActionValidatorFactory
        /// would throw if two validators passed to it claimed the same type.
        /// </summary>
        private readonly ICollection<ActionType> _supportedTypes = new List<ActionType>
        {
            ActionType.Delete,
            ActionType.Move,
            ActionType.DeleteDuplicate,
            ActionType.IgnoreDuplicate,
            ActionType.Migrate,
            ActionType.UpdateMetadata,
            ActionType.FileListExport,
            ActionType.FileList,
            ActionType.DataTable,
            ActionType.DataTableExport,
            ActionType.ContainerList,
            ActionType.ContainerListExport
        };

        public IEnumerable<ActionType> SupportedTypes
        {
            get { return _supportedTypes; }
        }

        public bool Validate(IActionData actionData, out string message)
        {
            message = null;
            return true;
        }
    }
}
