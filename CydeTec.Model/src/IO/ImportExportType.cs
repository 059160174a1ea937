/*
 * Names the file formats chosen by import and export writers: CSV, XLSX and XML.
 */
namespace CydeTec.Model.IO
{
    public enum ImportExportType
    {
        Csv,
        Xlsx,
        Xml
    }
}
