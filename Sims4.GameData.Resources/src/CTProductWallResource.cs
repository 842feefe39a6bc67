using System.IO;
using Sims4.GameData.Component.Keys;

namespace Sims4.GameData.Resources
{
    /// <summary>
    /// Catalog product of a wall. Only the shared product block is read; the material entries
    /// are also used by the floor and wall pattern products.
    /// </summary>
    public class CTProductWallResource : CTProductBaseResource
    {
        /// <summary>One material reference: a 16-byte instance-first key.</summary>
        public struct Material
        {
            public ResourceKeyInstanceFirst resource;
        }

        public CTProductWallResource(Stream stream, CTProductBaseResource common = null) : base(stream, common) { }

        public CTProductWallResource(string filename) : base(filename) { }
    }
}
