/*
 * Defines a message that sets a baby skin tone, chosen from a nested enum, together with a cloth
 * file name string.
 */
using System.Runtime.CompilerServices;
using DRASANEX.Sims4.Network;
using DRASANEX.Sims4.Network.ResourceKeys;
using DRASANEX.Sims4.Network.UI;
using DRASANEX.Sims4.Network.Localization;
using DRASANEX.Sims4.Network.Animation;
using DRASANEX.Sims4.Network.Audio;
using DRASANEX.Sims4.Network.DistributorOps;
using DRASANEX.Sims4.Network.Math;
using Sims4.Common.Enums;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;


namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetBabySkinTone : ProtoMessageBase<SetBabySkinTone>
  {
    /// <summary>
    /// The declared default 0 is Light, the enum's first member.
    /// </summary>
    [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 14)]
    [DefaultValue(0)]
    public SetBabySkinTone.SetBabySkinToneBabySkinTone BabySkinTone { get; set; }

    [ProtoMember(2, (ProtoBuffer.Serialization.ValueTypes) 9)]
    [DefaultValue((object) null)]
    public string ClothFileName { get; set; }

    public SetBabySkinTone()
    {
    }

    /// <summary>
    /// Members take implicit values in order from 0, so Light is 0 and AdultSim is 15. Inserting or
    /// reordering members changes the numbers written for existing choices.
    /// </summary>
    public enum SetBabySkinToneBabySkinTone
    {
      Light,
      Medium,
      Dark,
      Blue,
      Green,
      Red,
      AlienBlue,
      AlienBlueLight,
      AlienGreen,
      AlienGreenLight,
      AlienPurple,
      AlienPurpleLight,
      AlienTeal,
      AlienTealLight,
      AlienWhite,
      AdultSim,
    }
  }
}
