/*
 * Starts a real smbd for one test class and tears it down afterwards. The constructor copies the
 * config and share folders into a fresh scratch folder, points the config at it, launches smbd in
 * the foreground and polls its TCP port until it accepts connections. Dispose stops smbd and the
 * helper whose pid file lands in the scratch state folder, then deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace CydeTec.NetworkDiscovery.Tests
{
    /// <summary>
    /// Runs Debian's smbd on 127.0.0.1 with the shipped Data/Smb/smb.conf and share folders, copied
    /// to a scratch folder, for the tests of one class; stops it (and the RPC helper it starts) after.
    /// </summary>
    public sealed class SmbServer : IDisposable
    {
        public const string Address = "127.0.0.1";
        private const int Port = 445;

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "smb-" + Guid.NewGuid().ToString("N"));
        private readonly Process _smbd;

        public SmbServer()
        {
            var source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Smb");
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                // Cutting off the source path and its separator keeps each file's relative layout
                // under the scratch folder.
                var target = Path.Combine(_folder, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }

            Directory.CreateDirectory(Path.Combine(_folder, "state"));
            var config = Path.Combine(_folder, "smb.conf");
            // Every @DIR@ becomes the scratch folder, so the server's paths, including the state
            // folder made above, lie inside it.
            File.WriteAllText(config, File.ReadAllText(config).Replace("@DIR@", _folder));

            var smbd = File.Exists("/usr/sbin/smbd") ? "/usr/sbin/smbd" : "smbd";
            _smbd = Process.Start(new ProcessStartInfo(smbd, $"-F -s \"{config}\"") { UseShellExecute = false });
            // Polls every 100 ms for about ten seconds; on timeout or early exit it cleans up
            // itself, since a throwing constructor leaves no object for the test runner to
            // dispose.
            for (var tries = 0; !Listening(); tries++)
            {
                if (tries == 100 || _smbd.HasExited)
                {
                    Dispose();
                    throw new InvalidOperationException($"smbd did not start on {Address}:{Port}");
                }

                Thread.Sleep(100);
            }
        }

        public void Dispose()
        {
            Stop(_smbd.HasExited ? null : _smbd.Id.ToString());
            _smbd.WaitForExit(5000);
            var helperPid = Path.Combine(_folder, "state", "samba-dcerpcd.pid");
            // The helper's pid file lives in the scratch folder, so it is read before the folder
            // is deleted.
            Stop(File.Exists(helperPid) ? File.ReadAllText(helperPid).Trim() : null);
            Directory.Delete(_folder, true);
        }

        private static bool Listening()
        {
            try
            {
                using (var client = new TcpClient())
                {
                    client.Connect(Address, Port);
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private static void Stop(string pid)
        {
            if (!string.IsNullOrEmpty(pid))
            {
                // WaitForExit waits for the kill command only, not for the signalled process.
                Process.Start("kill", "-TERM " + pid).WaitForExit();
            }
        }
    }
}
