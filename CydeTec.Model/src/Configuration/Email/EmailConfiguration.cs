/*
 * Entity mapped to the EmailConfiguration table that holds one mail server's connection and login
 * settings plus an active flag.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using CydeTec.Model.Configuration;

namespace CydeTec.Model.Configuration.Email
{
	[Table("EmailConfiguration")]
	public class EmailConfiguration
	{
		public int Id { get; set; }

		public string Host { get; set; }

		public int Port { get; set; }

		public bool EnableSsl { get; set; }

		public EmailServerType ServerType { get; set; }
		
		public string UserName { get; set; }

		public string Password { get; set; }

		public bool IsActive { get; set; }
	}
}
