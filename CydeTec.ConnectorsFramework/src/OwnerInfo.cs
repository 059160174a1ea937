/*
 * Identifies the owner of a resource; it adds nothing to UserInfo.
 */
namespace CydeTec.ConnectorsFramework
{
    public class OwnerInfo : UserInfo
    {
        public OwnerInfo(string id, string name, bool isGroup) 
            : base(id, name, isGroup)
        {
        }
    }
}
