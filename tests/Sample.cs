/*
 * Runs the OpenLDAP command-line tools against a local server to count and change entries in the
 * sample directory, and gives each test a fresh data folder. NewDataFolder sets the shared static
 * CommonVariables.DataFolder, so the tests depend on running one at a time, which the assembly
 * attribute below enforces.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CommonLibrary;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>The sample domain of stubs/dc.sh, read and written with the OpenLDAP tools, and a data folder of the test's own.</summary>
    public static class Sample
    {
        public const string Base = "DC=sample,DC=test";

        public static string[] LdapTool(string tool, string args, string input = null, string bind = "-D Administrator@sample.test -w Passw0rd!")
        {
            var start = new ProcessStartInfo(tool, "-x -H ldap://localhost " + bind + " " + args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardInput = true,
            };
            using (var process = Process.Start(start))
            {
                if (input != null) process.StandardInput.Write(input);
                // Closing stdin even when there is no input lets a tool that reads stdin see end
                // of input instead of waiting.
                process.StandardInput.Close();
                // Reading all output before WaitForExit keeps a full pipe from blocking the tool.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output.Split('\n');
            }
        }

        /// <summary>The number of objects ldapsearch finds in the sample domain for the filter.</summary>
        public static int Count(string filter)
        {
            // The 1.1 attribute list asks for no attributes, so each match prints one dn: line,
            // and counting those lines gives the number of entries.
            return LdapTool("ldapsearch", "-LLL -b " + Base + " \"" + filter + "\" 1.1").Count(l => l.StartsWith("dn:"));
        }

        public static void Modify(string dn, string attribute, string value)
        {
            LdapTool("ldapmodify", string.Empty, "dn: " + dn + "\nchangetype: modify\nreplace: " + attribute + "\n" + attribute + ": " + value + "\n");
        }

        public static string NewDataFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "adtracker-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            CommonVariables.DataFolder = folder;
            return folder;
        }

        public static long FileTimeDaysAgo(int days)
        {
            return DateTime.UtcNow.AddDays(-days).ToFileTimeUtc();
        }
    }
}
