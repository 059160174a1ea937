/*
 * Writes the output of a custom query into a caller-supplied stream.
 */
using CydeTec.Model.Reporting;
using System.IO;

namespace CydeTec.Model.IO
{
    public interface ICustomQueryExportWriter
    {
        void WriteOutput(CustomQuery sqlQuery, Stream outputStream);
    }
}
