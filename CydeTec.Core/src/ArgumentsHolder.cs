/*
 * Parses command-line switches of the form /K:value into named values. RegisterMap links a
 * one-letter key to a name, Parse fills the values, and the indexer reads them by name, so
 * registration must come before parsing.
 */
using System;
using System.Collections.Generic;

namespace CydeTec.Core
{
    public class ArgumentsHolder
    {
        readonly IDictionary<char, string> _valuesMap =
            new Dictionary<char, string>();

        readonly IDictionary<string, string> _values =
               new Dictionary<string, string>();

        public ArgumentsHolder RegisterMap(char key, string value)
        {
            _valuesMap.Add(char.ToUpper(key), value);

            return this;
        }

        public ArgumentsHolder Parse(string[] args)
        {
            foreach (var arg in args)
            {
                if (arg.StartsWith("/"))
                {
                    // Index 1 is the key and the value starts at index 3, so /u:"bob" gives key U
                    // and value bob; index 2 is skipped whatever it holds.
                    string value = arg.Substring(3).Trim(new char[] { '"' });

                    char argKey = char.ToUpper(arg[1]);

                    // A switch whose key was never registered is dropped silently; a repeated
                    // registered key makes Add throw.
                    if (_valuesMap.ContainsKey(argKey))
                    {
                        _values.Add(_valuesMap[argKey], value);
                    }
                }
                else
                {
                    throw new ApplicationException("Incorrect format of command line parameters\n" + string.Join("_", args));
                }

            }

            return this;
        }

        public string this[string key]
        {
            get
            {
                string value = null;

                if (_values.ContainsKey(key))
                {
                    value = _values[key];
                }

                return value;
            }
        }
    }
}
