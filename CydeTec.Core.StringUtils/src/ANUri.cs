using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using CydeTec.Core.StringUtils.Properties;

namespace CydeTec.Core.StringUtils
{
    /// <summary>
    /// Utility class to build and convert Uri strings
    /// </summary>
    public static class ANUri
    {
        /// <summary>
        /// Code page 65001 is UTF-8, so this is the encoding that percent-encoded browser bytes are
        /// read with.
        /// </summary>
        private static readonly Encoding _utf8Enc = Encoding.GetEncoding(65001);
        /// <summary>
        /// The target encoding comes from configuration. When it is UTF-8, the public conversions
        /// leave UTF-8 sequences untouched.
        /// </summary>
        private static readonly Encoding _altEnc = Encoding.GetEncoding(Settings.Default.alternativeEncoding);
        private const RegexOptions rOpts = RegexOptions.IgnoreCase;
        /// <summary>
        /// Matches any character outside printable ASCII (space to tilde), so tabs and newlines
        /// count as extended too.
        /// </summary>
        private static readonly Regex IdentifyUtf8InString = new Regex("([^\x20-\x7E])", rOpts);
        /// <summary>
        /// A lead byte %C0-%FF followed by one or more continuation bytes %80-%BF, i.e. one
        /// multi-byte UTF-8 character. Each continuation is a separate capture of group 2.
        /// </summary>
        private static readonly Regex IdentifyUtf8EncodedUri = new Regex("%([C-F][0-9A-F])(?:%([8-9A-B][0-9A-F]))+", rOpts);
        /// <summary>
        /// Cached as a delegate so each Replace call does not allocate a new one.
        /// </summary>
        private static readonly MatchEvaluator _replacer = Replacer;

