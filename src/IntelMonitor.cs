using System;
using System.Linq;
using Analyzer;
using System.ServiceProcess;
using System.Diagnostics;
using System.IO;

namespace IntelMonitor
{
    public class IntelMonitor
    {
        /// <summary>
        /// Checks if Collector is running.
        /// </summary>
        /// <returns>
        /// Returns a Boolean value with the result of checking
        /// if Collector is running.
        /// </returns>
        public static bool IsCollectorRunning()
        {
            controller objcontroller = new controller();
            ServiceControllerStatus objcontrollerstatus;
            // The return value is ignored: on failure the status is 0, which is not Running, so
            // the result is false.
            objcontroller.status(out objcontrollerstatus);

            if (objcontrollerstatus == ServiceControllerStatus.Running)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Changes the Collector's state (running or removed).
        /// </summary>
        /// <returns>
        /// Returns a Boolean value with the result of changing
        /// Collector's state.
        /// </returns>
        public static bool ToggleCollector(bool onOrOff)
        {
            bool result = false;

            controller objcontroller = new controller();
            ServiceControllerStatus objcontrollerstatus;
            bool success = objcontroller.status(out objcontrollerstatus);

            //False to remove Collector from startup.
            if (success)
            {
                // Only a Running service is stopped. Pending, paused or already stopped states
                // leave result false.
                if (!onOrOff && objcontrollerstatus == ServiceControllerStatus.Running)
                {
                    // Both commands run even if the first fails. Result is true only when both
                    // exit with 0.
                    LaunchProgram("net", "stop SampleCollector", "", true, out int stopped);
                    LaunchProgram("sc", "config SampleCollector start= disabled", "", true, out int configured);
                    result = stopped == 0 && configured == 0;
                }

                // Only a Stopped service is started. Startup is set back to delayed-auto before
                // the start.
                if (onOrOff && objcontrollerstatus == ServiceControllerStatus.Stopped)
                {
                    LaunchProgram("sc", "config SampleCollector start= delayed-auto", "", true, out int configured);
                    LaunchProgram("net", "start SampleCollector", "", true, out int started);
                    result = configured == 0 && started == 0;
                }
            }

            return result;
        }

        /// <summary>
        /// Starts a new process. The new process is the file specified in the
        /// command parameter.
        /// </summary>
        /// <returns>
        /// Returns a string object which may have the standard output of the 
        /// process.
        /// Its exit code is given in exitCode (-1 if it did not run).
        /// </returns>
        internal static string LaunchProgram(string command, string cmdLine,
            string startupPath, bool waitForWindow, out int exitCode)
        {
            string stdOut = string.Empty;
            // Stays -1 when the process cannot start, because the catch below swallows every
            // exception.
            exitCode = -1;

            try
            {

                using (Process process = new Process())
                {
                    ProcessStartInfo pStartInfo = new ProcessStartInfo(command);

                    //Working directory.
                    pStartInfo.WorkingDirectory = string.IsNullOrEmpty(startupPath) ?
                        Directory.GetCurrentDirectory() : startupPath;

                    //Command to launch.
                    pStartInfo.Arguments = cmdLine;
                    // Standard output can only be redirected without the shell.
                    pStartInfo.UseShellExecute = false;
                    pStartInfo.RedirectStandardOutput = true;
                    pStartInfo.CreateNoWindow = true;
                    pStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    process.StartInfo = pStartInfo;

                    process.Start();

                    //If the caller cares about the process running to completion.
                    if (waitForWindow)
                        process.WaitForExit();

                    stdOut = process.StandardOutput.ReadToEnd();
                    // When not waiting, ExitCode throws if the process has not exited yet. The
                    // catch then leaves exitCode at -1 while stdOut keeps its text.
                    exitCode = process.ExitCode;

                }

            }
            catch
            {
            }
            // Empty on any failure, which status reads as "no state".
            return stdOut;
        }
    }
}
