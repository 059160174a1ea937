/*
 * Checks that XmlNodeComparer orders elements by their name attribute alone, so equal names
 * compare as 0 whatever the other attributes are, and that Array.Sort with it puts elements in
 * name order.
 */
using System;
using System.Linq;
using System.Xml;
using CydeTec.Core.Xml;
using Xunit;

namespace CydeTec.Core.Tests
{
    public class XmlNodeComparerTests
    {
        private static XmlNode[] Nodes(string xml)
        {
            var document = new XmlDocument();
            document.LoadXml(xml);
            return document.DocumentElement.ChildNodes.Cast<XmlNode>().ToArray();
        }

        [Fact]
        public void NodesAreOrderedByTheirNameAttribute()
        {
            var nodes = Nodes("<r><f name='beta' v='1'/><f name='alpha'/><f name='beta' v='2'/></r>");
            var comparer = new XmlNodeComparer();

            // Both nodes are named beta but differ in v, and still compare equal.
            Assert.Equal(0, comparer.Compare(nodes[0], nodes[2]));
            Assert.True(comparer.Compare(nodes[1], nodes[0]) < 0);
            Assert.True(comparer.Compare(nodes[0], nodes[1]) > 0);
            Array.Sort(nodes, comparer);
            Assert.Equal(new[] { "alpha", "beta", "beta" }, nodes.Select(n => n.Attributes["name"].Value));
        }

        [Fact]
        public void NodeWithoutNameCannotBeCompared()
        {
            // The second element has no name attribute.
            var nodes = Nodes("<r><f name='a'/><f/></r>");

            Assert.Throws<NullReferenceException>(() => new XmlNodeComparer().Compare(nodes[0], nodes[1]));
        }
    }
}
