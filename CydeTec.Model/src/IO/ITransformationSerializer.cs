/*
 * Converts transformation sets to and from a stream, as a paired serializer and deserializer.
 */
using CydeTec.Model.Actions.Transformation;
using System.Collections.Generic;
using System.IO;

namespace CydeTec.Model.IO
{
    public interface ITransformationSerializer
    {
        Stream Serialize(IEnumerable<TransformationSet> input);
        IEnumerable<TransformationSet> Deserialize(Stream input);
    }
}
