namespace Common.Tests;

public class FolderDiffTests : IDisposable
{
    readonly string root = Directory.CreateTempSubdirectory("common-diff").FullName;

    public void Dispose() => Directory.Delete(root, true);

    void Write(string relativePath, string text)
    {
        string path = Path.Combine(root, relativePath);
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllText(path, text);
    }

    [Fact]
    public void compares_two_folders()
    {
        Write("a/same.txt", "one");
        Write("a/sub/changed.txt", "abc");
        Write("a/resized.txt", "abc");
        Write("a/only-a.txt", "x");
        Write("b/same.txt", "one");
        Write("b/sub/changed.txt", "abd");
        Write("b/resized.txt", "abcd");
        Write("b/sub/only-b.txt", "y");

        var result = FolderDiffTool.CompareFolders(Path.Combine(root, "a"), Path.Combine(root, "b"));

        // Paths are relative to each folder root.
        Assert.Equal(["only-a.txt"], result.MissingInB);
        Assert.Equal([Path.Combine("sub", "only-b.txt")], result.NewInB);
        // A changed byte at the same size (abc, abd) and a size change (abc, abcd) both count as
        // different content.
        Assert.Equal(["resized.txt", Path.Combine("sub", "changed.txt")], result.DifferentContent.Order());
        // The MD5 of the three bytes "abc", as lowercase hex.
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", FolderDiffTool.GetFileMD5(Path.Combine(root, "a/resized.txt")));
        // A missing folder throws instead of reporting every file as missing.
        Assert.Throws<DirectoryNotFoundException>(() => FolderDiffTool.CompareFolders(Path.Combine(root, "a"), Path.Combine(root, "none")));
    }
}
