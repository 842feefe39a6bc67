/*
 * Reads and writes JPEG images that are stored either as plain JPEG bytes or as a 24-byte header
 * followed by an encoded JPEG payload, where the header's first four bytes hold the payload
 * length. The readers check the first four bytes. A JPEG marker means the stream is read directly.
 * A value equal to the stream length minus 24 means the rest of the header is skipped, the payload
 * is decoded into memory through CreateDecoderStream, and the result is checked to be a JPEG. An
 * optional alpha mask sits in an APP0 segment tagged "ALFA" just after the JFIF segment; readers
 * either combine it with the image, copy it out, or pass it to caller-supplied handlers. The
 * writers emit WriteHeader's bytes, encode the payload through CreateEncoderStream, turn non-JPEG
 * input into a JPEG plus a PNG mask with CreateStreams and InsertAlfaMask, and then patch the
 * length field.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Drawing.Imaging;
using System.Drawing;
using System.IO;
using Sims4.GameData.IO;

namespace Sims4.UserData
{
    public static class TrayImageUtility
    {
        /// <summary>
        /// Turns a stream positioned at the start of a JPEG into an image object;
        /// ReadImageWithDefaultHandlers passes it as bmHandler, so it decodes both the main image
        /// and the mask bytes.
        /// </summary>
        public static Func<Stream, object> ImageHandler;
        /// <summary>
        /// Receives (image, mask) and returns the combined image; when it returns null, the generic
        /// reader falls back to the unmasked image.
        /// </summary>
        public static Func<object, object, object> MaskHandler;

        /// <summary>
        /// Wraps input in a read-mode CryptoStreamEx driven by a CryptoTransformOneCode built from
        /// the 8-byte key; the key must match CreateEncoderStream's, or files written by
        /// WriteImageFromStream will not decode.
        /// </summary>
        private static Stream CreateDecoderStream(Stream input)
        {
            byte[] key = new byte[]
            {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00}; // key placeholder
            CryptoTransformOneCode transform = new CryptoTransformOneCode(key);
            return new CryptoStreamEx(input, transform, CryptoStreamMode.Read, true);
        }

        /// <summary>
        /// Write-mode counterpart of CreateDecoderStream; WriteImageFromStream pushes the JPEG
        /// payload through it into a buffer that already holds the 24-byte header.
        /// </summary>
        internal static Stream CreateEncoderStream(Stream input)
        {
            byte[] key = new byte[]
            {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00}; // key placeholder
            CryptoTransformOneCode transform = new CryptoTransformOneCode(key);
            return new CryptoStreamEx(input, transform, CryptoStreamMode.Write, true);
        }

        /// <summary>
        /// The readers wrap a stream this way only after the 24-byte header has been consumed, so
        /// input is expected to sit at the start of the encoded payload.
        /// </summary>
        public static Stream OpenStream(Stream input)
        {
            return TrayImageUtility.CreateDecoderStream(input);
        }
        /// <summary>
        /// Reads an InputStream and converts it to an Image and (optionally) a mask.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static Image ReadImage(String filename)
        {
            int v;
            return ReadImage(filename, out v);
        }
        /// <summary>
        /// Copies the whole file into memory so the stream reader gets a seekable stream with a
        /// known Length, which the length-minus-24 check needs when the file is in the encoded
        /// form.
        /// </summary>
        public static Image ReadImage(String filename, out int version)
        {
            using (FileStream fs = SafeFileAccess.OpenRead(filename, 4096, FileOptions.None))
            {
                // ms is not disposed because the returned Bitmap is built on it, and a GDI+ Bitmap
                // keeps reading its source stream for its lifetime.
                MemoryStream ms = new MemoryStream();
                fs.CopyTo(ms);
                ms.Position = 0;
                return ReadImage(ms, out version);
            }
        }
        public static Image ReadImage(Stream input, long inputLength = -1)
        {
            int version;
            return ReadImage(input, out version, inputLength);
        }
        /// <summary>
        /// version is 0 for a plain JPEG; for an encoded resource it is byte 16 of the header, or
        /// -1 or -2 after the special cases below. inputLength of -1 means unknown, in which case
        /// the encoded form is recognised only on a seekable stream.
        /// </summary>
        public static Image ReadImage(Stream input, out int version, long inputLength = -1)
        {
            byte[] headerBuffer = new byte[4];
            // These four bytes serve both as the format check and, for the encoded form, as the
            // payload size.
            if (input.Read(headerBuffer, 0, 4) != 4)
                throw new Exception("StreamTooShort");

            version = 0;
            // If image is a raw jpeg then read it directly, otherwise assume it's an encoded resource
            Stream encodedImage;
            // Read little-endian, the JPEG bytes FF D8 FF En give 0xEnFFD8FF; the mask clears the
            // low nibble of n, so APP0 to APP15 all pass. For example, FF D8 FF E1 gives
            // 0xE1FFD8FF, which masks to 0xE0FFD8FF.
            UInt32 header = BitConverter.ToUInt32(headerBuffer, 0);
            if ((header & 0xF0FFFFFFu) == 0xE0FFD8FFu)
            {
                encodedImage = input;
            }
            else if ((inputLength != -1 && header == (inputLength - 24)) || (input.CanSeek && header == (input.Length - 24)))
            {
                // Reached when the size field equals the total length minus 24; for example, a
                // 1024-byte stream must start with 1000. The remaining 20 header bytes are read
                // here, so headerBuffer[i] is stream byte i + 4.
                headerBuffer = new byte[20];
                input.Read(headerBuffer, 0, 20);
                // headerBuffer[12] is stream byte 16, the version byte in WriteHeader's layout.
                version = headerBuffer[12];
                if (version == 1)
                {
                    // Bytes 16 to 23 read as one number equal 1 only when byte 16 is 1 and the
                    // other seven are zero. That is exactly what WriteHeader writes, so images
                    // written by WriteImageFromStream report version -1.
                    UInt64 versionFlagged = BitConverter.ToUInt64(headerBuffer, 12);
                    if (versionFlagged == 1)
                        version = -1;   // Not flagged, unknown.
                }
                byte[] encodedImageBytes;
                using (Stream inputDecode = CreateDecoderStream(input))
                {
                    encodedImageBytes = new byte[header];
                    inputDecode.Read(encodedImageBytes, 0, (int)header);
                }
                // From here encodedImage is a MemoryStream this method owns, which is why disposal
                // below checks encodedImage != input.
                encodedImage = new MemoryStream(encodedImageBytes);
                headerBuffer = new byte[4];
                if (encodedImage.Read(headerBuffer, 0, 4) != 4)
                    throw new Exception("StreamTooShort");
                header = BitConverter.ToUInt32(headerBuffer, 0);
                // The decoded payload must itself begin with the JPEG SOI and an APPn marker,
                // using the same mask as the plain-JPEG check.
                if ((header & 0xF0FFFFFFu)
                    != 0xE0FFD8FFu)
                    throw new Exception("ResourceNotAJPEG");
                // With precedence applied, version 2 becomes -2 when the last eight payload bytes
                // are all zero, or when the final byte pair equals 55807 and the pair ending eight
                // bytes earlier does not; each pair is read as last byte * 256 + the byte before
                // it.
                if (version == 2 && encodedImageBytes.Length > 8)
                {
                    int length = encodedImageBytes.Length;
                    if ((BitConverter.ToUInt64(encodedImageBytes, length - 8) == 0)
                        || ((encodedImageBytes[length - 1] << 8) + encodedImageBytes[length - 2] == 55807)
                        && ((encodedImageBytes[length - 9] << 8) + encodedImageBytes[length - 10] != 55807))
                        version = -2;
                }
            }
            else
                throw new System.IO.InvalidDataException("NotAnImage");

            // Counts the bytes consumed from encodedImage so the stream can be rewound to the JPEG
            // start before decoding; it starts at 4 for the marker bytes already read.
            int headerLength = 4;
            if ((header & 0xF0FFFFFFu) == 0xE0FFD8FFu)
            {
                // This could be JPEG and can contain alpha information.
                if ((header & 0xFF000000u) >> 24 == 0xE0u)
                {
                    // A top byte of E0 means an APP0 marker. Its 18 following bytes are the
                    // 16-byte JFIF segment (length field included) plus the two bytes of the next
                    // marker.
                    headerBuffer = new byte[18];
                    if (encodedImage.Read(headerBuffer, 0, 18) != 18)
                        throw new Exception("StreamTooShort");
                    // Only the low byte of the big-endian segment length is compared with 16, and
                    // the segment tag must be "JFIF".
                    if (headerBuffer[1] != 16 || Encoding.ASCII.GetString(headerBuffer, 2, 4) != "JFIF")
                        throw new System.IO.InvalidDataException("NotAJPEG");

                    headerLength += 18;
                    // The last two of the 18 bytes are the next marker; FF E0 means another APP0
                    // segment, which is where an alpha mask is stored.
                    if (headerBuffer[16] == 0xFF && headerBuffer[17] == 0xE0)
                    {
                        if (encodedImage.Read(headerBuffer, 0, 10) != 10)
                            throw new Exception("StreamTooShort");
                        headerLength += 10;
                        // These 10 bytes are the segment's 2-byte length, its 4-byte tag and a
                        // 4-byte big-endian mask size.
                        if (Encoding.ASCII.GetString(headerBuffer, 2, 4) == "ALFA"
                            || Encoding.ASCII.GetString(headerBuffer, 2, 4) == "ALFJ")
                        {
                            // Only the low two bytes of the 4-byte size are used; for example, 00
                            // 00 12 34 gives a 4660-byte mask.
                            headerBuffer = new byte[(headerBuffer[8] << 8) + headerBuffer[9]];       // headerBuffer[8] is MSB, headerBuffer[9] is LSB.  This is the size of alpha mask
                            encodedImage.Read(headerBuffer, 0, headerBuffer.Length);
                            // Rewinds headerLength (32) plus the mask length, which places the
                            // stream back at the JPEG's first byte so the Bitmap decodes the whole
                            // image.
                            encodedImage.Seek(-(headerLength + headerBuffer.Length), System.IO.SeekOrigin.Current);
                            using (Bitmap bm = new Bitmap(encodedImage))
                            {
                                using (Bitmap bmMask = new Bitmap(new MemoryStream(headerBuffer)))
                                {
                                    // The using blocks dispose bm and bmMask when this returns;
                                    // encodedImage is disposed first, but only when this method
                                    // created it.
                                    Bitmap result = SeldaZa.Drawing.ImageTools.MaskImage(bm, bmMask);
                                    if (encodedImage != input)
                                        encodedImage.Dispose();
                                    return result;
                                }
                            }
                        }
                    }
                }
                else if ((header & 0xFF000000u) >> 24 == 0xE1u)
                {
                    // A top byte of E1 means an APP1 segment, which must carry a big-endian length
                    // of at least 6 and the tag "Exif".
                    headerBuffer = new byte[6];
                    if (encodedImage.Read(headerBuffer, 0, 6) != 6)
                        throw new Exception("StreamTooShort");
                    if ((headerBuffer[1] | headerBuffer[0] << 8) < 6 || Encoding.ASCII.GetString(headerBuffer, 2, 4) != "Exif")
                        throw new System.IO.InvalidDataException("NotAJPEG");
                    headerLength += 6;
                }
            }
            else
                throw new System.IO.InvalidDataException("NotAJPEG");

            // Rewinds to the JPEG start. Other APPn markers consumed only the initial 4 bytes, so
            // they rewind by 4.
            encodedImage.Seek(-headerLength, System.IO.SeekOrigin.Current);
            // encodedImage stays open because the Bitmap keeps reading from it.
            return new Bitmap(encodedImage);
        }
        /// <summary>
        /// Decodes and reads the image off the datastream.
        /// </summary>
        /// <param name="filename">The filename of the image.</param>
        /// <param name="output">The stream to write the image to. If null, don't write out the stream.</param>
        public static void ReadImageAsPngStream(String filename, Stream output)
        {
            using (FileStream fs = SafeFileAccess.OpenRead(filename, 4096, FileOptions.None))
            {
                ReadImageAsPngStream(fs, output);
            }
        }
        /// <summary>
        /// When output is null nothing is read and input is left untouched; otherwise the decoded
        /// image, including any applied mask, is re-encoded as PNG and the version is discarded.
        /// </summary>
        public static void ReadImageAsPngStream(Stream input, Stream output, int inputLength = -1)
        {
            if (output != null)
            {
                int version;
                Image image = TrayImageUtility.ReadImage(input, out version, inputLength);
                image.Save(output, ImageFormat.Png);
            }
        }

        /// <summary>
        /// Reads the tray image.
        /// </summary>
        /// <param name="filename">The filename of the tray image.</param>
        /// <param name="outputImage">The return memory stream.</param>
        /// <param name="outputMask">The return memory stream. Null can be specified if not interested in mask.</param>
        public static void ReadImageToStream(String filename, Stream outputImage, Stream outputMask)
        {
            using (FileStream fs = SafeFileAccess.OpenRead(filename, 4096, FileOptions.None))
            {
                ReadImageToStream(fs, outputImage, outputMask);
            }
        }
        /// <summary>
        /// Unlike ReadImage, this copies raw bytes instead of decoding. outputImage receives the
        /// JPEG from its first byte to the end, including any ALFA segment, and outputMask receives
        /// only the mask bytes. The rewinds require encodedImage to be seekable, which holds for
        /// the decoded MemoryStream.
        /// </summary>
        public static void ReadImageToStream(Stream input, Stream outputImage, Stream outputMask, long inputLength = -1)
        {
            byte[] headerBuffer = new byte[4];
            if (input.Read(headerBuffer, 0, 4) != 4)
                throw new System.IO.InvalidDataException("StreamTooShort");
            
            // If image is a raw jpeg then read it directly, otherwise assume it's an encoded resource
            Stream encodedImage;
            UInt32 header = BitConverter.ToUInt32(headerBuffer, 0);
            // Only the exact FF D8 FF E0 sequence is accepted here, not the other APPn markers
            // that ReadImage allows.
            if (header == 0xE0FFD8FFu)
            {
                encodedImage = input;
            }
            else if ((inputLength != -1 && header == (inputLength - 24)) || (input.CanSeek && header == (input.Length - 24)))
            {
                // The 20 header bytes after the size field are skipped without looking at the
                // version, by seeking when possible and otherwise by reading and discarding them.
                if (!input.CanSeek)
                {
                    headerBuffer = new byte[20];
                    input.Read(headerBuffer, 0, 20);
                }
                else
                {
                    input.Seek(20, System.IO.SeekOrigin.Current);
                }
                byte[] encodedImageBytes;
                using (Stream inputDecode = CreateDecoderStream(input))
                {
                    encodedImageBytes = new byte[header];
                    inputDecode.Read(encodedImageBytes, 0, (int)header);
                }
                encodedImage = new MemoryStream(encodedImageBytes);
                headerBuffer = new byte[4];
                if (encodedImage.Read(headerBuffer, 0, 4) != 4)
                    throw new System.IO.InvalidDataException("StreamTooShort");
                header = BitConverter.ToUInt32(headerBuffer, 0);
                if (header != 0xE0FFD8FFu)
                    throw new System.IO.InvalidDataException("ResourceNotAJPEG");
            }
            else
                throw new System.IO.InvalidDataException("NotAnImage");

            // Assumes the JFIF APP0 segment directly follows the marker, so an Exif-first JPEG is
            // rejected with "NotAJPEG".
            headerBuffer = new byte[18];                      
            if (encodedImage.Read(headerBuffer, 0, 18) != 18)
                throw new System.IO.InvalidDataException("StreamTooShort");
            if (headerBuffer[1] != 16 || Encoding.ASCII.GetString(headerBuffer, 2, 4) != "JFIF")
                throw new System.IO.InvalidDataException("NotAJPEG");

            if (outputMask != null)
            {
                // The next 10 bytes are read without first checking that they start an APP0
                // marker; only the "ALFA" tag decides whether they are a mask header. They
                // overwrite the first 10 bytes of the 18-byte buffer.
                if (encodedImage.Read(headerBuffer, 0, 10) != 10)
                    throw new System.IO.InvalidDataException("StreamTooShort");
                if (Encoding.ASCII.GetString(headerBuffer, 2, 4) == "ALFA")
                {
                    // Same size rule as ReadImage: only the low two bytes of the 4-byte big-endian
                    // size are used.
                    headerBuffer = new byte[(headerBuffer[8] << 8) + headerBuffer[9]];
                    encodedImage.Read(headerBuffer, 0, headerBuffer.Length);
                    outputMask.Write(headerBuffer, 0, headerBuffer.Length);
                    // Undoing the mask read lets the fixed 32-byte rewind below land on the JPEG's
                    // first byte.
                    encodedImage.Seek(-headerBuffer.Length, System.IO.SeekOrigin.Current);
                }
                // Move back to the start of the data, 4 (signature) + 18 (header) + 10 (APP segment)
                encodedImage.Seek(-32, System.IO.SeekOrigin.Current);
            }
            else
            {
                // go back to start of header
                encodedImage.Seek(-22, System.IO.SeekOrigin.Current);
            }
            // Copies from the JPEG start to the end of encodedImage; for a plain JPEG this is the
            // rest of input.
            encodedImage.CopyTo(outputImage);
        }

        public static void WriteImageFromStream(String filename, Stream imageStream, Stream maskStream = null)
        {
            // File.Create truncates any existing file at that path.
            using (FileStream fs = File.Create(filename))
            {
                WriteImageFromStream(fs, imageStream, maskStream);
            }
        }
        /// <summary>
        /// Builds the whole result in memory first because the size field at offset 0 is only known
        /// after the payload has been encoded, and is then patched before anything reaches output.
        /// </summary>
        public static void WriteImageFromStream(Stream output, Stream imageStream, Stream maskStream = null)
        {
            using (MemoryStream unencoded = new MemoryStream())
            {
                // The header goes in first, unencoded, so the encoder's output starts at offset
                // 24.
                WriteHeader(unencoded);
                using (Stream s = CreateEncoderStream(unencoded))
                {
                    if (maskStream == null)
                    {
                        byte[] headerBuffer = new byte[4];
                        // A plain JPEG starts with FF D8 FF E0, which reads little-endian as
                        // 0xE0FFD8FF; anything else is treated as another image format.
                        imageStream.Read(headerBuffer, 0, 4);
                        if(BitConverter.ToUInt32(headerBuffer,0) != 0xE0FFD8FFu)
                        {
                            // Rewinds the four sniffed bytes so Image.FromStream sees the whole
                            // image; imageStream must be seekable here.
                            imageStream.Seek(-4, SeekOrigin.Current);
                            //converting from png, masked tiff etc
                            Image image = Image.FromStream(imageStream);

                            Stream imageData = new MemoryStream();
                            Stream maskData = new MemoryStream();
                            // Splits the image into a quality-90 JPEG and a PNG of its alpha
                            // channel.
                            CreateStreams(image, 90, ref imageData, ref maskData);

                            //reset position to beginning of stream.
                            imageData.Position = 0;
                            maskData.Position = 0;

                            // Writes the JPEG with the alpha PNG added as an ALFA segment.
                            InsertAlfaMask(s, imageData, maskData);
                        }
                        else
                        {
                            //It is a JPEG image. Write the image as is.
                            s.Write(headerBuffer, 0, 4);
                            // A plain JPEG without a separate mask passes through unchanged,
                            // keeping any ALFA segment it already has.
                            imageStream.CopyTo(s);
                        }

                    }
                    else
                    {
                        //Assume it's a validated jpeg stream and mask stream and insert alpha mask
                        InsertAlfaMask(s, imageStream, maskStream);
                    }
                    // s is closed before unencoded's length is read, so anything the encoder
                    // writes on close is counted in the size field.
                    s.Close();
                }
                unencoded.Position = 0;
                // Overwrites the first four bytes with the payload size; for example, a 1024-byte
                // buffer gets 1000, which is the length-minus-24 value the readers check for.
                unencoded.Write(BitConverter.GetBytes((UInt32)unencoded.Length - 24), 0, 4);
                unencoded.Position = 0;

                // Write the image encoded
                unencoded.CopyTo(output);
            }
        }

        private static void WriteHeader(Stream output)
        {
            // Bytes 0 to 3 hold the size patched in later, bytes 8 to 15 a fixed signature, and
            // byte 16 a version of 1, which ReadImage reads as headerBuffer[12].
            byte[] headerBuffer = new byte[] { 0x00, 0x00, 0x00, 0x00,  // Placeholder for 4-byte size.
                                                        0x00, 0x00, 0x00, 0x00,
                                                        /* signature */ 0x8E, 0xFC, 0x24, 0x48, 0x9B, 0x78, 0x0E, 0x3C,
                                                        /* version   */ 0x01,  0x00, 0x00, 0x00,
                                                        0x00, 0x00, 0x00, 0x00 };
            output.Write(headerBuffer, 0, 24);
        }

        /// <summary>
        /// Copies the SOI and JFIF segment, places the ALFA segment holding the mask directly after
        /// them, and then copies the rest of the JPEG. The readers look for the mask only in that
        /// position.
        /// </summary>
        private static void InsertAlfaMask(Stream output, Stream imageStream, Stream maskStream)
        {
            byte[] headerBuffer = new byte[20];
            // Twenty bytes are 2 for SOI plus the 18-byte JFIF segment (2 marker, 2 length, 14
            // data).
            if (imageStream.Read(headerBuffer, 0, 2) != 2)
                throw new System.IO.InvalidDataException("StreamTooShort");
            if (BitConverter.ToUInt16(headerBuffer, 0) != 0xD8FF)    // FFD8 SOI marker
                throw new System.IO.InvalidDataException("NotAJPEG");
            if (imageStream.Read(headerBuffer, 2, 18) != 18)
                throw new System.IO.InvalidDataException("StreamTooShort");
            // ToUInt16 reads little-endian, so the bytes FF E0 appear as 0xE0FF and the length
            // bytes 00 10 as 0x1000.
            if (BitConverter.ToUInt16(headerBuffer, 2) != 0xE0FF    // FFE0 APP0 marker
                || BitConverter.ToUInt16(headerBuffer, 4) != 0x1000    // Length 16
                || Encoding.ASCII.GetString(headerBuffer, 6, 4) != "JFIF")    // JFIF APP0
                throw new System.IO.InvalidDataException("NotAJPEG");

            // Copy the SOI marker and the JFIF APP0 segment
            output.Write(headerBuffer, 0, 20);

            // Check whether the next segment is already an alpha mask
            if (imageStream.Read(headerBuffer, 0, 12) != 12)
                throw new System.IO.InvalidDataException("StreamTooShort");
            // The 12 bytes are the next segment's 2-byte marker, 2-byte length and its next 8
            // bytes, with the tag at offsets 4 to 7. The ALFA segment is inserted only when the
            // marker is not FF E0 and the tag is not "ALFA"; otherwise the bytes pass through.
            if (BitConverter.ToUInt16(headerBuffer, 0) != 0xE0FF    // FFE0 APP0 marker
                && Encoding.ASCII.GetString(headerBuffer, 4, 4) != "ALFA")
            {
                // Insert an ALFA segment holding the mask
                output.Write(new byte[] { 0xFF, 0xE0 }, 0, 2);     // APP0 marker
                // The 16-bit segment length counts its own 2 bytes, the 4-byte tag and the 4-byte
                // size plus the mask; a 500-byte mask gives 510, written big-endian as 01 FE.
                UInt32 length = (UInt32)maskStream.Length + 10;
                output.Write(new byte[] { (byte)((length >> 8) & 0xFF), (byte)(length & 0xFF) }, 0, 2);

                output.Write(Encoding.ASCII.GetBytes("ALFA"), 0, 4);    // ALFA string

                length -= 10;
                // The mask size goes in as 4 big-endian bytes, of which the readers use only the
                // low two.
                output.Write(new byte[] { (byte)((length >> 24) & 0xFF), (byte)((length >> 16) & 0xFF), (byte)((length >> 8) & 0xFF), (byte)(length & 0xFF) }, 0, 4);

                // Copied from maskStream's current position while its full Length was written
                // above, so the stream must be at position 0 for the two to agree.
                maskStream.CopyTo(output);

                // Copy the rest of the header values
                output.Write(headerBuffer, 0, 12);
            }
            else
            {
                // There is already a mask in this stream, keep it
                output.Write(headerBuffer, 0, 12);
            }

            // The rest of the original JPEG, after the 12 bytes already handled, is copied
            // verbatim.
            imageStream.CopyTo(output);
        }

        /// <summary>
        /// Builds an opaque greyscale image whose brightness is the source alpha, so a fully opaque
        /// pixel becomes white; the image must be a Bitmap, and the return value is always true.
        /// </summary>
        private static unsafe bool ExtractMaskFromImage(Image image, out Image mask)
        {
            Bitmap bm = image as Bitmap;

            Size size = image.Size;
            // Both sides are locked as 32bpp PArgb, so each pixel is 4 bytes in B, G, R, A order.
            Bitmap resultImage = new Bitmap(bm.Width, bm.Height, PixelFormat.Format32bppPArgb);
            Rectangle rect = new Rectangle(0, 0, size.Width, size.Height);

            BitmapData originalData = bm.LockBits(rect, ImageLockMode.ReadOnly,PixelFormat.Format32bppPArgb);
            BitmapData resultData = resultImage.LockBits(rect, ImageLockMode.WriteOnly,PixelFormat.Format32bppPArgb);

            //copy the alpha value of each pixel into the color channels
            for (int row = 0; row < size.Height; row++)
            {
                // Rows are addressed through Stride, since a row can be longer than 4 * width
                // bytes.
                byte* originalRow = (byte*)originalData.Scan0 + (row * originalData.Stride);
                byte* resultRow = (byte*)resultData.Scan0 + (row * resultData.Stride);
                for (int col = 0; col < size.Width; col++)
                {
                    //bpp should be 4...
                    int alphaindex = 4 * col;
                    // Copies alpha into blue, green and red and sets alpha to 255; a pixel with
                    // alpha 128 becomes (128, 128, 128, 255).
                    resultRow[alphaindex] = originalRow[alphaindex + 3];
                    resultRow[alphaindex + 1] = originalRow[alphaindex + 3];
                    resultRow[alphaindex + 2] = originalRow[alphaindex + 3];
                    resultRow[alphaindex + 3] = 255;
                }
            }

            resultImage.UnlockBits(resultData);
            bm.UnlockBits(originalData);
            mask = resultImage;
            return true;
        }
        /// <summary>
        /// Encodes the image as a JPEG at the given quality and its alpha as a PNG mask; both ref
        /// outputs are given new MemoryStreams left positioned at their ends, which is why the
        /// caller rewinds them.
        /// </summary>
        private static void CreateStreams(Image image, int quality, 
            ref Stream imageData, ref Stream maskData)
        {
            imageData = new MemoryStream();
            ImageCodecInfo codec = GetEncoderInfo(ImageFormat.Jpeg);
            EncoderParameters jpgParam = new EncoderParameters(1);
            jpgParam.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
            // JPEG has no alpha channel, so transparency survives only through the mask produced
            // below.
            image.Save(imageData, codec, jpgParam);
            imageData.Flush();

            Image mask;
            ExtractMaskFromImage(image, out mask);

            using (mask)
            {
                maskData = new MemoryStream();
                codec = GetEncoderInfo(ImageFormat.Png);
                jpgParam = new EncoderParameters(2);
                // The PNG is requested with an 8-bit colour depth and LZW compression.
                jpgParam.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.ColorDepth, (byte)8);
                jpgParam.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)EncoderValue.CompressionLZW);
                mask.Save(maskData, codec, jpgParam);
            }

            maskData.Flush();
        }

        /// <summary>
        /// Returns the image codec with the given image format
        /// </summary>
        private static ImageCodecInfo GetEncoderInfo(Guid imageFormat)
        {
            // Linear search of the installed GDI+ encoders by format GUID; returns null when none
            // matches.
            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageEncoders();
            for (int i = 0; i < codecs.Length; i++)
            {
                if (codecs[i].FormatID == imageFormat) return codecs[i];
            }
            return null;
        }

        private static ImageCodecInfo GetEncoderInfo(ImageFormat imageFormat)
        {
            return GetEncoderInfo(imageFormat.Guid);
        }

        /// <summary>
        /// inputLength is passed as -1, so the FileStream's own Length is used. fs is disposed on
        /// return, so a handler that reads a plain JPEG directly from fs must finish before it
        /// returns.
        /// </summary>
        public static T ReadImage<T>(String filename, Func<Stream, T> bmHandler, Func<T, T, T> maskHandler)
        {
            using (FileStream fs = SafeFileAccess.OpenRead(filename, 4096, FileOptions.None))
            {
                return ReadImage(fs, -1, bmHandler, maskHandler);
            }
        }
        /// <summary>
        /// Decodes through caller-supplied handlers instead of GDI+. bmHandler gets a stream
        /// positioned at the JPEG start, and maskHandler combines the image with the decoded ALFA
        /// mask. Errors in either handler are swallowed, and the result falls back to the unmasked
        /// image or to default(T).
        /// </summary>
        public static T ReadImage<T>(Stream input, long inputLength, Func<Stream, T> bmHandler, Func<T, T, T> maskHandler)
        {
            byte[] headerBuffer = new byte[4];
            if (input.Read(headerBuffer, 0, 4) != 4)
                throw new Exception("StreamTooShort");

            // If image is a raw jpeg then read it directly, otherwise assume it's an encoded resource
            Stream encodedImage;
            UInt32 header = BitConverter.ToUInt32(headerBuffer, 0);
            // Only the exact FF D8 FF E0 sequence counts as a plain JPEG here.
            if (header == 0xE0FFD8FFu)
            {
                encodedImage = input;
            }
            else if ((inputLength != -1 && header == (inputLength - 24)) || (input.CanSeek && header == (input.Length - 24)))
            {
                // The null check guards only the encoded branch; a plain JPEG reaches bmHandler
                // without it.
                if (bmHandler == null)
                    throw new InvalidOperationException("bmHandler is null.");

                if (!input.CanSeek)
                {
                    headerBuffer = new byte[20];
                    input.Read(headerBuffer, 0, 20);
                }
                else
                {
                    input.Seek(20, System.IO.SeekOrigin.Current);
                }
                byte[] encodedImageBytes;
                using (Stream inputDecode = CreateDecoderStream(input))
                {
                    encodedImageBytes = new byte[header];
                    inputDecode.Read(encodedImageBytes, 0, (int)header);
                }
                encodedImage = new MemoryStream(encodedImageBytes);
                headerBuffer = new byte[4];
                if (encodedImage.Read(headerBuffer, 0, 4) != 4)
                    throw new Exception("StreamTooShort");
                header = BitConverter.ToUInt32(headerBuffer, 0);
                if (header != 0xE0FFD8FFu)
                    throw new Exception("ResourceNotAJPEG");
            }
            else
                throw new System.IO.InvalidDataException("NotAnImage");

            headerBuffer = new byte[18];
            if (encodedImage.Read(headerBuffer, 0, 18) != 18)
                throw new Exception("StreamTooShort");
            if (headerBuffer[1] != 16 || Encoding.ASCII.GetString(headerBuffer, 2, 4) != "JFIF")
                throw new System.IO.InvalidDataException("NotAJPEG");

            // These 10 bytes are read whether or not they start an APP0 segment; only the "ALFA"
            // tag is checked.
            if (encodedImage.Read(headerBuffer, 0, 10) != 10)
                throw new Exception("StreamTooShort");

            // Without a mask, the stream is rewound 32 bytes to the JPEG start and handed over
            // undisposed, since the result may still read from it.
            if (maskHandler == null || Encoding.ASCII.GetString(headerBuffer, 2, 4) != "ALFA")
            {
                // Move back to the start of the data, 4 (signature) + 18 (header) + 10 (APP segment)
                encodedImage.Seek(-(4 + 18 + 10), System.IO.SeekOrigin.Current);
                return bmHandler(encodedImage);
            }
            else
            {
                // Mask size taken from the low two bytes of the big-endian size field, as in the
                // other readers.
                headerBuffer = new byte[(headerBuffer[8] << 8) + headerBuffer[9]];
                encodedImage.Read(headerBuffer, 0, headerBuffer.Length);
                // Move back to the start of the data, 4 (signature) + 18 (header) + 10 (APP segment) + Mask size
                encodedImage.Seek(-(4 + 18 + 10 + headerBuffer.Length), System.IO.SeekOrigin.Current);

                // loaded records that bmHandler produced bm; masked records that maskHandler
                // returned a non-null result. Together they decide what the finally block disposes
                // and what is returned.
                T bm = default(T);
                T bmMask = default(T);
                bool loaded = false;
                bool masked = false;
                try
                {
                    bm = bmHandler(encodedImage);
                    loaded = true;

                    // A failure while decoding or combining the mask is swallowed here, leaving
                    // masked false so the unmasked bm is still returned.
                    try
                    {
                        if (maskHandler != null)
                        {
                            // The same bmHandler decodes the mask bytes, so the mask must be in a
                            // format it can read.
                            bmMask = bmHandler(new MemoryStream(headerBuffer));

                            T result = maskHandler(bm, bmMask);
                            if (result != null)
                            {
                                masked = true;
                                return result;
                            }
                        }
                    }
                    catch { }
                }
                catch { }
                finally
                {
                    // Once a masked result exists, bm and bmMask are no longer returned, so each
                    // is disposed if it implements IDisposable.
                    if (masked)
                    {
                        IDisposable disposableObj = bm as IDisposable;
                        if (disposableObj != null)
                            disposableObj.Dispose();

                        disposableObj = bmMask as IDisposable;
                        if (disposableObj != null)
                            disposableObj.Dispose();
                    }
                    // The unmasked image still reads from the stream, so keep it open
                    if ((masked || !loaded) && encodedImage != input)
                        encodedImage.Dispose();
                }

                // Reached when the mask failed or maskHandler returned null, giving bm, or when
                // bmHandler threw, giving default(T).
                if (loaded)
                    return bm;
                return default(T);
            }
        }

        /// <summary>
        /// Runs the synchronous ReadImage on a task started with Task.Factory.StartNew; the work
        /// itself stays blocking I/O.
        /// </summary>
        public static async System.Threading.Tasks.Task<T> ReadImageAsync<T>(String filename, Func<Stream, T> bmHandler, Func<T, T, T> maskHandler)
        {
            return (await System.Threading.Tasks.Task<T>.Factory.StartNew(delegate() { return ReadImage(filename, bmHandler, maskHandler); }));
        }

        /// <summary>
        /// input is read on another thread, so the caller must not use it until the returned task
        /// completes.
        /// </summary>
        public static async System.Threading.Tasks.Task<T> ReadImageAsync<T>(Stream input, long inputLength, Func<Stream, T> bmHandler, Func<T, T, T> maskHandler)
        {
            return (await System.Threading.Tasks.Task<T>.Factory.StartNew(delegate() { return ReadImage(input, inputLength, bmHandler, maskHandler); }));
        }

        /// <summary>
        /// ImageHandler must be set before this is called; a null MaskHandler yields the unmasked
        /// image. The file stream closes on return, as in the generic filename overload.
        /// </summary>
        public static object ReadImageWithDefaultHandlers(String filename)
        {
            using (FileStream fs = SafeFileAccess.OpenRead(filename, 4096, FileOptions.None))
            {
                return ReadImage(fs, -1, ImageHandler, MaskHandler);
            }
        }
    }
}
