/*
 * Reads a protocol-buffer style catalog message into an MTXCatalog that holds a version number and
 * an array of MTXITEM entries. Deserialize(byte[]) wraps the bytes in a stream.
 * Deserialize(Stream) asks ProtoReader for every top-level field result, using the schema from
 * ProtoCreateHelpers, and then switches on each field number. Each field-2 result is a nested
 * message whose bytes go to a fresh MTXITEM, which parses its own fields the same way: it builds
 * resource keys from field-4 submessages and joins the id arrays of repeated field-9 results. Each
 * parser fills in and returns its own instance, records which field numbers appeared, and keeps
 * results for unhandled numbers in UninterpretedFields.
 */
using System.Collections.Generic;
using System.IO;
using Sims4.GameData.Component.Keys;
using Sims4.Common;
using Sims4.Common.Enums;
using ProtoBuffer.Serialization;

namespace Sims4.GameData.Resources
{
    public partial class MTXCatalog : IProtoDeserializable<MTXCatalog>, IProtoSupportSerialization
    {
        /// <summary>
        /// Set from field 1. It stays 0 on a fresh object when field 1 is absent.
        /// </summary>
        public uint version;
        /// <summary>
        /// Built from all field-2 results in the order they are read. It is left as it was (null on
        /// a fresh object) when no field 2 appears.
        /// </summary>
        public MTXITEM[] items; //id 2

        ///////////////////////////////////////////////////////////////////////////
        //The following fields and methods are required to support the interfaces
        ///////////////////////////////////////////////////////////////////////////
        public List<int> PresentFieldList { get; private set; }
        /// <summary>
        /// Created on the first field number without a case, so it is null when every field was
        /// handled.
        /// </summary>
        public List<ProtoFieldResult> UninterpretedFields { get; set; }
        ///////////////////////////////////////////////////////////////////////////

        public MTXCatalog Deserialize(byte[] data)
        {
            // The stream is disposed once parsing returns.
            using (MemoryStream s = new MemoryStream(data))
            {
                // Returns this same instance, so parsing again into one object adds to its lists
                // rather than starting clean.
                return this.Deserialize(s);
            }
        }


        public MTXCatalog Deserialize(Stream stream) //catalog
        {
            ProtoReader reader = new ProtoReader(stream, isPrecise: true);
            // ProtoCreateHelpers supplies the expected numbers and types; results come back as
            // number/value pairs with boxed values.
            ProtoFieldResult[] resultArray = reader.ReadAllMessages(ProtoCreateHelpers());
            // Created lazily so that items is only replaced when at least one field-2 result
            // exists.
            List<MTXITEM> MTXITEM_list = null;

            foreach (ProtoFieldResult result in resultArray) {
                switch (result.number) {
                    case 1: //version
                        // The unboxing cast needs a boxed uint; any other boxed type throws
                        // InvalidCastException.
                        version = (uint)result.value;
                        break;
                    case 2:
                        if (MTXITEM_list == null)
                            MTXITEM_list = new List<MTXCatalog.MTXITEM>();

                        MTXITEM mtxItem = new MTXITEM();
                        // Each element is parsed into its own new MTXITEM. A value that is not a
                        // byte[] is passed on as null.
                        MTXITEM_list.Add(mtxItem.Deserialize(result.value as byte[]));

                        break;
                    default:
                        if (UninterpretedFields == null) {
                            UninterpretedFields = new List<ProtoFieldResult>();
                        }
                        UninterpretedFields.Add(result);
                        break;
                }

                if(PresentFieldList == null) {
                    PresentFieldList = new List<int>();
                }

                // The Contains check keeps each number once, in first-seen order: results numbered
                // 2, 2, 1 give [2, 1].
                if (!PresentFieldList.Contains(result.number)) {
                    PresentFieldList.Add(result.number);
                }
            }

            if (MTXITEM_list != null) {
                // Replaces any earlier items array with the entries from this parse only.
                items = MTXITEM_list.ToArray();
            }

            return this;
        }

        public ProtoFieldInfo[] ProtoCreateHelpers()
        {
            // Field 1 is a required uint32 and field 2 a repeated nested message, matching the two
            // cases in Deserialize.
            return new ProtoFieldInfo[]
            {
                new ProtoFieldInfo(1, ValueTypes.UInt32, LabelKinds.Required, false, "version"),
                new ProtoFieldInfo(2, ValueTypes.Message, LabelKinds.Repeated, false, "items")
            };
        }

        /// <summary>
        /// Values come from a raw number cast at field 17. A number not listed here still casts and
        /// gives an unnamed enum value.
        /// </summary>
        public enum BundleType
        {
            Premium = 1,
            ExpansionPack = 100,
            GamePack = 200,
            StuffPack = 300,
            Other = 400
        }

