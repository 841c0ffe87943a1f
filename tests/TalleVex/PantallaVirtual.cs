using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Tests.TalleVex
{
    /// <summary>
    /// The desktop windows need an X display. When the run has none (DISPLAY unset), an Xvfb
    /// server is started for it, and stopped by its shell once the test process has ended.
    /// </summary>
    public sealed class PantallaVirtual
    {
        public PantallaVirtual()
        {
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
                return;
            int pid = Process.GetCurrentProcess().Id;
            int numero = 90 + pid % 100;
            string guardia = $"Xvfb :{numero} -screen 0 1280x1024x24 -nolisten tcp >/dev/null 2>&1 & x=$!; while kill -0 {pid} 2>/dev/null; do sleep 1; done; kill $x";
            Process.Start(new ProcessStartInfo("sh", $"-c \"{guardia}\"") { UseShellExecute = false });
            for (int i = 0; i < 50 && !File.Exists($"/tmp/.X11-unix/X{numero}"); i++)
                Thread.Sleep(100);
            Environment.SetEnvironmentVariable("DISPLAY", $":{numero}");
        }
    }

    [CollectionDefinition("Pantalla")]
    public class PantallaCollection : ICollectionFixture<PantallaVirtual>
    {
    }
}
