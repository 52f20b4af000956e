using System.ServiceProcess;
using System.Text.RegularExpressions;

namespace Analyzer
{
    public class controller
    {
        /// <summary>
        /// Asks sc for the state of the Collector.
        /// </summary>
        /// <returns>
        /// Returns true with the state that sc shows, or false when it
        /// shows none (Collector not installed or sc not run).
        /// </returns>
        public bool status(out ServiceControllerStatus objcontrollerstatus)
        {
            //sc prints the state as "STATE : 4  RUNNING".
            Match match = Regex.Match(IntelMonitor.IntelMonitor.LaunchProgram("sc",
                "query SampleCollector", "", true, out _), @"STATE\s*:\s*(\d+)");
            // The number sc prints maps straight onto ServiceControllerStatus, e.g. 4 is Running
            // and 1 Stopped. With no match, 0 is left, which names no state.
            objcontrollerstatus = match.Success ?
                (ServiceControllerStatus)int.Parse(match.Groups[1].Value) : 0;
            return match.Success;
        }
    }
}
