using System;
using System.Text;
using System.Text.RegularExpressions;

namespace CydeTec.Core.StringUtils
{
	/// <summary>
	/// This static class is used to quickly parse URIs.
	/// </summary>
	public static class UriString
	{
		/// <summary>
		/// Untuk mengecek apakah string adalah extension yang valid
		/// </summary>
		/// <remarks>
		/// Untuk menghindari penulisan string yang memiliki special character
		/// seperti &lt;,&gt;,:,"...
		/// </remarks>
		public static bool IsValidExtension(string input)
		{
			// Requires a leading dot and exactly one dot, e.g. ".txt" passes while "txt" and
			// ".tar.gz" fail.
			return (!string.IsNullOrEmpty(input) && _extensionPattern.IsMatch(input) &&
					!_invalidCharacterPattern.IsMatch(input));
		}

		private static readonly Regex _extensionPattern = new Regex(@"^\.[^\.]+$", RegexOptions.Compiled);
		private static readonly Regex _invalidCharacterPattern = new Regex(@"[\*<>\"":\|\?\\\/]", RegexOptions.Compiled);

		public static bool IsValidUri(string input)
		{
			if (string.IsNullOrEmpty(input))
				return false;

			try
			{
				// Only the parse result matters; relative strings fail because this constructor
				// expects an absolute address.
				Uri uri = new Uri(input);
				return true;
			}
			catch (UriFormatException)
			{
				return false;
			}
		}

		public static string ParentUri(string uri)
		{
			uri = RemoveTrailingSlash(uri); //remove trailing slash
			if (uri.Length > 0)
			{
				// Don't just search for the lastIndexOf('/'), consider the
				// entire program URL may contains (2 or more) fragment separator too.
				// Program links with only one fragment separator has no roles here,
				// I'm just not sure if Delphi TIdURI class supports 2 or more separators.
				int fsLastPos = uri.LastIndexOf("#"); //fragment separator
				// A '#' counts as a separator like '/', whichever comes last wins.
				int slLastPos = uri.LastIndexOf('/'); //slash
				slLastPos = Math.Max(slLastPos, fsLastPos); //find the uri's parent fragment!
				if (slLastPos > -1)
					//if fragment exist then take one less unit string, General case slash use it
				{
					// When the last separator is '#', the '#' is kept so "a.zip#doc" gives
					// "a.zip#"; otherwise the slash is kept, so "a/b/c" gives "a/b/".
					uri = (fsLastPos == slLastPos)
						? uri.Substring(0, slLastPos) + "#"
						: uri.Substring(0, slLastPos + 1);
				}
			}
			return uri;
		}

		/// <summary>
		/// A method to get the file part of the URL.
		/// </summary>
		public static string ResourceFileName(this string uri)
		{
			uri = RemoveTrailingSlash(uri);
			string result = null;

			// Strips one trailing separator first, so "a/b/" yields "b"; no separator yields an
			// empty string.
			int hPos = uri.LastIndexOf("#");
			int sPos = uri.LastIndexOf('/');
			sPos = Math.Max(sPos, hPos);
			if (-1 != sPos)
			{
				result = uri.Substring(sPos + 1);
			}
			else
			{
				result = string.Empty;
			}

			return result;
		}

		/// <summary>
		/// A method to get the decoded file part of the URL.
		/// </summary>
		public static string DecodedResourceFileName(string uri)
		{
			UriDecoder decoder = new UriDecoder();	
			string result = null;

			// Unlike ResourceFileName, no trailing separator is stripped and null is returned when
			// no separator exists.
			int pos = uri.LastIndexOfAny(new char[]{'/','#'});
			if (-1 != pos)
			{
				result = uri.Substring(pos + 1);
				result = decoder.Decode(result);
			}

			return result;
		}

		private static string RemoveTrailingSlash(string uri)
		{
			// Removes only a single trailing '/' or '#'.
			if (uri.Length > 0 && uri.LastIndexOfAny(new char[] {'/', '#'}) == uri.Length - 1)
				//if last char is a slash or # then remove the char
			{
				uri = uri.Remove(uri.Length - 1); //trailing slash
			}

			return uri;
		}

		/// <summary>
		/// Used by Decode(& Encode) methods for concurent decoding...
		/// </summary>
		private static UriDecoder uriDecoder;

		/// <summary>
		/// Used by Decode(& Encode) methods for concurent decoding...
		/// </summary>
		private static object key = new object();

		private static UriDecoder Decoder
		{
			get
			{
				// Two threads can both build a decoder; the last assignment wins, which is
				// harmless since decoders are interchangeable.
				if (uriDecoder == null)
				{
					// The lock statement acquires the mutual-exclusion lock
					// for a given object, executes a statement block, and then releases the lock.
					// While a lock is held, the thread that holds the lock can
					// again acquire and release the lock. Any other thread is blocked
					// from acquiring the lock until the lock is released.
					lock (key)
					{
						uriDecoder = new UriDecoder();
					}
				}
				return uriDecoder;
			}
		}

		public static string Decode(this string original)
		{
			return Decode(original, false);
		}

		/// <summary>
		/// Return a decoded path (utf-8 char appear as UTF-8 chars)
		/// </summary>
		public static string Decode(this string original, bool removeProtocol)
		{
			// The protocol-removing path also turns file addresses into backslash paths.
			if (removeProtocol)
			{
				return Decoder.FullDecode(original);
			}
			else
			{
				return Decoder.Decode(original);
			}
		}

		public static string Encode(string original)
		{
			return ANUri.ANAbsoluteUri(new Uri(original));
		}

		public static string Encode(string original, Encoding inputEnc)
		{
			return ANUri.ANAbsoluteUri(new Uri(original), inputEnc);
		}
	}
}
