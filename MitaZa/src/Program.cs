/*
 * Acts as the entry point of a console updater that first makes sure it runs with administrator
 * rights, relaunching itself elevated through the Windows "runas" verb if needed. With the single
 * argument "launch" it hands control to Releases.Release.MainApp. With three or more arguments it
 * passes the first three to a Release and calls Update. Exceptions are printed, and the console
 * waits for a key press so the output can be read.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Principal;

namespace MitaZa
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {

                // check for admin rights
                if(!IsAdministrator())
                {
                    // If elevation fails, this returns and Main continues without admin rights.
                    KillAndRestart(args);
                }

                if(args.Length == 1)
                {
                    // ToLower makes the match case-insensitive. Any other single argument falls
                    // through and is rejected, because one argument is fewer than three.
                    if (args[0].ToLower() == "launch")
                    {
                        StartApp();
                        return;
                    }
                }

                // update app
                if (args.Length < 3)
                    Console.WriteLine("Invalid update command.");
                else
                    UpdateApp(args[0], args[1], args[2]);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                // Waits for a key press so the error stays visible before the process exits with
                // code 0.
                Console.ReadKey();
                Environment.Exit(0);
            }
        }

        // start the releases
        static void StartApp()
        {
            Console.WriteLine("Checking for updated files.. Please wait.");
            // All three constructor values are null, because the launch path only calls MainApp.
            Releases.Release release = new Releases.Release(null, null, null);
            release.MainApp();
        }

        // updates an app
        static void UpdateApp(string versionCheck, string releaseSource, string caller)
        {
            try
            {
                Console.WriteLine("Downloading update.. please wait.");
                Releases.Release release = new Releases.Release(versionCheck, releaseSource, caller);
                release.Update();
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex);
            }

            // Waits for Enter whether the update succeeded or threw, so the output can be read.
            Console.ReadLine();
        }

        static void KillAndRestart(string[] args)
        {
            try
            {
                // get file path
                var exeLocation = Assembly.GetExecutingAssembly().Location;
                var exeFolder   = new FileInfo(exeLocation).DirectoryName;

                // UseShellExecute with Verb "runas" restarts this same executable elevated. Each
                // argument is re-quoted so that values containing spaces survive being joined.
                var p = new ProcessStartInfo()
                {
                    UseShellExecute  = true,
                    WorkingDirectory = exeFolder,
                    FileName         = exeLocation,
                    Verb             = "runas",
                    Arguments        = string.Join(" ", Array.ConvertAll(args, Releases.Release.QuoteArgument))
                };

                try
                {
                    Process.Start(p);
                    Console.WriteLine("Successfully elevated!");
                    // Exits only after Process.Start returns, leaving the arguments to the
                    // elevated copy.
                    Environment.Exit(0);
                }
                catch(Exception)
                {
                    Console.WriteLine("Failed to elevate.");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        public static bool IsAdministrator()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
