/*
 * Immutable identity of a user or group: its identifier, display name and a flag marking groups.
 */
namespace CydeTec.ConnectorsFramework
{
    public class UserInfo
    {
        public string Id { get; private set; }
        public string Name { get; private set; }
        public bool IsGroup { get; private set; }

        public UserInfo(string id, string name, bool isGroup)
        {
            Id = id;
            Name = name;
            IsGroup = isGroup;
        }
    }
}
