/*
 * Presents a Stream as a virtual byte range built from an ordered list of DataMap segments. Each
 * segment maps virtual offsets either to the wrapped stream (DataStoreIndex -1) or to a byte array
 * in dataStore. The constructor starts with one map covering the whole wrapped stream, so reads
 * pass through, with the wrapped stream's position set on each read. Position, Seek, Length and
 * SetLength act only on this virtual layout: truncation trims or drops maps and frees arrays that
 * no remaining map uses. Offsets are int, which limits the layout to Int32.MaxValue bytes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Collections;
using SeldaZa;
using SeldaZa.IO;
using SeldaZa.Text;

namespace FindPackage
{
    public class OverlayStreamWrapper
    {
        /// <summary>
        /// One segment: virtual range [Start, End) maps to [DataStart, DataEnd) in the source
        /// picked by DataStoreIndex, where -1 is the wrapped stream. Ordering compares Start only;
        /// equality compares all five fields.
        /// </summary>
        private class DataMap : IComparable, IComparable<DataMap>
        {
            private int start;
            private int end;
            private int dataStoreIndex;
            private int dataStart;
            private int dataEnd;
            /// <summary>
            /// Identity mapping onto the wrapped stream: data offsets equal virtual offsets.
            /// </summary>
            public DataMap(int start, int end)
            {
                this.start = start;
                this.end = end;
                this.dataStoreIndex = -1;
                this.dataStart = start;
                this.dataEnd = end;
            }

            public DataMap(int start, int end, int dataStoreIndex, int dataStart, int dataEnd)
            {
                this.start = start;
                this.end = end;
                this.dataStoreIndex = dataStoreIndex;
                this.dataStart = dataStart;
                this.dataEnd = dataEnd;
            }
            public int Start { get { return start; } set { start = value; } }
            public int End { get { return end; } set { end = value; } }
            public int Length { get { return end - start; } }
            public int DataStoreIndex { get { return dataStoreIndex; } set { dataStoreIndex = value; } }
            public int DataStart { get { return dataStart; } set { dataStart = value; } }
            public int DataEnd { get { return dataEnd; } set { dataEnd = value; } }
            public int DataLength { get { return dataEnd - dataStart; } }
            public int CompareTo(DataMap other)
            {
                if (ReferenceEquals(other, null))
                {
                    return ReferenceEquals(this, null) ? 0 : -1;
                }
                if (other == null)
                {
                    return -1;
                }
                return start.CompareTo(other.start);
            }

            int IComparable.CompareTo(object obj)
            {
                return CompareTo(obj as DataMap);
            }
            public override bool Equals(object obj)
            {
                DataMap o = obj as DataMap;
                return (obj != null) && (((start == o.start) && (end == o.end)) && (dataStoreIndex == o.dataStoreIndex)) && (((dataStart == o.dataStart) && (dataEnd == o.dataEnd)));
            }

            public override int GetHashCode()
            {
                return start.GetHashCode() ^ end.GetHashCode() ^ dataStoreIndex.GetHashCode() ^ dataStart.GetHashCode() ^ dataEnd.GetHashCode();
            }

            public override string ToString()
            {
                if (dataStoreIndex == -1)
                {
                    return "DataMap, Start: " + start.ToString() + ", End: " + end.ToString();
                }
                return "DataMap, Start: " + start.ToString() + ", End: " + end.ToString() + ", DataStoreIndex: " + dataStoreIndex.ToString() + ", DataStart: " + dataStart.ToString() + ", DataEnd: " + dataEnd.ToString();
            }
        }

        private Stream wrappedStream;
        /// <summary>
        /// Read walks the intersecting maps in list order and assumes each continues where the last
        /// ended. The list must therefore stay sorted by Start with no gaps.
        /// </summary>
        private readonly List<DataMap> dataMaps;
        /// <summary>
        /// Slot 0 holds the read buffer, so release code frees only indexes 1 and up. A freed
        /// middle slot becomes null so higher indexes keep their meaning.
        /// </summary>
        private readonly List<byte[]> dataStore;
        private long position;
        private long length;
        private byte[] buffer;
        private readonly int bufferSize;
        /// <summary>
        /// ReadByte serves a byte from buffer when position lies in [readPos, readPos + readLen).
        /// FlushRead empties that range by zeroing both fields.
        /// </summary>
        private int readPos;
        private int readLen;
        private int writePos;
        private int lastStoreId = -1;
        private readonly int storeSize = 0x100;
        private int lastStoreFree;
        private int lastStoreOffset;
        public OverlayStreamWrapper(Stream wrappedStream)
        {
            this.wrappedStream = wrappedStream;
            length = wrappedStream.Length;
            // A single map covers the wrapped stream's length at construction, cast to int.
            dataMaps = new List<DataMap>() { new DataMap(0, (int)length) };
            dataStore = new List<byte[]>(2);
            if (wrappedStream is FileStream)
            {
                bufferSize = 256;
            }
            else
            {
                bufferSize = 256;
            }
            buffer = new byte[bufferSize];
            dataStore.Add(buffer);
        }
        public bool CanRead { get { return wrappedStream.CanRead; } }
        public bool CanSeek { get { return wrappedStream.CanSeek; } }
        public bool CanWrite { get { return wrappedStream.CanWrite; } }
        public string Name
        {
            get
            {
                if (wrappedStream is FileStream)
                    return (wrappedStream as FileStream).Name;
                else
                    return null;
            }
        }
        /// <summary>
        /// Virtual length: taken from the wrapped stream at construction and changed only by
        /// SetLength.
        /// </summary>
        public long Length { get { return length; } }
        public long Position
        {
            get
            {
                if (!IsStreamOpen())
                {
                    ThrowHelper.IOError.StreamIsClosed();
                }
                if (!CanSeek)
                {
                    ThrowHelper.IOError.SeekNotSupported();
                }
                return this.position;
            }
            // Accepts 0 to Int32.MaxValue and routes through Seek, which also clears the read
            // cache.
            set
            {
                if (value < 0L)
                {
                    throw new ArgumentOutOfRangeException("value", ThrowHelper.GetResourceString("ArgumentOutOfRange_NeedNonNegNum"));
                }
                if (!IsStreamOpen())
                {
                    throw new ObjectDisposedException("stream");
                }
                if (value > 0x7FFFFFFFL)
                {
                    throw new ArgumentOutOfRangeException("value", ThrowHelper.GetResourceString("ArgumentOutOfRange_StreamLength"));
                }
                Seek(value, SeekOrigin.Begin);
            }
        }

        /// <summary>
        /// A FileStream counts as open while its handle is non-null and not closed; any other
        /// stream while CanRead is true, which turns false after disposal.
        /// </summary>
        private bool IsStreamOpen()
        {
            if (wrappedStream is MemoryStream)
            {
                return CanRead;
            }
            if (wrappedStream is FileStream)
            {
                return ((wrappedStream as FileStream).SafeFileHandle != null) && !(wrappedStream as FileStream).SafeFileHandle.IsClosed;
            }
            return CanRead;
        }

        public void Flush()
        {
            FlushRead();
            FlushWrite();
        }

        private void FlushRead()
        {
            readPos = 0;
            readLen = 0;
        }

        private void FlushWrite()
        {
        }

        /// <summary>
        /// Removes one map. When clearStore is set and no remaining map uses its slot (above 0),
        /// the array is released: the last slot is removed, a middle slot is set to null.
        /// </summary>
        private void FlushDataMap(DataMap dataMap, bool clearStore = true)
        {
            dataMaps.Remove(dataMap);
            if (clearStore && dataMap.DataStoreIndex > 0 && dataMaps.Where(k => k.DataStoreIndex == dataMap.DataStoreIndex).Count() == 0)
            {
                if (dataMap.DataStoreIndex == dataStore.Count - 1)
                {
                    dataStore.RemoveAt(dataMap.DataStoreIndex);
                }
                else
                {
                    dataStore[dataMap.DataStoreIndex] = null;
                }
            }
        }

        /// <summary>
        /// Removes all the given maps first, so FlushDataStores sees only the surviving maps when
        /// deciding which slots to free.
        /// </summary>
        private void FlushDataMaps(params DataMap[] dataMaps)
        {
            List<int> indexes = new List<int>(dataMaps.Length);
            for (int i = 0; i < dataMaps.Length; i++)
            {
                DataMap dataMap = dataMaps[i];
                this.dataMaps.Remove(dataMap);
                if (dataMap.DataStoreIndex > 0)
                {
                    if (!indexes.Contains(dataMap.DataStoreIndex))
                    {
                        indexes.Insert(0, dataMap.DataStoreIndex);
                    }
                }
            }
            FlushDataStores(indexes);
        }

        private void FlushDataStores(IEnumerable<int> indexes)
        {
            // Indexes are handled in ascending order. Example: slots 2 and 3 freed with 4 slots:
            // slot 2 is not last and becomes null, then slot 3 is removed, leaving 3 slots with
            // slot 2 null.
            using (IEnumerator<int> enm = indexes.Distinct().OrderBy(k => k).GetEnumerator())
            {
                while (enm.MoveNext())
                {
                    int index = enm.Current;
                    if (index >= 1 && index < dataStore.Count)
                    {
                        if (dataMaps.Where(k => k.DataStoreIndex == index).Count() == 0)
                        {
                            if (index == dataStore.Count - 1)
                            {
                                dataStore.RemoveAt(index);
                            }
                            else
                            {
                                dataStore[index] = null;
                            }
                        }
                    }
                }
            }
        }

        private void SplitDataMapAt(DataMap dataMap, int start, int end)
        {
        }

        private void OptimizeDataMaps()
        {
        }

        /// <summary>
        /// Includes maps that end exactly at offset; SetLength trims those to the same end.
        /// </summary>
        private DataMap[] GetExceedOffset(long offset)
        {
            return dataMaps.Where(k => k.End >= offset).ToArray();
        }

        /// <summary>
        /// Maps overlapping the half-open range [start, end). With maps [0,10) and [10,20), range
        /// [9,11) returns both and [10,11) only the second.
        /// </summary>
        private DataMap[] GetIntersectWith(int start, int end)
        {
            return dataMaps.Where(k => start < k.End && end > k.Start).ToArray();
        }

        /// <summary>
        /// Returns -1 at or past Length. Otherwise it tries the read cache, then the first map
        /// covering position, either seeking the wrapped stream or indexing the store array.
        /// </summary>
        public int ReadByte()
        {
            if (!IsStreamOpen())
            {
                ThrowHelper.IOError.StreamIsClosed();
            }
            if (this.position >= this.length)
            {
                return -1;
            }

            if (readPos != -1 && this.position < (readPos + readLen) && ((this.position + 1) > readPos))
            {
                return this.buffer[(int)(this.position - readPos)];
            }

            DataMap[] maps = GetIntersectWith((int)this.position, (int)this.position + 1);
            if (maps != null && maps.Length > 0)
            {
                DataMap map = maps[0];
                int value;
                if (map.DataStoreIndex == -1)
                {
                    // Virtual offset translates to DataStart plus the distance from Start.
                    // Example: map [100,200) with DataStart 40 serves position 150 from offset 90.
                    wrappedStream.Position = map.DataStart + (this.position - map.Start);
                    value = wrappedStream.ReadByte();
                }
                else
                {
                    value = dataStore[map.DataStoreIndex][map.DataStart + (int)(this.position - map.Start)];
                }
                if (value != -1)
                {
                    this.position++;
                }
                return value;
            }
            return -1;
        }

        /// <summary>
        /// The result is trimmed to the bytes Read actually delivered, or empty when none.
        /// </summary>
        public byte[] ReadBytes(int count)
        {
            byte[] buffer = new byte[count];
            int readCount = Read(buffer, 0, count);
            if (readCount > 0)
            {
                byte[] result = new byte[readCount];
                Buffer.BlockCopy(buffer, 0, result, 0, readCount);
                return result;
            }
            return new byte[0];
        }

        /// <summary>
        /// Validates arguments in the same order as Stream.Read, clamps count to the bytes left
        /// before Length, then copies segment by segment and moves position to the end of the copy.
        /// Returns the clamped count.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer", ThrowHelper.GetResourceString("ArgumentNull_Buffer"));
            }
            if (offset < 0)
            {
                throw new ArgumentOutOfRangeException("offset", ThrowHelper.GetResourceString("ArgumentOutOfRange_NeedNonNegNum"));
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException("count", ThrowHelper.GetResourceString("ArgumentOutOfRange_NeedNonNegNum"));
            }
            if ((buffer.Length - offset) < count)
            {
                throw new ArgumentException(ThrowHelper.GetResourceString("Argument_InvalidOffLen"));
            }
            if (!IsStreamOpen())
            {
                ThrowHelper.IOError.StreamIsClosed();
            }

            // Example: position 90, length 100, count 30 gives 10. At or past the end the method
            // returns 0 below.
            int nbytes = (int)(Math.Min(position + (long)count, length) - position);
            if (this.position >= this.length)
            {
                return 0;
            }

            if (nbytes > 0)
            {
                int from = (int)this.position;
                int to = from + nbytes;
                int ofs = offset;
                DataMap[] maps = GetIntersectWith(from, to);

                foreach (DataMap map in maps)
                {
                    // Takes the rest of the request or the rest of this map, whichever is smaller.
                    // This needs from to lie inside the current map.
                    int len = Math.Min(to - from, map.End - from);
                    if (len == 0)
                    {
                        break;
                    }
                    if (map.DataStoreIndex == -1)
                    {
                        // The wrapped stream is positioned for every segment, so its position is
                        // never relied on between calls.
                        wrappedStream.Position = map.DataStart + (from - map.Start);
                        if (wrappedStream.Read(buffer, ofs, len) == 0)
                        {
                            throw new Exception();
                        }
                        from += len;
                        ofs += len;
                    }
                    else
                    {
                        byte[] store = dataStore[map.DataStoreIndex];
                        int dataFrom = map.DataStart + (from - map.Start);
                        int i = dataFrom;
                        for (; i < dataFrom + len; i++)
                        {
                            buffer[ofs] = store[i];
                            from++;
                            ofs++;
                        }
                        if (i - dataFrom != len)
                        {
                            throw new Exception();
                        }
                    }
                }
                this.position = from;
            }
            return nbytes;
        }

        /// <summary>
        /// Checks origin, open state, seekability and the upper bound, then SeekCore moves only the
        /// virtual position. A position past Length makes Read return 0 and ReadByte -1.
        /// </summary>
        public void Seek(long offset, SeekOrigin origin)
        {
            if (origin < SeekOrigin.Begin || origin > SeekOrigin.End)
            {
                throw new ArgumentException(ThrowHelper.GetResourceString("Argument_InvalidSeekOrigin"));
            }
            if (!IsStreamOpen())
            {
                ThrowHelper.IOError.StreamIsClosed();
            }
            if (!CanSeek)
            {
                ThrowHelper.IOError.SeekNotSupported();
            }
            if (offset > 0x7FFFFFFFL)
            {
                throw new ArgumentOutOfRangeException("offset", ThrowHelper.GetResourceString("ArgumentOutOfRange_StreamLength"));
            }
            SeekCore(offset, origin);
        }

        private void SeekCore(long offset, SeekOrigin origin)
        {
            FlushRead();
            switch (origin)
            {
                case SeekOrigin.Begin:
                    {
                        if ((this.writePos > 0) && ((offset - position) > (this.bufferSize - this.writePos)))
                        {
                            FlushWrite();
                        }
                        this.position = offset;
                        return;
                    }
                case SeekOrigin.Current:
                    {
                        if (this.writePos > 0)
                        {
                            if (offset < 0L)
                            {
                                FlushWrite();
                            }
                            else if (offset > (this.bufferSize - this.writePos))
                            {
                                FlushWrite();
                            }
                        }
                        this.position += offset;
                        return;
                    }
                case SeekOrigin.End:
                    {
                        if (this.writePos > 0)
                        {
                            if ((this.length - offset) < this.position)
                            {
                                FlushWrite();
                            }
                            else if (((this.length - offset) - this.position) > (this.bufferSize - this.writePos))
                            {
                                FlushWrite();
                            }
                        }
                        // A positive offset counts back from Length: offset 10 on length 100 lands
                        // at 90.
                        this.position = this.length - offset;
                        return;
                    }
            }
        }

        /// <summary>
        /// Changes only the virtual length; the wrapped stream is never resized, though its
        /// CanWrite is required. Maps starting at or past the new length are dropped and their
        /// slots freed when no longer used. A map straddling the new length is cut so its virtual
        /// and data ends shrink by the same amount. Position is clamped to the new length.
        /// </summary>
        public void SetLength(long value)
        {
            if (value < 0L || value > Int32.MaxValue)
            {
                throw new ArgumentOutOfRangeException("value", ThrowHelper.GetResourceString("ArgumentOutOfRange_StreamLength"));
            }
            if (!CanWrite)
            {
                ThrowHelper.IOError.WriteNotSupported();
            }
            if (value > 0x7FFFFFFFL)
            {
                throw new ArgumentOutOfRangeException("value", ThrowHelper.GetResourceString("ArgumentOutOfRange_StreamLength"));
            }

            int newLength = (int)value;
            DataMap[] maps = GetExceedOffset(newLength);
            if (maps.Length > 0)
            {
                List<int> indexes = new List<int>(maps.Length);
                for (int i = 0; i < maps.Length; i++)
                {
                    DataMap map = maps[i];
                    // Example with new length 50: map [60,80) is dropped, and map [40,70) with
                    // data [0,30) becomes [40,50) with data [0,10).
                    if (map.Start >= newLength)
                    {
                        if ((map.DataStoreIndex != -1) && !indexes.Contains(map.DataStoreIndex))
                        {
                            indexes.Insert(0, map.DataStoreIndex);
                        }
                        dataMaps.Remove(map);
                    }
                    else
                    {
                        map.DataEnd = map.DataStart + (newLength - map.Start);
                        map.End = map.Start + (newLength - map.Start);
                    }
                }
                FlushDataStores(indexes);
            }
            this.length = newLength;
            if (this.position > newLength)
            {
                this.position = newLength;
            }
        }

        public void WriteByte(byte value)
        {
            Write(new byte[] { value }, 0, 1);
        }

        public void Write(byte[] buffer)
        {
            Write(buffer, 0, buffer.Length);
        }

        public void Write(byte[] buffer, int offset, int count)
        {
        }
    }
}
