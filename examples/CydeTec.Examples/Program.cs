using System;
using System.Linq;
using System.Reflection;

namespace CydeTec.Examples
{
    /// <summary>
    /// Runs the example named on the command line: <c>CydeTec.Examples.exe Core [args...]</c> calls
    /// <c>CoreExample.Run(args)</c>. Each library's example is one file, a class named
    /// <c>&lt;Name&gt;Example</c> with a static <c>Run(string[] args)</c>.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            var examples = typeof(Program).Assembly.GetTypes()
                .Where(t => t.Name.EndsWith("Example") && t.GetMethod("Run", BindingFlags.Public | BindingFlags.Static) != null)
                .ToDictionary(t => t.Name.Substring(0, t.Name.Length - "Example".Length), StringComparer.OrdinalIgnoreCase);

            if (args.Length == 0 || !examples.ContainsKey(args[0]))
            {
                Console.WriteLine("Usage: CydeTec.Examples.exe <example> [arguments]");
                Console.WriteLine("Examples: " + string.Join(", ", examples.Keys.OrderBy(k => k)));
                return 1;
            }

            examples[args[0]].GetMethod("Run", BindingFlags.Public | BindingFlags.Static)
                .Invoke(null, new object[] { args.Skip(1).ToArray() });
            return 0;
        }
    }
}
