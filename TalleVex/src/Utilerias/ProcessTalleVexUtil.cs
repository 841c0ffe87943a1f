/*
 * Kills every other running process that shares this process's name and then kills the current
 * process, so the method never returns to its caller.
 */
using System.Diagnostics;

namespace TalleVex.src.Utilerias
{
    public class ProcessTalleVexUtil
    {
        public static void killExistingProcesses()
        {
            Process process = Process.GetCurrentProcess();
            Process[] previousProcesses = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
            foreach (Process prevProcesse in previousProcesses)
            {
                if (prevProcesse.Id != process.Id)
                    prevProcesse.Kill();
            }
            process.Kill();
        }
    }
}
