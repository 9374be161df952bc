// Starts the back-end stand-in (ApiServerHost) from the command line and prints its setup barcode:
// dotnet run --project stubs/ApiServer -- --urls http://127.0.0.1:5080 --data stubs/ApiServer/demo.json
using System;
using System.IO;
using ApiServer;

string url = "http://127.0.0.1:5080", data = null;
for (int i = 0; i + 1 < args.Length; i += 2)
{
    if (args[i] == "--urls") url = args[i + 1];
    else if (args[i] == "--data") data = args[i + 1];
}

var server = await ApiServerHost.StartAsync(data == null ? "[]" : File.ReadAllText(data), new Uri(url.Split(';')[0]).Port);
Console.WriteLine($"Device API: {server.BaseUrl}");
Console.WriteLine($"ERP API:    {server.BaseUrl}erp/");
Console.WriteLine($"Setup barcode: {server.Barcode}");
await server.WaitForShutdownAsync();
await server.DisposeAsync();