        public class MTXITEM : IProtoDeserializable<MTXITEM>, IProtoSupportSerialization
        {
            public uint CatalogGroup; //field 1
            public string KeyName;
            /// <summary>
            /// Filled only from field-4 results, one key per submessage, in the order they are
            /// read.
            /// </summary>
            public ResourceKeyInstanceFirst[] ObjectKeys; //field 4 - format: Type, Group, Instance
            public string NameKey; //field 5
            public LOCALEINFO[] LocaleInfos; //field 6
            public bool unk07;
            public bool unk08;
            /// <summary>
            /// Concatenated across every field-9 result rather than overwritten.
            /// </summary>
            public uint[] MTX_IDS; //field 9
            public bool unk10_haschild;
            public LocalizationKey NameHash; //field 11
            public LocalizationKey DescriptionHash; //field 12
            public bool unk13;
            public ulong ThumbnailKey1; //field 14
            public bool unk15;
            public bool unk16;
            public BundleType unk17_bundleType; //1->premium  100->expansion pack  200->games? 300->stuff pack
            public bool unk18;
            public bool unk19;
            public ulong ThumbnailKey2; //field 20
            /// <summary>
            /// These nullable fields stay null when their field is absent, while the plain bools
            /// default to false.
            /// </summary>
            public uint? unk21_category;
            public bool? unk23;
            public bool? unk24;
            public GamePackID? PackId; //field 25

            ///////////////////////////////////////////////////////////////////////////
            //The following fields and methods are required to support the interfaces
            ///////////////////////////////////////////////////////////////////////////
            public List<int> PresentFieldList { get; private set; }
            public List<ProtoFieldResult> UninterpretedFields { get; set; }
            ///////////////////////////////////////////////////////////////////////////

            public MTXITEM Deserialize(byte[] data)
            {
                using (MemoryStream s = new MemoryStream(data))
                {
                    return this.Deserialize(s);
                }
            }


            public MTXITEM Deserialize(Stream stream)
            {
                ProtoReader reader = new ProtoReader(stream, isPrecise: true);
                ProtoFieldResult[] resultArray = reader.ReadAllMessages(ProtoCreateHelpers());
                // The child schema is built on the first field-4 result and reused for later ones.
                ProtoFieldInfo[] _objectKeys = null;
                List<ResourceKeyInstanceFirst> objectKeys_list = null;

                foreach (ProtoFieldResult result in resultArray)
                {
                    switch (result.number) {
                        case 1:
                            CatalogGroup = (uint)result.value;
                            break;
                        case 2:
                            KeyName = (result.value as string);
                            break;
                        case 4: //_objectKeys
                            if (_objectKeys == null) {
                                //field 1: group type
                                //field 2: object group id
                                //field 3: resource id
                                _objectKeys = new ProtoFieldInfo[] {
                                    new ProtoFieldInfo(1, ValueTypes.UInt32, LabelKinds.Required, false, "type"),
                                    new ProtoFieldInfo(2, ValueTypes.UInt32, LabelKinds.Required, false, "group"),
                                    new ProtoFieldInfo(3, ValueTypes.UInt64, LabelKinds.Required, false, "instance"),
                                };
                            }

                            if (objectKeys_list == null) {
                                objectKeys_list = new List<ResourceKeyInstanceFirst>();
                            }

                            // The child results are indexed by position as type, group, instance
                            // (0, 1, 2), and the key constructor takes the instance first.
                            ProtoFieldResult[] objectKeys = reader.ReadChildMessages((result.value as byte[]), _objectKeys);
                            objectKeys_list.Add(new ResourceKeyInstanceFirst(
                                    (ulong)objectKeys[2].value,
                                    (uint)objectKeys[0].value,
                                    (uint)objectKeys[1].value));
                            break;
                        case 5:
                            NameKey = (result.value as string);
                            break;
                        // Only a value of exactly 1 gives true; 0, 2 or any other number gives
                        // false. The boxed value must be a long or the cast throws.
                        case 7: unk07 = ((long)result.value == 1); break;
                        case 8: unk08 = ((long)result.value == 1); break;
                        case 10: unk10_haschild = ((long)result.value == 1); break;
                        case 13: unk13 = ((long)result.value == 1); break;
                        case 15: unk15 = ((long)result.value == 1); break;
                        case 16: unk16 = ((long)result.value == 1); break;
                        case 18: unk18 = ((long)result.value == 1); break;
                        case 19: unk19 = ((long)result.value == 1); break;
                        case 23: unk23 = ((long)result.value == 1); break;
                        case 24: unk24 = ((long)result.value == 1); break;
                        case 9: //MTX_IDS
                            if (MTX_IDS == null) {
                                MTX_IDS = (result.value as uint[]);
                            } else {
                                // A null or non-array later value becomes empty, so it adds
                                // nothing. Example: [1, 2] followed by [3] gives [1, 2, 3].
                                uint[] _tempids = (result.value as uint[]) ?? new uint[]{};
                                int length = MTX_IDS.Length + _tempids.Length;

                                // Skips the copy when the new result is empty, keeping the
                                // existing array.
                                if (length > MTX_IDS.Length) {
                                    uint[] newarray = new uint[length];
                                    MTX_IDS.CopyTo(newarray, 0);
                                    _tempids.CopyTo(newarray, MTX_IDS.Length);
                                    MTX_IDS = newarray;
                                }
                            }
                            break;
                        case 11:
                            // Wraps the raw uint as the localization key without any lookup.
                            NameHash = new LocalizationKey() { Key = (uint)result.value };
                            break;
                        case 12:
                            DescriptionHash = new LocalizationKey { Key = (uint)result.value };
                            break;
                        case 14: ThumbnailKey1 = (ulong)result.value; break;
                        case 20: ThumbnailKey2 = (ulong)result.value; break;
                        case 17:
                            // First unboxes a long, then converts it to the enum.
                            unk17_bundleType = (BundleType)(long)result.value;
                            break;
                        case 21:
                            // Converting long to uint keeps only the low 32 bits in an unchecked
                            // context, so 0x1_0000_0002 becomes 2.
                            unk21_category = (uint)(long)result.value;
                            break;
                        case 25:
                            // The short cast keeps the low 16 bits and sign-extends them:
                            // 0x0001_0005 becomes 5 and 0xFFFF becomes -1 before the enum cast.
                            PackId = (GamePackID?)(int)(short)(int)result.value;
                            break;
                        // Numbers without a case, including 3 and 6, are kept here unchanged.
                        default:
                            if (UninterpretedFields == null) {
                                UninterpretedFields = new List<ProtoFieldResult>();
                            }
                            UninterpretedFields.Add(result);
                            break;
                    }
                    
                    if (PresentFieldList == null) {
                        PresentFieldList = new List<int>();
                    }

                    // Same first-seen, no-duplicate bookkeeping as in the catalog parser.
                    if (!PresentFieldList.Contains(result.number)) {
                        PresentFieldList.Add(result.number);
                    }
                }

                if (objectKeys_list != null) {
                    // Assigned only when field 4 appeared, so otherwise ObjectKeys keeps its
                    // earlier value.
                    ObjectKeys = objectKeys_list.ToArray();
                }

                return this;
            }