        /// <summary>
        /// The .NET framework implements its own checks for the validity of a Uri string. This can be problematic when we
        /// move to port 443 to support encrypted single sk sign on as the validity check is against encoding .. which doesn't
        /// support mixing while we can.
        /// </summary>
        /// <param name="enable"></param>
        public static void SetIriParsingForFilePaths(bool enable)
        {
            // Get the type of the UriParser
            MethodInfo parserInstanceGetter = typeof (UriParser)
                .GetMethod("GetSyntax", BindingFlags.Static | BindingFlags.NonPublic);
            FieldInfo flags = typeof (UriParser)
                .GetField("m_Flags", BindingFlags.Instance | BindingFlags.NonPublic);
            if (parserInstanceGetter == null || flags == null)
                return;

            foreach (string scheme in new[] {"file"})
            {
                // GetSyntax returns the shared parser registered for the scheme, so changing its
                // flags affects every file Uri parsed afterwards in the process.
                UriParser parseInstance = (UriParser) parserInstanceGetter.Invoke(null, new object[] {scheme});
                if (parseInstance == null)
                    continue;

                // The flag bit is only written when its state actually changes, so repeated calls
                // with the same argument do nothing.
                int curValue = (int) flags.GetValue(parseInstance);
                if (enable)
                {
                    if ((curValue & /*UriSyntaxFlags.AllowIriParsing*/0x10000000) == /*none*/0x0)
                    {
                        flags.SetValue(parseInstance, curValue |/*UriSyntaxFlags.AllowIriParsing*/0x10000000);
                    }
                }
                else
                {
                    if ((curValue & /*UriSyntaxFlags.AllowIriParsing*/0x10000000) != /*none*/0x0)
                    {
                        flags.SetValue(parseInstance, curValue & ~/*UriSyntaxFlags.AllowIriParsing*/0x10000000);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces an RE escape sequence representing utf8 characters with a replacement string that
        /// contains the corresponding ascii escape sequences. 
        /// </summary>
        /// <param name="m">A match containing a value representing utf8 characters</param>
        /// <returns>the corresponding ascii characters.</returns>
        private static string Replacer(Match m)
        {
            return Replacer(m, _utf8Enc, _altEnc);
        }

        /// <summary>
        /// Replaces an RE escape sequence representing multi byte encoded characters with a replacement string that
        /// contains the escape sequences claculated using the passed encodings. 
        /// </summary>
        /// <param name="m">A match containing a value representing multi byte encoded characters</param>
        /// <param name="inputEnc">the encoding that produces the multi byte input. Encoding.UTF8, for example, 
        ///            uses between 1 and 3 bytes to represent a character.</param>
        /// <param name="outputEnc">the encoding that produces the multi byte ouput.</param>
        /// <returns>a string containing the ouput corresponding ascii characters.</returns>
        private static string Replacer(Match m, Encoding inputEnc, Encoding outputEnc)
        {
            //get the top byte of the match
            if (m.Groups[2].Captures.Count > 3)
            {
                // Three continuation bytes plus the lead make four bytes, the longest UTF-8
                // sequence and the size of the buffer below.
                throw new ArgumentException("UTF 8 sequences longer than 4 bytes are not supported.");
            }
            // Unused trailing slots stay zero, so a shorter match decodes as its character
            // followed by NULs, which the loop below stops at.
            byte[] arr = new byte[4];
            //the first byte of the match is always present
            arr[0] = byte.Parse(m.Groups[1].Value, NumberStyles.AllowHexSpecifier);

            //the following bytes are present if there's an entry in the %hh%hh group
            for (int i = 0; i < m.Groups[2].Captures.Count; i++)
             {
                 // Captures fill the slots in order after the lead byte, e.g. %E1%BB%83 gives E1,
                 // BB, 83.
                 arr[i+1] = byte.Parse(m.Groups[2].Captures[i].Value, NumberStyles.AllowHexSpecifier);
             }

            //convert the UTF8 encoded characters into a string
            string utf8 = inputEnc.GetString(arr);

            StringBuilder sb = new StringBuilder();
            // get the bytes and loop through until a zero value (or the main loop finishes)
            foreach (byte b in outputEnc.GetBytes(utf8))
            {
                // A zero byte is the padding NUL from the fixed buffer, so output stops there.
                // Bytes after it are dropped.
                if (b <= 0) break;
                // Format "X" gives no leading zero, so a byte below 0x10 comes out as one hex
                // digit, e.g. %A rather than %0A.
                sb.Append(string.Format("%{0}", b.ToString("X")));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Construct a Uri from a string. If there is an instance of .zip in the string and there is
        /// trailing path after the .zip then the Uri will be created with a url containing a fragment
        /// referencing a path within the zip.
        /// </summary>
        /// <remarks>Design note: this function is a candidate for replacement by a VirtualPath related to a new
        /// FileWrapper class. Fragments referring to paths within a zip file have the same semantics as
        /// SubWorkspaces</remarks>
        /// <param name="filename">path to the file.</param>
        /// <returns>a Uri to the supplied path.</returns>
        public static Uri ConstructUriWithZipCheck(string filename)
        {
            Uri uri;
            // Only a backslash after ".zip" counts, and the match is case-sensitive, so "a.ZIP\b"
            // or "a.zip/b" become a plain Uri.
            int ind = filename.IndexOf(".zip\\");
            if ( ind != -1)
            {
                // Keeps ".zip" in the archive name. Adding 5 also skips the backslash, e.g.
                // "C:\a.zip\d\e.txt" gives "C:\a.zip" and "d\e.txt".
                string zipName = filename.Substring(0, ind + 4);
                string zipLocalPath = filename.Substring(ind + 5);
                uri = new Uri(zipName);
                uri = new Uri(string.Format("{0}#{1}", uri.ANAbsoluteUri(), zipLocalPath.Replace('\\', '/')));
            }
            else
            {
                uri = new Uri(filename);
            }
            return uri;
        }

        /// <summary>
        /// Encode a Uri such that each character is guaranteed to be percent encoded.
        /// 
        /// E.g <see cref="System.Uri.AbsolutePath"/> of
        /// file:///D:/Documents%20and%20Settings/myUsername/Desktop/New%20Folder/%23%23%20Thời%20Khóa%20Biểu.txt
        /// Returns file:///D%3a/Documents%20and%20Settings/myUsername/Desktop/New%20Folder/%23%23%20Th%cc%9dsi%203043%20Kh%c3%b3a+Bi%e1%bb%83u.txt
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        public static string ANAbsoluteUri(this Uri uri)
        {
            string uriString = uri.AbsoluteUri;
            // The rewrite only happens when the configured encoding is not UTF-8. Otherwise
            // AbsoluteUri is returned unchanged.
            if (IdentifyUtf8EncodedUri.IsMatch(uriString) && _altEnc != Encoding.UTF8)
            {
                //we have utf8 encoded characters in the (browsers) encoded Uri and we're _not_ running in utf8
                //mode so we need to rationalise this down to a single byte encoding because any multi byte
                //encoding will be subsequently mangled: utf8 -> 'alternative encoding' -> utf8
                uriString = IdentifyUtf8EncodedUri.Replace(uriString, _replacer);
            }
            return uriString; 
        }

        public static string ANAbsoluteUriEx(this Uri uri)
        {
            // UNC paths are rebuilt with five slashes so the host survives the later decode as a
            // leading double separator.
            string uriString = GetAnUri(uri);

            if (IdentifyUtf8EncodedUri.IsMatch(uriString))
            {
                //encoding check - we have utf8 encoded characters in the (browsers) encoded Uri 
                // decode; an absolute Uri carries spaces as %20, so a '+' stays a '+'.
                uriString = Uri.UnescapeDataString(uriString);
            }
            // Apostrophes are re-escaped after decoding, so the result still never contains a raw
            // quote.
            uriString = uriString.Replace("'", "%27");
            return uriString;
        }

        /// <summary>
        /// Build an absolute Uri string, transforming multi byte encoded characters into multiple instances
        /// of single byte encoded characters.
        /// 
        /// E.g file:///D:/Documents%20and%20Settings/myUsername/Desktop/New%20Folder/%23%23%20Thời%20Khóa%20Biểu.txt
        ///            becomes
        ///     file:///D%3a/Documents%20and%20Settings/myUsername/Desktop/New%20Folder/%23%23%20Th%c3%7f/%c3%1d/%c3%1d/sk%c3%b3a%20Bi%c3%7f/u.txt
        /// </summary>
        /// <param name="uri">the URI to convert</param>
        /// <param name="inputEnc">the encoding that produces the multi byte input. Encoding.UTF8, for example, 
        ///            uses between 1 and 3 bytes to represent a character.</param>
        /// <returns>a string representing the conversion.</returns>
        public static string ANAbsoluteUri(this Uri uri, Encoding inputEnc)
        {
            string uriString = uri.AbsoluteUri;
            // Unless this returns early, each multi-byte sequence is converted below as a whole;
            // single escapes such as %20 are left as they are.
            if (IdentifyUtf8EncodedUri.IsMatch(uriString) && _altEnc == Encoding.UTF8)
            {
                //we have utf8 encoded characters in the (browsers) encoded Uri and we are running in utf8
                //mode so we shouldn't have to do any conversion.
                return uriString;
            }

            // This overload takes the input encoding from the caller, while the output is still
            // the configured alternative encoding.
            MatchEvaluator replacer = m => Replacer(m, inputEnc, _altEnc);
            //encoding check - we have multi byte encoded characters in the (browsers) encoded Uri
            //so we need to rationalise this down to a single byte encoding because any multi byte
            //encoding will be subsequently mangled in a case like: utf8 -> 'alternative encoding' -> utf8

            uriString = IdentifyUtf8EncodedUri.Replace(uriString, replacer);
            return uriString;
        }

        /// <summary>
        /// Build an absolute Uri string, transforming multi byte encoded characters into multiple instances
        /// of single byte encoded characters.
        /// 
        /// E.g file:///D:/Documents%20and%20Settings/myUsername/Desktop/New%20Folder/%23%23%20Thời%20Khóa%20Biểu.txt
        ///            becomes
        ///     file:///D%3a/Documents%20and%20Settings/myUsername/Desktop/New%20Folder/%23%23%20Th%c3%7f/%c3%1d/%c3%1d/sk%c3%b3a%20Bi%c3%7f/u.txt
        /// </summary>
        /// <param name="uri">the URI to convert</param>
        /// <param name="inputEnc">the encoding that produces the multi byte input. Encoding.UTF8, for example, 
        ///            uses between 1 and 3 bytes to represent a character.</param>
        /// <returns>a string representing the conversion.</returns>
        public static string ANAbsoluteUriEx(this Uri uri, Encoding inputEnc)
        {
            string uriString = GetAnUri(uri);

            if (IdentifyUtf8EncodedUri.IsMatch(uriString) && _altEnc == Encoding.UTF8)
            {
                //we have utf8 encoded characters in the (browsers) encoded Uri and we are running in utf8
                //mode so we shouldn't have to do any conversion.
                return uriString;
            }

            MatchEvaluator replacer = m => Replacer(m, inputEnc, _altEnc);

            //encoding check - we have multi byte encoded characters in the (browsers) encoded Uri
            //so we need to rationalise this down to a single byte encoding because any multi byte
            //encoding will be subsequently mangled in a case like: utf8 -> 'alternative encoding' -> utf8
            uriString = IdentifyUtf8EncodedUri.Replace(uriString, replacer);

            return uriString;
        }

        /// <summary>
        /// Creates an ACE UNC path from an absolute URI.
        /// </summary>
        /// <param name="uri">the absolute URI</param>
        /// <returns>the UNC path</returns>
        public static string ANUncPath(this Uri uri)
        {
            // UriDecoder is applied to the UNC-aware string, so a UNC Uri yields a path starting
            // with double separators.
            return new UriDecoder().FullDecode(ANAbsoluteUriEx(uri));
        }

        private static string GetAnUri(Uri uri)
        {
            if (!uri.IsUnc)
            {
                return uri.AbsoluteUri;
            }
            return "file://///" + uri.Host + uri.AbsolutePath + uri.Fragment;
        }

        /// <summary>
        /// Allows you to determine whether a Uri contains utf8 encoded extended characters.
        /// </summary>
        /// <param name="suspect">the Uri to test</param>
        /// <returns>true if there are extended characters</returns>
        public static bool IsUtf8ExtendedCharacterPresent(string suspect)
        {
            return IdentifyUtf8InString.IsMatch(suspect);
        }
    }
}
