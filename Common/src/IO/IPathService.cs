namespace Common.src.IO
{
    /// <summary>
    /// Path operations behind PathService (swappable in tests and callers).
    /// </summary>
    public interface IPathService
    {
        string Combine(string path1, string path2);
        string GetFileName(string path);
    }
}