            public ProtoFieldInfo[] ProtoCreateHelpers()
            {
                // Schema passed to ReadAllMessages. Field 6 is declared as a repeated message but
                // has no case in the switch, and field 9 alone sets the fourth argument to true.
                return new ProtoFieldInfo[]
                {
                    new ProtoFieldInfo(1, ValueTypes.UInt32, LabelKinds.Required, false, "pCatalogGroup"),
                    new ProtoFieldInfo(2, ValueTypes.String, LabelKinds.Required, false, "pKeyName"),
                    new ProtoFieldInfo(4, ValueTypes.Message, LabelKinds.Repeated, false, "pArray1"),
                    new ProtoFieldInfo(5, ValueTypes.String, LabelKinds.Optional, false, "pName"),
                    new ProtoFieldInfo(6, ValueTypes.Message, LabelKinds.Repeated, false, "pArray2"),
                    new ProtoFieldInfo(9, ValueTypes.UInt32, LabelKinds.Optional, true, "pSubGroups"),
                    new ProtoFieldInfo(11, ValueTypes.UInt32, LabelKinds.Required, false, "pNameHash"),
                    new ProtoFieldInfo(12, ValueTypes.UInt32, LabelKinds.Required, false, "pDescHash"),
                    new ProtoFieldInfo(14, ValueTypes.UInt64, LabelKinds.Required, false, "pThumbnail1"),
                    new ProtoFieldInfo(20, ValueTypes.UInt64, LabelKinds.Required, false, "pThumbnail2"),
                    new ProtoFieldInfo(25, ValueTypes.Enum, LabelKinds.Required, false, "pPackId")
                };
            }

            public override string ToString()
            {
                // The doubled braces print as literal braces, giving for example "MTXITEM { Sofa,
                // Pack: 5 }". A null PackId prints as empty text.
                return $"MTXITEM {{ {this.KeyName}, Pack: {this.PackId} }}";
            }
        }

        public partial class LOCALEINFO : IProtoDeserializable<LOCALEINFO>, IProtoSupportSerialization
        {
            /// <summary>
            /// Field 1 of a locale submessage.
            /// </summary>
            public string CountryCode; //field 1
            ///////////////////////////////////////////////////////////////////////////
            //The following fields and methods are required to support the interfaces
            ///////////////////////////////////////////////////////////////////////////
            public List<int> PresentFieldList { get; private set; }
            public List<ProtoFieldResult> UninterpretedFields { get; set; }
            ///////////////////////////////////////////////////////////////////////////

            public LOCALEINFO Deserialize(byte[] data)
            {
                // Disposes the temporary stream after the Stream overload returns.
                using (MemoryStream s = new MemoryStream(data))
                {
                    return this.Deserialize(s);
                }
            }
        }
    }
}
