/*
 * Pairs a file id with a credential id; both are fixed by the constructor and read-only
 * afterwards.
 */
namespace CydeTec.Model.Actions
{
	public class ActionQueueEntity
	{

		public int FileId { get; private set; }
		public int CredentialId { get; private set; }

		public ActionQueueEntity(int fileId, int credentialId)
		{
			FileId = fileId;
			CredentialId = credentialId;
		}
	}
}
