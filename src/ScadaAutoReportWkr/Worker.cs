/*
 * Runs the auto report manager for the host's lifetime: starts it once, logs the outcome, then
 * idles until shutdown, when a cancellation callback stops it.
 */
using Scada.AutoReport.Engine;

namespace ScadaAutoReportWkr
{
    /// <summary>
    /// Represent a background process for service.
    /// </summary>
    public class Worker : BackgroundService
    {
        private readonly ILogger<Worker> logger;
        private const int TaskDelay = 1000;

        public Worker(ILogger<Worker> logger)
        {
            this.logger = logger;
        }

        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            var manager = new Manager();
            // Registered before starting, so a shutdown request at any later point still stops the
            // manager.
            stoppingToken.Register(() =>
            {
                manager.StopService();
                logger.LogInformation("Auto Report is stopped");
            });

            if(manager.StartService())
                logger.LogInformation("Auto Report is started successfully");
            else
                logger.LogError("Auto Report is started with errors");

            // Keeps ExecuteAsync pending while running; cancellation makes Task.Delay throw and
            // end it.
            while(!stoppingToken.IsCancellationRequested)
                await Task.Delay(TaskDelay, stoppingToken); 
        }
    }
}
