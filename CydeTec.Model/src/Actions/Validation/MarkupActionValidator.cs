/*
 * Validates markup actions. Each markup value whose field is a rule field marked for markup with
 * an enforced data type must be accepted by the converter for that field's first rule. Otherwise
 * Validate returns false with a message naming the value, the field and the data type. Values of
 * any other field pass unchecked.
 */
using CydeTec.Core;
using CydeTec.Core.Utilities;
using CydeTec.Model.Actions.ActionData;
using CydeTec.Model.MetaData;
using CydeTec.Model.MetaData.ValueConverters;
using CydeTec.Model.Scheduling;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CydeTec.Model.Actions.Validation
{
    public class MarkupActionValidator : IActionValidator
    {
        private readonly IExtractionRuleValueConverterFactory _valueConverterFactory;

        public MarkupActionValidator(IExtractionRuleValueConverterFactory valueConverterFactory)
        {
            Guard.NotNull(() => valueConverterFactory, valueConverterFactory);

            _valueConverterFactory = valueConverterFactory;
        }

        private readonly ICollection<ActionType> _supportedTypes = new List<ActionType> { ActionType.Markup };

        public IEnumerable<ActionType> SupportedTypes
        {
            get { return _supportedTypes; }
        }

        public bool Validate(IActionData actionData, out string message)
        {
            Guard.NotNull(() => actionData, actionData);

            // Only MarkupReportActionData is accepted. Any other action data throws
            // ArgumentException instead of returning false.
            var markupData = actionData as MarkupReportActionData;

            if (markupData == null)
                throw new ArgumentException(string.Format("Unsupported action type: {0}", actionData.GetSummary(TaskType.Uninitialized)));

            message = null;

            // Reads the configuration's MarkupValues property by name through reflection. The
            // value must not be null, because it is enumerated next.
            var markupValues = markupData.Configuration.Get<IEnumerable<MetadataValue>>("MarkupValues");

            foreach (var value in markupValues)
            {
                var field = value.Field as RuleFieldDefinition;

                if (field != null && field.IsForMarkup && field.IsRuleDataTypeEnforced)
                {
                    // Only the first rule decides the data type, and a field without rules makes
                    // First throw.
                    var rule = field.Rules.First();

                    var converter = _valueConverterFactory.Get(rule);

                    if (!converter.IsValid(value.FieldValue))
                    {
                        message =
                            string.Format(
                                "Value: '{0}' is invalid for Field: '{1}' as it has enforced data type of '{2}'.",
                                          value.FieldValue, field.Name, rule.DataType.GetDescription());

                        // Stops at the first invalid value, so the message describes only that
                        // one.
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
