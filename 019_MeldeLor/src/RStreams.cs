/*
 * Runs R code either by launching an R executable on a script file and returning its standard
 * output, or through an in-process REngine. Script text is first written to a temp file, which the
 * file runner deletes once output is read.
 */
namespace MeldeLor
{
    using RDotNet;
    using ZalraVia;
    using System;
    using System.Diagnostics;
    using System.IO;

    public class RStreams
    {
        public static string RunRScriptByFilePath(string rpath, string scriptpath, string scriptArgs = null)
        {
            try
            {
                // Only the script path is quoted; extra arguments are appended as given, e.g.
                // "s.r" a b.
                var ar = scriptArgs == null || scriptArgs == "" ? "\"" + scriptpath + "\"" : "\"" + scriptpath + "\" " + scriptArgs;
                var psi = new ProcessStartInfo
                {
                    FileName = rpath,
                    WorkingDirectory = Path.GetDirectoryName(rpath),
                    Arguments = ar,
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                };
                using (var proc = new Process { StartInfo = psi })
                {
                    proc.Start();
                    // Standard error is drained asynchronously so the child does not stall on a
                    // full error pipe while stdout is read to the end.
                    proc.BeginErrorReadLine();
                    var output = proc.StandardOutput.ReadToEnd();
                    File.Delete(scriptpath);
                    return output;
                }
            }
            catch (Exception e)
            {
                // Failures print here and yield an empty string; an earlier failure leaves the
                // script file undeleted.
                Console.WriteLine(e.ToString());
            }
            return string.Empty;
        }

		public static REngine GetREngine()
		{
			REngine engine;
			try
			{
                REngine.SetEnvironmentVariables(null, null);
				engine = REngine.GetInstance();
				engine.Initialize();
			}
			catch
			{
				// Any initialization failure surfaces only as this generic message.
				throw new Exception("EngineInitFailed");
			}
			return engine;
		}

        public static string RunScriptByScript(string rpath, string script,string args)
        {
            var file = CommonMethods.GetTempFileName("myScript", "r", null);
            using (StreamWriter sw = new StreamWriter(file))
            {
                sw.Write(script);
                sw.Close();
            }
            return RStreams.RunRScriptByFilePath(rpath, file, args);
        }
    }
}
