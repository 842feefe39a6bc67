using DRASANEX.Sims4.Network.LotTemplatePB;

namespace Sims4.UserData
{
    /// <summary>
    /// The placed objects and the raw architecture bytes of one build (blueprint or room).
    /// </summary>
    public interface IBuildMetadataTemplate
    {
        LotObjectList LotObjectList { get; }
        byte[] Architecture { get; }
    }

    /// <summary>A build whose architecture is parsed further (BlueprintModel).</summary>
    public interface IBuildMetadataTemplateEx : IBuildMetadataTemplate
    {
    }
}
