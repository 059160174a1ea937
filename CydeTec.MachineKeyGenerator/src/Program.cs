/*
 * Prints a SHA256-derived machine key for each host name passed as an argument, or for the local
 * machine name when there are none, then waits for a key press.
 */
using System;
using System.Collections.Generic;
using CydeTec.Core.Hashing;

namespace CydeTec.MachineKeyGenerator
{
    class Program
    {
        static void Main(string[] args)
        {
            var queue = new Queue<string>();
            if (args.Length == 0)
            {
                queue.Enqueue(Environment.MachineName);
            }
            else
            {
                // Empty arguments are skipped, so if every argument is empty no key is printed and
                // the machine name is not used either.
                foreach (string hostname in args)
                {
                    if (!string.IsNullOrEmpty(hostname))
                    {
                        queue.Enqueue(hostname);
                    }
                }
            }

            while (queue.Count > 0)
            {
                PrintHash(queue.Dequeue());
            }

            Console.WriteLine("Press any key to exit...");
            Console.ReadKey();
        }

        private static void PrintHash(string name)
        {
            Console.WriteLine($"Generating SHA256 hash for hostname '{name}'");
            var hasher = HasherFactory.Create(HashAlgorithms.Sha256);
            // Lower-casing first makes "HOST" and "host" produce the same key.
            var data = hasher.ComputeHashFromString(name.ToLower());

            var hexString = data.ToShortHexString(4).ToUpper();
            Console.WriteLine($"Machine Key: \n{hexString}");
        }
    }
}
