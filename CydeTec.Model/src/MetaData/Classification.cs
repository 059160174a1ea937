/*
 * Plain data holder for a named classification with its count and a Taxonomy as its structure.
 */
using CydeTec.Model.Data.Taxonomy;

namespace CydeTec.Model.MetaData
{
    public class Classification
    {
        public int Id { get; set; }
        public int Count { get; set; }
        public string Name { get; set; }
        public Taxonomy ClassificationStructure { get; set; }
    }
}
