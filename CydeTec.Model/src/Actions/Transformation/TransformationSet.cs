/*
 * An ordered, named collection of transformations that refuses duplicates. It reports either how
 * many transformations it holds or a stored total.
 */
using CydeTec.Core;
using System.Collections.Generic;
using System.Linq;

namespace CydeTec.Model.Actions.Transformation
{
    public class TransformationSet
    {
        private readonly IList<Transformation> _transformations;
        private int _totalTransformations;

        public TransformationSet()
        {
            _transformations = new List<Transformation>();
        }

        public void AddTransformation(Transformation transformation)
        {
            // Contains uses Transformation.Equals, which treats overlapping transformations as
            // equal. So a transformation with the same action and values, whose target flags
            // include or are included in an existing one's, throws ANUserException.
            if (_transformations.Contains(transformation))
                throw new ANUserException(string.Format("Character mapping Set [{0}] contains duplicate mapping.", Name));

            _transformations.Add(transformation);
        }

        public int? Id { get; set; }
        public string Name { get; set; }

        public int TotalTransformations
        {
            // The stored total is used only while the list is empty. For example, a set built with
            // total 5 reports 5 until the first add, then 1.
            get { return _transformations.Any() ? _transformations.Count : _totalTransformations; }
            set { _totalTransformations = value; }
        }

        public IEnumerable<Transformation> Transformations { get { return _transformations; } }
    }
}
