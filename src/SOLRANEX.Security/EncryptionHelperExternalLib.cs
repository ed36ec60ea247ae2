using System.Diagnostics;
using System.IO;
using System.Linq;

namespace SOLRANEX.Security
{
    /// <summary>Encryption done by a Java library: runs the jar with the JDK in the given folder and answers its output.</summary>
    public static class EncryptionHelperExternalLib
    {
        public static string EncryptionByExternalLib(string jarPath, string jdkFolderPath, string[] args)
        {
            var start = new ProcessStartInfo
            {
                FileName = Path.Combine(jdkFolderPath, "bin", "java"),
                Arguments = "-jar \"" + jarPath + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")),
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true
            };
            using (var process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output.TrimEnd('\r', '\n');
            }
        }
    }
}
