/*
 * Compresses a byte array into the RefPack format. The output is a header holding the uncompressed
 * size, then commands that carry up to 3 literal bytes plus a back-reference copy, or literals
 * alone, and finally a stop command. Matches are found in two ways: a brute-force scan of the last
 * BruteForceLength bytes, and a lookup of 4-byte values sampled every BlockInterval bytes into
 * blockTracking. Commands are collected as separate chunks and joined into output only when the
 * result is smaller than the input.
 */
using System;
using System.Collections.Generic;

namespace Gibbed.RefPack
{
    public class Compression
    {
        public static bool Compress(byte[] input, out byte[] output)
        {
            return Compress(input, out output, CompressionLevel.Max);
        }

        /// <summary>
        /// Returns false with output null when input is under 16 bytes, or when compression would
        /// not save more than 6 bytes; otherwise output holds the complete stream.
        /// </summary>
        public static bool Compress(byte[] input, out byte[] output, CompressionLevel level)
        {
            if (input.Length >= 0xffffffff)
                throw new InvalidOperationException("input data is too large");

            // Set once a final literal command has already ended the stream, so no separate stop
            // byte is appended.
            var forceCompressed = false;
            var chunks = new List<byte[]>();
            var inputPosition = 0;
            var outputPosition = 0;

            output = null;

            if (input.Length < 16)
                return false;

            // Sampled positions pass through prequeue before they become searchable, so the newest
            // PrequeueLength samples are not looked up yet. positionQueue holds the searchable
            // ones, oldest first. blockTracking maps each 4-byte value to its positions.
            var positionQueue = new Queue<KeyValuePair<int, int>>();
            var prequeue = new Queue<KeyValuePair<int, int>>();
            var lookupCache = new Queue<List<int>>();

            var blockTracking = new Dictionary<int, List<int>>();

            var position = 0;

            while (inputPosition < input.Length)
            {
                // Samples 4-byte values at BlockInterval steps up to the current position,
                // stopping 16 bytes before the end so that each read stays in range.
                while (inputPosition > position + level.BlockInterval && input.Length - inputPosition > 16)
                {
                    if (prequeue.Count >= level.PrequeueLength)
                    {
                        var node = prequeue.Dequeue();
                        positionQueue.Enqueue(node);

                        List<int> positions;
                        if (!blockTracking.TryGetValue(node.Key, out positions))
                        {
                            positions = lookupCache.Count > 0 ? lookupCache.Dequeue() : new List<int>();
                            blockTracking[node.Key] = positions;
                        }

                        // At most SameValToTrack positions are kept per value; when the list is
                        // full, the lowest position is replaced by the new one.
                        if (positions.Count >= level.SameValToTrack)
                        {
                            int index = 0;
                            int oldestPosition = positions[0];
                            for (int i = 1; i < positions.Count; i++)
                            {
                                if (positions[i] < oldestPosition)
                                {
                                    index = i;
                                    oldestPosition = positions[i];
                                }
                            }

                            positions[index] = node.Value;
                        }
                        else
                        {
                            positions.Add(node.Value);
                        }

                        // Once there are more than QueueLength searchable samples, the oldest is
                        // removed from its value's list, which limits how far back the lookup
                        // reaches.
                        if (positionQueue.Count > level.QueueLength)
                        {
                            var oldNode = positionQueue.Dequeue();

                            positions = blockTracking[oldNode.Key];
                            for (int i = 0; i < positions.Count; i++)
                            {
                                if (positions[i] == oldNode.Value)
                                {
                                    positions.RemoveAt(i);
                                    break;
                                }
                            }

                            // If there's no values left, stuff the list into a queue for later recycling
                            if (positions.Count == 0)
                            {
                                blockTracking.Remove(oldNode.Key);
                                lookupCache.Enqueue(positions);
                            }
                        }
                    }

                    var nextNode =
                        new KeyValuePair<int, int>(BitConverter.ToInt32(input, position), position);
                    position += level.BlockInterval;
                    prequeue.Enqueue(nextNode);
                }

                // With fewer than 4 bytes left, they are emitted as the stop command, whose
                // control byte is 0xFC plus the count. For example, 2 bytes left give 0xFE
                // followed by those 2 bytes.
                if (input.Length - inputPosition < 4)
                {
                    var newchunk = new byte[input.Length - inputPosition + 1];
                    newchunk[0] = (byte) (0xFC | (input.Length - inputPosition));
                    Array.Copy(input, inputPosition, newchunk, 1, input.Length - inputPosition);
                    chunks.Add(newchunk);
                    inputPosition += (newchunk.Length - 1);
                    outputPosition += newchunk.Length;
                    forceCompressed = true;
                    continue;
                }

                var bestStart = 0;
                var bestLength = 0;
                var bestIndex = 0;
                var sequenceFound = false;

                // On success bestIndex is the number of literal bytes before the match and
                // bestStart is the match's source position.
                if (FindSequence(input, inputPosition, ref bestStart, ref bestLength, ref bestIndex, blockTracking, level))
                    sequenceFound = true;
                else
                {
                    // With no match at the current position, probes every 4 bytes ahead. A hit's
                    // bestIndex is shifted by the distance probed, so the skipped bytes become
                    // literals.
                    int i;
                    for (i = inputPosition + 4; !sequenceFound && i + 3 < input.Length; i += 4)
                    {
                        var nextPosition = i - inputPosition;
                        if (FindSequence(input, i, ref bestStart, ref bestLength, ref bestIndex, blockTracking, level))
                        {
                            bestIndex += nextPosition;
                            sequenceFound = true;
                        }
                    }

                    // A value still at int.MaxValue means no match was found anywhere, so the rest
                    // of the input is literal.
                    if (bestIndex == int.MaxValue)
                        bestIndex = input.Length - inputPosition;
                }

                // Literals beyond 3 go out as literal-only commands whose size is a multiple of 4,
                // at most 0x70, with control byte 0xE0 plus size/4 minus 1. For example, 10
                // literals give an 8-byte command with 0xE1, and the last 2 ride in the copy
                // command.
                while (bestIndex >= 4)
                {
                    var chunkSize = bestIndex & ~3;

                    if (chunkSize > 0x70)
                        chunkSize = 0x70;

                    var chunk = new byte[chunkSize + 1];
                    chunk[0] = (byte) (0xE0 | (chunkSize >> 2) - 1);

                    Array.Copy(input, inputPosition, chunk, 1, chunkSize);
                    chunks.Add(chunk);
                    inputPosition += chunkSize;
                    outputPosition += chunk.Length;

                    bestIndex -= chunkSize;
                }

                // With no match, the fewer than 4 bytes left over are handled by the tail case on
                // the next pass.
                if (sequenceFound == false)
                    continue;

                if (FindRunLength(input, bestStart, inputPosition + bestIndex) < bestLength)
                    break;

                // Long matches are split into copies of at most 0x404 bytes; only the first piece
                // carries the literals.
                while (bestLength > 0)
                {
                    var copyOffsetLength = bestLength;

                    if (copyOffsetLength > 0x404)
                        copyOffsetLength = 0x404;

                    bestLength -= copyOffsetLength;

                    // This is the distance minus 1 from the copy's destination, after the
                    // literals, back to its source. It stays the same across split pieces because
                    // inputPosition and bestStart advance together.
                    var copyOffsetPosition = inputPosition - bestStart + bestIndex - 1;
                    byte[] chunk;

                    // The 2-byte form covers lengths 3 to 10 within 1024 bytes back. For example,
                    // 2 literals, length 5 and distance 100 give bytes 0x0A and 0x63: literals in
                    // bits 0-1, length minus 3 in bits 2-4, and offset bits 8-9 in bits 5-6.
                    if (copyOffsetLength <= 10 && copyOffsetPosition <= 0x3FF)
                    {
                        chunk = new byte[bestIndex + 2];
                        chunk[0] =
                            (byte)
                                ((bestIndex & 0x03) | (((copyOffsetLength - 3) << 2) & 0x1C) |
                                 ((copyOffsetPosition >> 3) & 0x60));
                        chunk[1] = (byte) (copyOffsetPosition & 0xFF);
                    }
                    else if (copyOffsetLength <= 67 && copyOffsetPosition <= 0x3FFF)
                    {
                        // The 3-byte form covers lengths up to 67 within 16384 bytes back. It
                        // holds length minus 4 in the first byte, literals in the top 2 bits of
                        // the second, then a 14-bit offset.
                        chunk = new byte[bestIndex + 3];
                        chunk[0] = (byte) (0x80 | ((copyOffsetLength - 4) & 0x3F));
                        chunk[1] = (byte) (((bestIndex << 6) & 0xC0) | ((copyOffsetPosition >> 8) & 0x3F));
                        chunk[2] = (byte) (copyOffsetPosition & 0xFF);
                    }
                    else
                    {
                        // The 4-byte form puts the literals, bit 16 of the offset and bits 8-9 of
                        // length minus 5 in the first byte, then the offset's low 16 bits, then
                        // the low byte of length minus 5.
                        chunk = new byte[bestIndex + 4];
                        chunk[0] =
                            (byte)
                                (0xC0 | bestIndex | (((copyOffsetLength - 5) >> 6) & 12) |
                                 ((copyOffsetPosition >> 12) & 16));
                        chunk[1] = (byte) ((copyOffsetPosition >> 8) & 0xFF);
                        chunk[2] = (byte) (copyOffsetPosition & 0xFF);
                        chunk[3] = (byte) ((copyOffsetLength - 5) & 0xFF);
                    }

                    // Literal bytes follow the command bytes in the same chunk.
                    if (bestIndex > 0)
                        Array.Copy(input, inputPosition, chunk, chunk.Length - bestIndex, bestIndex);

                    chunks.Add(chunk);
                    inputPosition += copyOffsetLength + bestIndex;
                    outputPosition += chunk.Length;

                    bestStart += copyOffsetLength;
                    bestIndex = 0;
                }
            }

            // The chunks plus 6 must stay under the input length; otherwise false is returned and
            // output stays null.
            if (outputPosition + 6 < input.Length)
            {
                output = new byte[outputPosition + (input.Length > 0xFFFFFF ? 6 : 5) + (forceCompressed == true ? 0 : 1)];

                outputPosition = 0;

                // Inputs over 0xFFFFFF bytes need a 4-byte size, marked by 0x90 instead of 0x10 in
                // the first header byte. The size is stored big-endian.
                if (input.Length > 0xFFFFFF)
                {
                    output[outputPosition++] = 0x90;
                    output[outputPosition++] = 0xFB;
                    output[outputPosition++] = (byte) (input.Length >> 0x18);
                    output[outputPosition++] = (byte) (input.Length >> 0x10);
                    output[outputPosition++] = (byte) (input.Length >> 0x08);
                    output[outputPosition++] = (byte) (input.Length >> 0x00);
                }
                else
                {
                    output[outputPosition++] = 0x10;
                    output[outputPosition++] = 0xFB;
                    output[outputPosition++] = (byte) (input.Length >> 0x10);
                    output[outputPosition++] = (byte) (input.Length >> 0x08);
                    output[outputPosition++] = (byte) (input.Length >> 0x00);
                }

                foreach (var chunk in chunks)
                {
                    Array.Copy(chunk, 0, output, outputPosition, chunk.Length);
                    outputPosition += chunk.Length;
                }

                // Without a tail command, a lone 0xFC ends the stream, a stop with no literals.
                if (forceCompressed == false)
                    output[output.Length - 1] = 0xFC;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Finds the best earlier match for a destination among the 4 bytes starting at offset. It
        /// writes the source to bestStart, the length to bestLength and the literal count before
        /// the match to bestIndex. Returns true only if it improved on the values passed in. A
        /// bestLength under 3 is first reset to 3, with bestIndex set to int.MaxValue.
        /// </summary>
        private static bool FindSequence(byte[] data, int offset,
            ref int bestStart, ref int bestLength, ref int bestIndex,
            Dictionary<int, List<int>> blockTracking,
            CompressionLevel level)
        {
            // The brute-force window reaches up to BruteForceLength bytes before offset, clipped
            // at the start of data.
            var windowStart = -level.BruteForceLength;

            if (offset < level.BruteForceLength)
                windowStart = -offset;

            int start;

            if (offset > 4)
                start = -3;
            else
                start = offset - 3;

            var sequenceFound = false;

            if (bestLength < 3)
            {
                bestLength = 3;
                bestIndex = int.MaxValue;
            }

            // Holds up to 4 destination bytes, fewer near the end of data.
            var compareData = new byte[data.Length - offset > 4 ? 4 : data.Length - offset];

            for (var j = 0; j < compareData.Length; j++)
                compareData[j] = data[offset + j];

            for (var i = start; i >= windowStart && bestLength < 0x404; i--)
            {
                var byteData = data[i + offset];

                for (var j = 0; j < compareData.Length; j++)
                {
                    // The source at offset+i must lie before the destination at offset+j, and at
                    // most 0x20000 bytes back.
                    if (byteData == compareData[j] && i < j && i - j >= -0x20000)
                    {
                        var newLength = FindRunLength(data, offset + i, offset + j);

                        // A longer match wins, or an equal one with fewer literals. The minimum
                        // length grows with distance: 3 within 0x400, 4 within 0x4000 and 5
                        // beyond, matching what the three copy forms can encode.
                        if ((newLength > bestLength || (newLength == bestLength && j < bestIndex)) &&
                            (newLength >= 5 || (newLength >= 4 && (i - j > -0x4000)) ||
                             (newLength >= 3 && (i - j > -0x400))))
                        {
                            sequenceFound = true;
                            bestStart = offset + i;
                            bestLength = newLength;
                            bestIndex = j;
                        }
                    }
                }
            }

            // Also checks sampled positions whose 4-byte value equals the bytes at offset+3 down
            // to offset. The remaining-length check keeps each 4-byte read in range.
            if (blockTracking.Count > 0 && data.Length - offset > 16)
            {
                if (bestLength < 0x404)
                {
                    for (var i = 0; i < 4; i++)
                    {
                        var checkPosition = (offset + 3) - i;
                        var offsetCorrection = i > 3 ? i - 3 : 0;
                        var hash = BitConverter.ToInt32(data, checkPosition);

                        List<int> positions;
                        if (blockTracking.TryGetValue(hash, out positions))
                        {
                            foreach (var position in positions)
                            {
                                var checkLocation = position + offsetCorrection;

                                // Skips samples that lie roughly 0x20000 bytes or more back, too
                                // far for a copy to reach.
                                if (position + 0x20000 < offset + 8)
                                    continue;

                                var newLength = FindRunLength(data, checkLocation, checkPosition + offsetCorrection);

                                // Sampled matches must be at least 5 bytes long and longer than
                                // the current best. A match starting at offset+3-i needs 3-i
                                // literals before it.
                                if (newLength >= 5 && newLength > bestLength)
                                {
                                    sequenceFound = true;
                                    bestStart = checkLocation;
                                    bestLength = newLength;

                                    if (i < 3)
                                        bestIndex = 3 - i;
                                    else
                                        bestIndex = 0;
                                }

                                if (bestLength > 0x404)
                                    break;
                            }
                        }

                        if (bestLength > 0x404)
                            break;
                    }
                }
            }

            return sequenceFound;
        }

        /// <summary>
        /// Counts matching bytes from source and destination, assuming their first bytes already
        /// match, so the result is between 1 and 0x404. The ranges may overlap: with the source one
        /// byte before the destination in a run of equal bytes, the whole run matches.
        /// </summary>
        private static int FindRunLength(byte[] data, int source, int destination)
        {
            var sourceTail = source + 1;
            var destinationTail = destination + 1;

            while (destinationTail < data.Length &&
                   data[sourceTail] == data[destinationTail] &&
                   destinationTail - destination < 0x404)
            {
                sourceTail++;
                destinationTail++;
            }

            return destinationTail - destination;
        }
    }
}
