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
                if (!onOrOff && objcontrollerstatus == ServiceControllerStatus.Running)
                {
                    LaunchProgram("net", "stop SampleCollector", "", true);
                    LaunchProgram("sc", "config SampleCollector start= disabled", "", true);
                    result = true;
                }

                if (onOrOff && objcontrollerstatus == ServiceControllerStatus.Stopped)
                {
                    LaunchProgram("sc", "config SampleCollector start= delayed-auto", "", true);
                    LaunchProgram("net", "start SampleCollector", "", true);
                    result = true;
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
        /// </returns>
        internal static string LaunchProgram(string command, string cmdLine,
            string startupPath, bool waitForWindow)
        {
            string stdOut = string.Empty;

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

                }

            }
            catch
            {
            }
            return stdOut;
        }
    }
}
