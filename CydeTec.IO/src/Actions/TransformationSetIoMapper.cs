/*
 * Converts transformation sets between the model and their XML file form. Reading builds each
 * TransformationSet from its name and adds its transformations one at a time, while writing maps
 * each whole set in a single AutoMapper call. Both directions use AutoMapper's static Mapper, so
 * the matching type maps must be configured before either one runs. The file and each set are
 * expected to carry non-null lists.
 */
using System.Collections.Generic;
using System.Linq;
using CydeTec.Model.Actions.Transformation;
using AutoMapper;

namespace CydeTec.IO.Actions
{
    internal static class TransformationSetIoMapper
    {
        internal static IEnumerable<TransformationSet> Map(TransformationSetFile file)
        {
            // The result is materialized with ToList, so mapping happens here rather than later
            // when the caller enumerates it.
            return file.TransformationSets.Select(Map).ToList();
        }

        private static TransformationSet Map(TransformationSetIoData source)
        {
            var transformationSet = new TransformationSet
            {
                Name = source.Name
            };

            foreach (var transformationIoData in source.Transformations)
            {
                transformationSet.AddTransformation(Mapper.Map<TransformationIoData, Transformation>(transformationIoData));
            }

            return transformationSet;
        }

        internal static TransformationSetFile Map(IEnumerable<TransformationSet> sets)
        {
            return new TransformationSetFile
            {
                TransformationSets =
                    sets.Select(Mapper.Map<TransformationSet, TransformationSetIoData>).ToList()
            };
        }
    }

}
