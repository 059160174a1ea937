/*
 * Carries a progress percentage and detail text, fixed at construction.
 */
namespace CydeTec.Core
{
    public class ProgressEventArgs
    {
        public int Percent { get; private set; }

        public string Detail { get; private set; }

        public ProgressEventArgs(int pct, string detail)
        {
            Percent = pct;
            Detail = detail;
        }
    }
}
