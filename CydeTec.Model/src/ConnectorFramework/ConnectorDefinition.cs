/*
 * Describes a connector by its id, internal and display names, path and the licence it requires.
 * Every value comes from the constructor, and only RequiredLicense can be changed afterwards.
 */
using CydeTec.Model.Licensing;

namespace CydeTec.Model.ConnectorFramework
{
    public class ConnectorDefinition
    {
        public int Id { get; private set; }

        public string Name { get; private set; }

        public string UiName { get; private set; }

        public string Path { get; private set; }

        public Connector RequiredLicense { get; set; }

        public ConnectorDefinition(int id, string name, string uiName, string path, Connector requiredLicense)
        {
            Id = id;
            Name = name;
            UiName = uiName;
            Path = path;
            RequiredLicense = requiredLicense;
        }
    }
}
