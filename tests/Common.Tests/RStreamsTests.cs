using MeldeLor;

namespace Common.Tests;

public class RStreamsTests
{
    /// <summary>
    /// Found through PATH; both tests need R installed.
    /// </summary>
    const string Rscript = "Rscript";

    [Fact]
    public void runs_a_script_by_file_and_by_text()
    {
        string file = Path.Combine(Path.GetTempPath(), $"common-{Guid.NewGuid():N}.R");
        File.WriteAllText(file, "args <- commandArgs(trailingOnly = TRUE)\ncat('sum', sum(as.numeric(args)), '\\n')\n");

        Assert.Equal("sum 5 \n", RStreams.RunRScriptByFilePath(Rscript, file, "2 3"));
        // A successful run by file path deletes the script file.
        Assert.False(File.Exists(file));

        // message() writes to stderr, and stderr is not part of the returned text.
        Assert.Equal("[1] 6\nhello\n", RStreams.RunScriptByScript(Rscript, "print(1 + 5)\nwriteLines('hello')\nmessage('to stderr')", null));

        File.WriteAllText(file, "print(1)");
        // An interpreter that cannot start gives an empty string and leaves the script file in
        // place.
        Assert.Equal("", RStreams.RunRScriptByFilePath("/nonexistent/Rscript", file));
        Assert.True(File.Exists(file));
        File.Delete(file);
    }

    [Fact]
    public void runs_a_script_from_a_folder_whose_name_has_a_space()
    {
        // The space in the folder name checks that the script path survives the command line as
        // one argument.
        string folder = Directory.CreateTempSubdirectory("common r ").FullName;
        string file = Path.Combine(folder, "sum.R");
        File.WriteAllText(file, "cat(sum(as.numeric(commandArgs(trailingOnly = TRUE))))");

        Assert.Equal("5", RStreams.RunRScriptByFilePath(Rscript, file, "2 3"));
        Directory.Delete(folder, true);
    }
}
