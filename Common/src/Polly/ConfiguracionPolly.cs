/*
 * Holds Polly timing settings with defaults: a 30 s timeout, 3 retries 30 s apart, and a break
 * after 10 handled exceptions lasting 1800 s, that is 30 minutes.
 */
using System.ComponentModel.DataAnnotations;

namespace Common.src.Polly
{
    public class ConfiguracionPolly
    {
        public int TimeoutSeconds { get; set; } = 30;
        public int RetryCount { get; set; } = 3;
        public int SleepDurationSeconds { get; set; } = 30;
        public int HandledEventsAllowedBeforeBreaking { get; set; } = 10;
        public int DurationOfBreakSeconds { get; set; } = 1800;
        public ConfiguracionPolly()
        {
        }
    }
}
