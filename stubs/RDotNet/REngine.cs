// Stand-in for R.NET (RDotNet), which no registry here serves: only the members MeldeLor's
// RStreams.GetREngine calls. There is no in-process R here; scripts run through Rscript instead,
// so Initialize says so.
namespace RDotNet
{
    public class REngine
    {
        public static void SetEnvironmentVariables(string rPath, string rHome)
        {
        }

        public static REngine GetInstance()
        {
            return new REngine();
        }

        public void Initialize()
        {
            throw new System.NotSupportedException("No in-process R engine here; run scripts through Rscript.");
        }
    }
}
