/*
 * Adds no behaviour to Exception; each of its three constructors passes its arguments unchanged to
 * the base.
 */
using System;

namespace CydeTec.Model.IO
{
	public class ImportException : Exception
	{
		public ImportException() : base()
		{
		}

		public ImportException(string message) : base(message)
		{
		}

		public ImportException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
