/*
 * Abstract contract for converters that read a message of type T from a stream or a ProtoReader
 * and write one to a stream.
 */
using System.IO;

namespace ProtoBuffer.Serialization
{
    public abstract class ProtoMessageConverter
    {
        #region Read Methods
        public abstract T ReadMessage<T>(Stream stream);
        public abstract T ReadMessage<T>(ProtoReader reader);
        #endregion

        #region Write Methods
        public abstract void WriteMessage<T>(T message, Stream stream) where T : class;
        /// <summary>
        /// Structs are taken by ref so the writer reads the caller's value without copying it.
        /// </summary>
        public abstract void WriteMessage<T>(ref T message, Stream stream) where T : struct;
        #endregion
     }
}
