// The start: a console program that plays the phone for SmartSCAN through the Android stand-in's host.
// dotnet run --project stubs/AndroidHost -- [--data <folder>]   then one command a line on stdin (see the README).
using System;
using System.IO;

string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".smartscan-host");
for (int i = 0; i + 1 < args.Length; i++)
    if (args[i] == "--data") data = args[++i];

using var host = new Android.Host.AndroidHost();
host.Start(typeof(SmartSCAN.SmartSCANApp).Assembly, data);
foreach (var l in host.Log) if (l.StartsWith("activity: start")) Console.WriteLine(l);
Console.Write(host.Screen());
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    if (line.Trim() == "") continue;
    if (Console.IsInputRedirected) Console.WriteLine("> " + line);
    try { Console.Write(host.Send(line)); }
    catch (Exception e) { Console.WriteLine("error: " + e.Message); }
}
