/*
 * Compares two directory trees by relative file path and reports three lists: files only in A,
 * files only in B, and files in both whose content differs. CompareFolders builds a
 * case-insensitive map of relative path to file info for each folder through GetFileEntries. It
 * then checks each shared path by size, and by MD5 through AreFilesIdentical and MD5Equals. Hashes
 * go in a static cache keyed by path plus last-write time, shared by every call and instance until
 * ClearMD5Cache or Dispose empties it. PrintResult writes a DiffResult's three lists to the
 * console.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

/// <summary>
/// 文件夹差异对比与比对工具类（支持跨平台：Windows / macOS / Linux）
/// </summary>
public class FolderDiffTool : IDisposable
{
    /// <summary>
    /// 对比文件夹 A 和 B，返回差异结果
    /// </summary>
    /// <param name="folderA">文件夹A路径</param>
    /// <param name="folderB">文件夹B路径</param>
    /// <param name="compareByMD5">是否强制使用 MD5 内容比对（false 则优先用文件大小）</param>
    public static DiffResult CompareFolders(string folderA, string folderB, bool compareByMD5 = false)
    {
        // Both folders are checked before any enumeration, so a bad path fails up front with
        // DirectoryNotFoundException rather than partway through a scan.
        if (!Directory.Exists(folderA))
            throw new DirectoryNotFoundException($"文件夹不存在: {folderA}");
        if (!Directory.Exists(folderB))
            throw new DirectoryNotFoundException($"文件夹不存在: {folderB}");

        var result = new DiffResult();

        // 收集两个文件夹的文件信息
        var filesA = GetFileEntries(folderA);
        var filesB = GetFileEntries(folderB);

        var setA = filesA;
        var setB = filesB;

        // A中存在，B中不存在 → 漏失文件
        result.MissingInB = setA.Keys.Where(k => !setB.ContainsKey(k)).ToList();

        // B中存在，A中不存在 → 新增文件
        result.NewInB = setB.Keys.Where(k => !setA.ContainsKey(k)).ToList();

        // 两边都存在 → 比对大小和内容
        foreach (var key in setA.Keys.Where(k => setB.ContainsKey(k)))
        {
            var infoA = setA[key];
            var infoB = setB[key];

            bool different = false;

            // Even in MD5 mode, AreFilesIdentical compares sizes first, so files of different
            // lengths are reported as different without hashing either one.
            if (compareByMD5)
            {
                // 强制 MD5 比对
                if (!AreFilesIdentical(infoA.FullPath, infoB.FullPath))
                    different = true;
            }
            else
            {
                // 优先用大小判断，减少IO开销
                if (infoA.Size != infoB.Size)
                    different = true;
                else if (!AreFilesIdentical(infoA.FullPath, infoB.FullPath))
                    different = true; // 大小相同则再做 MD5 确认
            }

            // Each shared path is added at most once, in the enumeration order of folder A's
            // dictionary.
            if (different)
                result.DifferentContent.Add(key);
        }

        return result;
    }

    /// <summary>
    /// 打印比对结果摘要
    /// </summary>
    public static void PrintResult(DiffResult result)
    {
        // Reads Count on every list, so the result and its three lists must be non-null;
        // DiffResult's initializers provide empty lists.
        Console.WriteLine($"漏失文件 (A中有, B中无): {result.MissingInB.Count} 个");
        foreach (var f in result.MissingInB) Console.WriteLine($"  [-] {f}");

        Console.WriteLine($"\n新增文件 (B中有, A中无): {result.NewInB.Count} 个");
        foreach (var f in result.NewInB) Console.WriteLine($"  [+] {f}");

        Console.WriteLine($"\n内容不同: {result.DifferentContent.Count} 个");
        foreach (var f in result.DifferentContent) Console.WriteLine($"  [!] {f}");
    }

    // ==================== 核心工具方法 ====================

    /// <summary>
    /// 文件信息结构
    /// </summary>
    private struct FileInfoEntry
    {
        public string FullPath;
        public long Size;
        public DateTime LastModified;
    }

    /// <summary>
    /// 获取文件夹下所有文件（递归），返回相对路径→文件信息的字典
    /// </summary>
    private static Dictionary<string, FileInfoEntry> GetFileEntries(string folder)
    {
        // With OrdinalIgnoreCase, "Docs/a.txt" and "docs/A.txt" become one key, and the indexer
        // assignment below lets the later enumerated file replace the earlier one.
        var dict = new Dictionary<string, FileInfoEntry>(StringComparer.OrdinalIgnoreCase);

        foreach (var filePath in Directory.EnumerateFiles(folder, "*", SearchOption.AllDirectories))
        {
            // 相对路径自动适配当前操作系统，无需手动替换分隔符
            string relativePath = Path.GetRelativePath(folder, filePath);

            // Length and LastWriteTimeUtc are read once per file during the scan; the comparison
            // uses FullPath and Size.
            var info = new FileInfo(filePath);
            dict[relativePath] = new FileInfoEntry
            {
                FullPath = filePath,
                Size = info.Length,
                LastModified = info.LastWriteTimeUtc
            };
        }

        return dict;
    }

    /// <summary>
    /// 比对两个文件内容是否完全相同
    /// 优先先比文件大小，不同直接退出；相同则用 MD5 确认
    /// </summary>
    private static bool AreFilesIdentical(string pathA, string pathB)
    {
        // 快速路径：先比文件大小
        long sizeA = new FileInfo(pathA).Length;
        long sizeB = new FileInfo(pathB).Length;
        // For example, 1024 against 1025 bytes returns false without opening either file.
        if (sizeA != sizeB)
            return false; // 大小不同，肯定不同

        // 大小相同，再做 MD5 深度比对
        return MD5Equals(pathA, pathB);
    }

    /// <summary>
    /// 计算文件内容的 MD5，返回全小写十六进制字符串
    /// 该格式与 macOS 系统原生 `md5 -q` 命令输出完全一致，可直接对比使用
    /// </summary>
    public static string GetFileMD5(string path)
    {
        // The key pairs the path with the UTC write time truncated to whole seconds, so a rewrite
        // that moves the timestamp by at least a second produces a new key and a fresh hash.
        var key = path + '-' + File.GetLastWriteTimeUtc(path).ToString("yyyyMMddHHmmss");
        string cachedMd5 = _md5Cache.GetValueOrDefault(key);
        if (cachedMd5 != null) return cachedMd5;
        using var md5 = MD5.Create();
        using var fs = File.OpenRead(path);
        byte[] hashBytes = md5.ComputeHash(fs);
        // Convert.ToHexString yields uppercase hex with no separators; lowering it gives 32
        // lowercase characters for MD5's 16-byte hash.
        string result = Convert.ToHexString(hashBytes).ToLowerInvariant(); // 小写 + 无分隔符
        _md5Cache[key] = result;
        return result;
    }
    /// <summary>
    /// Empties the cache shared by all static calls and all instances.
    /// </summary>
    public static void ClearMD5Cache()
    {
        _md5Cache.Clear();
    }

    private static bool MD5Equals(string pathA, string pathB)
    {
        return GetFileMD5(pathA) == GetFileMD5(pathB);
    }

    /// <summary>
    /// The dictionary is static, so it lives for the process and gains one entry per distinct path
    /// and timestamp key until it is cleared.
    /// </summary>
    private static Dictionary<string, string> _md5Cache = new();
    /// <summary>
    /// Disposing any instance clears the static cache for every user of the class.
    /// </summary>
    public void Dispose()
    {
        if (_md5Cache != null)
        {
            _md5Cache.Clear();
        }
        GC.SuppressFinalize(this);
    }
    /// <summary>
    /// Holds relative paths as produced by GetFileEntries, not full paths.
    /// </summary>
    public class DiffResult
    {
        public List<string> MissingInB { get; set; } = new();
        public List<string> NewInB { get; set; } = new();
        public List<string> DifferentContent { get; set; } = new();
    }
}
