/*
 * Pairs a file property's Id and name as two plain strings.
 */
namespace CydeTec.IO.Metadata
{
    internal class SerializeableFileProperty
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }
}
