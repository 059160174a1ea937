/*
 * HyperLink renders an anchor tag, adding a target attribute when one is set and wrapping the tag
 * in FormatString when one is given. Two links are equal when their paths match. HyperLinkBuilder
 * creates links from an XML element's attributes or from plain values. It requires text and a path
 * and accepts only format strings that contain {0}.
 */
using CydeTec.Core;
using System;
using System.Xml.Linq;

namespace CydeTec.Model.Dashboard
{
    public class HyperLink
    {
        public string Text { get; set; }
        public string Path { get; set; }
        public string Target { get; set; }
        public string FormatString { get; set; }

        public override string ToString()
        {
            string result;

            if (string.IsNullOrEmpty(Target))
            {
                result = $"<a href='{Path}'>{Text}</a>";
            }
            else
            {

                result = $"<a href='{Path}' target='{Target}'>{Text}</a>";
            }

            if (!string.IsNullOrEmpty(FormatString))
            {
                // Example: FormatString "See {0}." with Path /a and Text Home gives "See <a
                // href='/a'>Home</a>."
                result = string.Format(FormatString, result);
            }

            return result;
        }

        /// <summary>
        /// This matches Equals, which also compares Path only, so links that differ only in text or
        /// target count as equal.
        /// </summary>
        public override int GetHashCode()
        {
            return Path.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return obj is HyperLink && Equals(obj as HyperLink);
        }

        public bool Equals(HyperLink other)
        {
            return Path.Equals(other.Path);
        }
    }

    public static class HyperLinkBuilder
    {
        public static HyperLink Build(XElement element)
        {


            string text = element.Attribute("text").Value;
            string path = element.Attribute("path").Value;
            // Optional attributes become null when absent, which Build treats as having no format
            // and no target.
            string formatString = element.Attribute("formatString") == null ? null : element.Attribute("formatString").Value;
            string target = element.Attribute("target") == null ? null : element.Attribute("target").Value;

            return Build(text, path, formatString, target);
        }

        public static HyperLink Build(string text, string path, string formatString, string target)
        {
            Guard.ArgumentNullOrEmpty(text, nameof(text));
            Guard.ArgumentNullOrEmpty(path, nameof(path));
            if (!ValidFormatString(formatString))
            {
                throw new ArgumentException($"Format string is invalid [{formatString}]");
            }

            return new HyperLink
            {
                Text = text,
                Path = path,
                FormatString = formatString,
                Target = target
            };
        }

        private static bool ValidFormatString(string formatString)
        {
            if (string.IsNullOrEmpty(formatString))
            {
                return true;
            }

            // Example: "[{0}]" passes, while "{1}" or plain text fails and makes Build throw.
            if (formatString.IndexOf("{0}") < 0)
            {
                return false;
            }

            return true;
        }
    }
}
