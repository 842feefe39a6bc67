namespace Gibbed.RefPack
{
    /// <summary>
    /// Search settings read by Compression: how often positions are indexed, how long they wait
    /// before they can be matched, how many stay matchable, and how far back the brute-force scan
    /// looks.
    /// </summary>
    public class CompressionLevel
    {
        public readonly int BlockInterval;
        public readonly int SameValToTrack;
        public readonly int PrequeueLength;
        public readonly int QueueLength;
        public readonly int BruteForceLength;

        public CompressionLevel(int blockInterval, int sameValToTrack, int prequeueLength, int queueLength,
            int bruteForceLength)
        {
            BlockInterval = blockInterval;
            SameValToTrack = sameValToTrack;
            PrequeueLength = prequeueLength;
            QueueLength = queueLength;
            BruteForceLength = bruteForceLength;
        }

        /// <summary>
        /// Scans the last 0x400 bytes (the reach of the short copy form) byte by byte, and indexes
        /// every earlier position over the whole 0x20000-byte reach of the longest copy form.
        /// </summary>
        public static readonly CompressionLevel Max = new CompressionLevel(1, 32, 0x400, 0x20000, 0x400);
    }
}
