/*
 * Chooses one injected national identifier validator, either by assembly and class name or by
 * moniker. When no suitable match exists, it logs an error and returns a
 * NotFoundNationalIdentifierValidator instead of throwing or returning null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NLog;

namespace CydeTec.Model.MetaData.ValueConverters
{
    public class NationalIdentifierValidatorFactory : INationalIdentifierValidatorFactory
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        private readonly IEnumerable<INationalIdentifierValidator> _nationalIdentifierValidators;

        public NationalIdentifierValidatorFactory(IEnumerable<INationalIdentifierValidator>nationalIdentifierValidators)
        {
            _nationalIdentifierValidators = nationalIdentifierValidators;
        }

        public INationalIdentifierValidator Get(String assemblyName, String className)
        {
            // Requires exactly one match, so duplicates fall back to the not-found validator just
            // as an absence does.
            if (_nationalIdentifierValidators.Count(x => x.AssemblyName == assemblyName && x.ClassName == className) != 1)
            {
                Log.Error("Could not find National Identifier Assembly matching assembly name '" +assemblyName+ "' and class name '" + className+"'");
                return new NotFoundNationalIdentifierValidator();    
            }

            return
                _nationalIdentifierValidators.First(x => x.AssemblyName == assemblyName && x.ClassName == className);
        }
        public INationalIdentifierValidator Get(String subType)
        {
            // Unlike the name-based lookup, duplicates are allowed here, and the first match in
            // the injected order wins.
            if (_nationalIdentifierValidators.Any(x => x.ValidatorMoniker == subType))
            {
                return _nationalIdentifierValidators.First(x => x.ValidatorMoniker == subType);
            }

            Log.Error("Could not find National Identifier Assembly matching metadata subtype '" + subType + "'");
            return new NotFoundNationalIdentifierValidator();   
        }
    }
}
