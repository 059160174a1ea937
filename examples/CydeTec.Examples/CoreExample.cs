using System;
using System.IO;
using System.Linq;
using CydeTec.Core;
using CydeTec.Core.Hashing;
using CydeTec.Core.IO;
using CydeTec.Core.IoC;
using Unity;

namespace CydeTec.Examples
{
    /// <summary>
    /// Core (003): parses a command line, zips the files of a folder, finds one entry in the zip
    /// and hashes it with a hasher registered through a registry and got from the service locator.
    /// <c>CydeTec.Examples.exe Core /I:folder /O:out.zip /F:entry-name [/A:MD5|SHA256]</c>
    /// </summary>
    public static class CoreExample
    {
        /// <summary>
        /// Registers the hasher the command line asks for.
        /// </summary>
        private class HashingRegistry : IRegistry
        {
            private readonly HashAlgorithms _algorithm;

            public HashingRegistry(HashAlgorithms algorithm)
            {
                _algorithm = algorithm;
            }

            public void Configure(IUnityContainer container)
            {
                container.RegisterInstance(HasherFactory.Create(_algorithm));
            }
        }

        public static void Run(string[] args)
        {
            ArgumentsHolder arguments;
            try
            {
                arguments = new ArgumentsHolder()
                    .RegisterMap('i', "input")
                    .RegisterMap('o', "zip")
                    .RegisterMap('f', "find")
                    .RegisterMap('a', "algorithm")
                    .Parse(args);
            }
            catch (ApplicationException e)
            {
                Console.WriteLine(e.Message);
                return;
            }

            if (arguments["input"] == null || arguments["zip"] == null || arguments["find"] == null)
            {
                Console.WriteLine("Usage: CydeTec.Examples.exe Core /I:folder /O:out.zip /F:entry-name [/A:MD5|SHA256]");
                return;
            }

            Console.WriteLine("Command line: input={0} zip={1} find={2} algorithm={3}",
                arguments["input"], arguments["zip"], arguments["find"], arguments["algorithm"] ?? "(default SHA256)");

            // Zip every file of the input folder, then look for the requested entry.
            var files = Directory.GetFiles(arguments["input"]).OrderBy(f => f)
                .Select(f => new FileDefinition(Path.GetFileName(f), f)).ToList();
            var entries = ZipHelper.WriteZipFile(arguments["zip"], files);
            Console.WriteLine("Wrote {0} ({1} entries: {2}, {3} bytes)", arguments["zip"], entries,
                string.Join(", ", files.Select(f => f.FileName)), new FileInfo(arguments["zip"]).Length);

            var found = ZipHelper.ContainsFile(arguments["zip"], arguments["find"]);
            Console.WriteLine("Contains {0}: {1}", arguments["find"], found);

            // The hasher is registered through a registry and resolved through the service locator.
            var algorithm = (HashAlgorithms)Enum.Parse(typeof(HashAlgorithms), arguments["algorithm"] ?? "SHA256", true);
            AppDomainContainerHelper.GetUnityContainer().AddRegistry(new HashingRegistry(algorithm));
            var hasher = ServiceLocator.Current.GetService<IHasher>();
            Console.WriteLine("Unregistered service resolves to: {0}", ServiceLocator.Current.TryGetService<IDisposable>() ?? (object)"null");

            if (!found)
            {
                return;
            }

            using (var entry = ZipHelper.ParseFileStream(arguments["zip"], arguments["find"]))
            {
                var content = new StreamReader(entry).ReadToEnd();
                Console.WriteLine("Entry {0}: {1} characters, first line \"{2}\"", arguments["find"], content.Length,
                    content.Split('\n')[0].TrimEnd('\r'));
                Console.WriteLine("{0} via service locator ({1}): {2}", algorithm, hasher.GetType().Name,
                    hasher.ComputeHashFromString(content).ToHexString());
            }
        }
    }
}
