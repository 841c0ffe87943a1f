/*
 * Points an NLog file target at a new folder at run time. The target is found under the name
 * TipoLogParse gives for the TipoLog value and is unwrapped one level if it sits in a wrapper. Its
 * FileName is then replaced, and existing loggers are reconfigured. With no configuration loaded,
 * or none with named targets, the call does nothing.
 */
using System;
using Common.src.Enum;
using NLog;
using NLog.Targets;

namespace Common.src.Logger
{
    public class ConfiguredNamedTargetsUtils
    {
        public static void configationTarget(string path, TipoLog TargetByName)
        {
            if (LogManager.Configuration != null && LogManager.Configuration.ConfiguredNamedTargets.Count != 0)
            {
                Target target = LogManager.Configuration.FindTargetByName(TipoLogParse.parseTipologToString(TargetByName));
                if (target == null)
                {
                    throw new Exception("Could not find target named: file");
                }
                NLog.Targets.FileTarget fileTarget = null;
                // Unwrap target if required.
                var wrapperTarget = target as NLog.Targets.Wrappers.WrapperTargetBase;
                // Only one wrapper level is removed; a target wrapped twice yields no FileTarget
                // and reaches the exception below.
                if (wrapperTarget == null)
                {
                    fileTarget = target as NLog.Targets.FileTarget;
                }
                else
                {
                    fileTarget = wrapperTarget.WrappedTarget as NLog.Targets.FileTarget;
                }
                if (fileTarget == null)
                {
                    throw new Exception("Could not get a FileTarget from " + target.GetType());
                }
                // LOG_INFO gets one file per day through the ${shortdate} layout renderer, e.g.
                // path C:\logs gives C:\logs\${shortdate}.txt; every other TipoLog writes to a
                // single reporte.txt.
                if (TargetByName == TipoLog.LOG_INFO)
                {
                    fileTarget.FileName = path + "\\${shortdate}.txt";
                }
                else
                {
                    // Set the new path
                    fileTarget.FileName = path + "\\reporte.txt";
                }
                          
                // Without this, loggers created before the change keep their old file name.
                LogManager.ReconfigExistingLoggers();
            }

        }

    }
}
