namespace Sims4.GameData.IO
{
    /// <summary>
    /// Which zlib implementation PackageWriter uses: System.IO.Compression (Default, Internal) or
    /// SharpCompress (Enhanced).
    /// </summary>
    public enum CompressionLib
    {
        Default,
        Internal,
        Enhanced
    }
}
