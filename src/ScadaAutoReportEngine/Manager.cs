/*
 * Turns a semicolon-separated data file into summary CSV reports on a repeating timer, with paths
 * and period read from a JSON settings file. StartService must run first, since it sets the paths
 * and starts the timer; StopService disposes the timer.
 */
using System.Text.Json;

namespace Scada.AutoReport.Engine
{
    /// <summary>
    /// Represent an engine that reports channel data on a timer.
    /// </summary>
    public class Manager
    {
        private Timer timer;
        private string dataFile, reportDir;

        public bool StartService()
        {
            try
            {
                var dir = AppContext.BaseDirectory;
                var config = JsonSerializer.Deserialize<Dictionary<string, string>>(
                    File.ReadAllText(Path.Combine(dir, "Config", "AutoReport.json")));
                dataFile = Path.Combine(dir, config["DataFile"]);
                reportDir = Path.Combine(dir, config["ReportDir"]);
                Directory.CreateDirectory(reportDir);
                // Period is in seconds and is converted to milliseconds, so "5" gives 5000.
                var period = int.Parse(config["Period"]) * 1000;
                // The first tick comes one period after start, so the report is also made once
                // right away.
                timer = new Timer(_ => MakeReport(), null, period, period);
                return MakeReport();
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }

        public void StopService()
        {
            timer?.Dispose();
        }

        private bool MakeReport()
        {
            try
            {
                // Lines are grouped by their first field, and the second field is summarised, so
                // "A;1" and "A;3" give "A;1;2;3".
                var lines = File.ReadAllLines(dataFile)
                    .Select(line => line.Split(';'))
                    .GroupBy(parts => parts[0], parts => double.Parse(parts[1]))
                    .Select(g => $"{g.Key};{g.Min()};{g.Average()};{g.Max()}")
                    .ToArray();
                // Each report gets a new file named by local time to the second.
                File.WriteAllLines(Path.Combine(reportDir, $"Report_{DateTime.Now:yyyyMMdd_HHmmss}.csv"), lines);
                return true;
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }
    }
}
