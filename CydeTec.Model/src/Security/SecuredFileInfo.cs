/*
 * Holds a file's id, connector id, path and modified date exactly as passed to the constructor.
 * Private setters keep them fixed afterwards, and nothing is validated.
 */
using System;

namespace CydeTec.Model.Security
{
    public class SecuredFileInfo
    {
        public SecuredFileInfo(int id, int conid, string path, DateTime modifiedDate)
        {
            Id = id;
            ConnectorId = conid;
            Path = path;
            ModifiedDate = modifiedDate;
        }

        public int Id { get; private set; }

        public int ConnectorId { get; private set; }

        public string Path { get; private set; }

        public DateTime ModifiedDate { get; private set; }
    }
}
