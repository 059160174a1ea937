/*
 * Three Build overloads create AnalysisType instances after Guard checks on id and, where given,
 * name; description is not checked and may be null.
 */
using System.Collections.Generic;
using CydeTec.Core;
using CydeTec.Model.Configuration;

namespace CydeTec.Model.Analysis
{
    public static class AnalysisTypeBuilder
    {
        public static AnalysisType Build(short id)
        {
            Guard.ArgumentNotGreaterThanZero(id, "id");

            return new AnalysisType { Id = id };
        }

        public static AnalysisType Build(short id, string name, string description)
        {
            Guard.ArgumentNotGreaterThanZero(id, "id");
            Guard.ArgumentNullOrEmpty(name, "name");

            return new AnalysisType { Id = id, Name = name, Description = description };
        }

        public static AnalysisType Build(short id, string name, string description, IEnumerable<SystemSetting> options)
        {
            Guard.ArgumentNotGreaterThanZero(id, "id");
            Guard.ArgumentNullOrEmpty(name, "name");

            // Options goes through the AnalysisType setter, so a null sequence gives no settings
            // and duplicate keys throw.
            return new AnalysisType { Id = id, Name = name, Description = description, Options = options };
        }
    }
}
