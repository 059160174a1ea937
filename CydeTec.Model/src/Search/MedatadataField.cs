/*
 * Name-value pair; the setters are private, so only the constructors assign, and the parameterless
 * one leaves both null.
 */
namespace CydeTec.Model.Search
{
    public class MedatadataField 
    {
        public string Name { get; private set; }

        public string Value { get; private set; }

        public MedatadataField()
        { }

        public MedatadataField(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }
}
