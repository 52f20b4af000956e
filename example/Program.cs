//Usage: example [on|off]
using System;
// Any argument but "on" asks to turn the Collector off.
if (args.Length > 0)
    Console.WriteLine("Toggled: " + IntelMonitor.IntelMonitor.ToggleCollector(args[0] == "on"));
Console.WriteLine("Running: " + IntelMonitor.IntelMonitor.IsCollectorRunning());
