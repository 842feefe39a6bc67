/*
 * Holds an int list named set_fields and an enum of three constants valued 1, 15 and 2002; unlike
 * the other types here, it has no protobuf attributes.
 */
using System.Collections.Generic;

namespace Sims4.UserData.Network
{
    public class SparseMessageData
    {
        public SparseMessageData()
        {
        }

        public List<int> set_fields { get; set; }

        public enum FieldNumbers
        {
            kFN_0 = 1,
            kFN_1 = 15,
            kFN_2 = 2002,
        };
    }
}
