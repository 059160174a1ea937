/*
 * Describes one outgoing message: alternative HTML and plain-text bodies, its recipients,
 * string-keyed attachments and a priority flag.
 */
using System.Collections.Generic;

namespace CydeTec.Model.Configuration.Email
{
	public class EmailMessageDefinition
	{
		public string Subject { get; set; }

		public string MessageBodyHtml { get; set; }

		public string MessageBodyPlain { get; set; }

		public IEnumerable<string> Recipients { get; set; }

		public Dictionary<string, string> Attachments { get; set; }

		public bool HighPriority { get; set; }
	}
}
