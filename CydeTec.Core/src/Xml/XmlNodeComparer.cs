/*
 * Orders XML nodes by the text of their name attribute; a node without that attribute makes
 * Compare throw.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace CydeTec.Core.Xml
{
    public class XmlNodeComparer : IComparer<XmlNode>
    {
        public int Compare(XmlNode x, XmlNode y)
        {
            return String.Compare(x.Attributes["name"].Value, y.Attributes["name"].Value);
        }
    }
}
