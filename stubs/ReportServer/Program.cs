// Starts the stand-in report server: dotnet run --project stubs/ReportServer -- [port] [dataId]
using ReportServer;

var port = args.Length > 0 ? int.Parse(args[0]) : 5080;
using var server = new Server(port, args.Length > 1 ? args[1] : "local-data-id");
server.Start();
Console.WriteLine($"Report server on {server.Host}, data id {server.DataId}");
await Task.Delay(Timeout.Infinite);
