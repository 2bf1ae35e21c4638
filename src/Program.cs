/*
 * Builds a host that runs Worker as a systemd or Windows service.
 */
using ScadaAutoReportWkr;

var builder = Host.CreateApplicationBuilder(args);
builder.Services.AddSystemd()
    .AddWindowsService()
    .AddHostedService<Worker>();
var host = builder.Build();
host.Run();
