/*
 * Builds an instance of T with ProtoFactory from bytes or a stream and exposes it as Message,
 * while reporting T's descriptors to callers that use IProtoSupportSerialization.
 */
using System.Collections.Generic;
using System.IO;

namespace ProtoBuffer.Serialization
{
    public class ProtoMessageWrapper<T> : IProtoSupportSerialization
    {
        #region Feilds
        /// <summary>
        /// Plain auto properties with no lazy creation; the constructors do not set them, so they
        /// stay null until assigned.
        /// </summary>
        public List<int> PresentFieldList { get; set; }

        public List<ProtoFieldResult> UninterpretedFields { get; set; }
        #endregion
        #region Constructor
        public ProtoMessageWrapper(byte[] messageData)
        {
            Message = ProtoFactory.CreateMessage<T>(messageData);
        }

        public ProtoMessageWrapper(Stream stream)
        {
            Message = ProtoFactory.CreateMessage<T>(stream);
        }
        #endregion

        #region Implementation Methods of IProtoSupportSerializable

        public ProtoFieldInfo[] ProtoCreateHelpers()
        {
            return ProtoFactory.CreateHelpers(typeof(T));
        }

        #endregion

        #region Properties
        /// <summary>
        /// Set by the constructors from ProtoFactory, and replaceable afterward through the public
        /// setter.
        /// </summary>
        public T Message { get; set; }
        #endregion
    }
}
