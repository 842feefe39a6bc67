/*
 * Checks that messages survive a protobuf round trip through ProtoFactory and that resource keys
 * survive a text round trip. The household test writes a TrayMetadata holding one nested sim to a
 * MemoryStream and reads it back. The lot test serializes a LotObjectList to bytes and reaches the
 * mannequin outfit again through GetAttributes. The key test feeds a key's own ToString output to
 * both Parse and TryParse.
 */
using System.IO;
using DRASANEX.Sims4.Network.Consts;
using DRASANEX.Sims4.Network.Exchange;
using DRASANEX.Sims4.Network.LotTemplatePB;
using DRASANEX.Sims4.Network.ResourceKeys;
using DRASANEX.Sims4.Persistence.Outfits;
using DRASANEX.Sims4.Persistence.SimObjectAttributes;
using DRASANEX.Sims4.S4Common;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using Sims4.Common.Enums;
using Sims4.GameData.Enums;
using Xunit;

namespace Sims4TrayImporter.Tests
{
    public class DrasanexMessageTests
    {
        [Fact]
        public void HouseholdTrayMetadata_WithSim_RoundTrips()
        {
            var sim = new TraySimMetadata
            {
                FirstName = "Bella", LastName = "Goth", Id = 0x1234567890UL,
                Gender = SimGender.Female, Age = SimAge.Adult, Species = SimSpecies.Human, OccultTypes = OccultType.Human,
            };
            var meta = new TrayMetadata
            {
                Id = 0x0123456789ABCDEFUL, Type = ExchangeItemTypes.Household, Name = "Goth", ItemTimestamp = 1600000000UL,
                Metadata = new TrayMetadata.SpecificData { HhMetadata = new TrayHouseholdMetadata { FamilySize = 1, SimData = new[] { sim } } },
            };

            var ms = new MemoryStream();
            ProtoFactory.CreateStream(meta, ms);
            // Writing leaves the stream positioned at its end; without this rewind the read would
            // start past the data.
            ms.Position = 0;
            var read = ProtoFactory.CreateMessage<TrayMetadata>(ms, 0);

            Assert.Equal(meta.Id, read.Id);
            Assert.Equal(ExchangeItemTypes.Household, read.Type);
            Assert.Equal("Goth", read.Name);
            Assert.Equal(1600000000UL, read.ItemTimestamp);
            // Reaching the sim shows that the nested SpecificData and TrayHouseholdMetadata were
            // written and read back, and not just the top-level fields.
            var hh = read.Metadata.HhMetadata;
            Assert.Equal(1u, hh.FamilySize);
            // Assert.Single both returns the sim and proves that the array came back with exactly
            // one element.
            var s = Assert.Single(hh.SimData);
            Assert.Equal("Bella", s.FirstName);
            Assert.Equal(sim.Id, s.Id);
            Assert.Equal(SimGender.Female, s.Gender);
            Assert.Equal(SimAge.Adult, s.Age);
            Assert.Equal(SimSpecies.Human, s.Species);
            Assert.Equal(OccultType.Human, s.OccultTypes);
        }

        [Fact]
        public void LotObjectGetAttributes_DecodesMannequinOutfits()
        {
            var outfit = new OutfitData
            {
                OutfitId = 7,
                Parts = new IdList { Ids = new ulong[] { 0xAAAA0001UL, 0xBBBB0002UL } },
                BodyTypesList = new BodyTypesList { BodyTypes = new[] { BodyType.Hair, BodyType.Shoes } },
            };
            var attrs = new PersistenceMaster
            {
                Data = new[]
                {
                    new PersistenceMaster.PersistableData
                    {
                        Type = PersistenceMaster.PersistableData.DataType.MannequinComponent,
                        PersistableMannequinComponent = new PersistableMannequinComponent
                        {
                            SimInfoData = new MannequinSimData { MannequinId = 99, Outfits = new OutfitList { Outfits = new[] { outfit } } },
                        },
                    },
                },
            };
            var list = new LotObjectList { LotObjects = new[] { new LotObject { Id = 5, ObjectDefGuid64 = 0x1000UL, Attributes = attrs } } };

            // Serialize yields the bytes directly, so unlike the household test this path needs no
            // stream or rewind.
            var read = ProtoFactory.CreateMessage<LotObjectList>(list.Serialize());

            // The attributes are read through GetAttributes rather than the Attributes property
            // set above, so this checks that the nested PersistenceMaster decodes from the object
            // read back.
            var data = Assert.Single(read.LotObjects[0].GetAttributes().Data);
            Assert.Equal(PersistenceMaster.PersistableData.DataType.MannequinComponent, data.Type);
            var mann = data.PersistableMannequinComponent.SimInfoData;
            Assert.Equal(99UL, mann.MannequinId);
            var o = Assert.Single(mann.Outfits.Outfits);
            // Array equality compares element by element, so the two part ids and the two body
            // types must also keep their order.
            Assert.Equal(new ulong[] { 0xAAAA0001UL, 0xBBBB0002UL }, o.Parts.Ids);
            Assert.Equal(new[] { BodyType.Hair, BodyType.Shoes }, o.BodyTypesList.BodyTypes);
        }

        [Fact]
        public void ResourceKey_ParsesItsOwnText()
        {
            var key = new ResourceKey(0x2F7D0004, 0x00800000, 0x0123456789ABCDEFUL);

            // Equality must hold on type, group and instance together, so text that Parse reads
            // back differently in any of the three parts fails here.
            Assert.Equal(key, ResourceKey.Parse(key.ToString()));
            Assert.True(ResourceKey.TryParse(key.ToString(), out ResourceKey parsed));
            Assert.Equal(key, parsed);
        }
    }
}
