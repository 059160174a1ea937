using System;
using System.Text;

namespace CydeTec.Core.Logging
{
    public static class LoggingUtils
    {

        /// <summary>
        /// Prunes the stack trace.
        /// </summary>
        /// <param name="stackTrace">The stack trace.</param>
        /// <param name="nPrune">The n level to prune.</param>
        /// <returns></returns>
        public static string PruneStackTrace(string stackTrace, int nPrune)
        {
            var ret = new StringBuilder();
            // A null trace is treated as empty; blank lines are dropped before frames are counted.
            String[] temp = stackTrace?.Split(new []{Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries) ?? new string[0];
            // A trace with exactly nPrune lines gives an empty result through the loop, and a
            // shorter trace gives empty here.
            if (temp.Length < nPrune)
            {
                return String.Empty;
            }
            
            for (int i = nPrune; i < temp.Length; i++)
            {
                ret.AppendLine(temp[i]);
            }

            return ret.ToString();
        }
    }
}
