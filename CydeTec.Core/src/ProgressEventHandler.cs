namespace CydeTec.Core
{
    /// <summary>
    /// Handles a progress report; e carries the percentage done and a detail text.
    /// </summary>
    public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
}
