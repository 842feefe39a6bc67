/*
 * Holds the player's gameplay settings as one flat protobuf message of 25 numbered fields, with
 * nested enums for autonomy, aging, lifespan, season length, weather and starting season. The
 * constructor gives a new instance the values its DefaultValue attributes declare, since those
 * attributes only describe defaults and never assign them. Enum fields are stored by their integer
 * value, so the order of members in each enum is part of the save format.
 */
namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class GameplayOptions : ProtoBuffer.Serialization.ProtoMessageBase<GameplayOptions>
	{
		/// <summary>
		/// Members count from 0 in declaration order (Off 0, Limited 1, Medium 2, Full 3, Undefined
		/// 4); inserting or reordering a member would make stored numbers decode to different
		/// levels.
		/// </summary>
		public enum GameplayOptionsAutonomyLevel
		{
			Off,
			Limited,
			Medium,
			Full,
			Undefined
		}
		/// <summary>
		/// Disabled is 0, Enabled 1 and ForActiveFamily 2; AllowAging's declared default is
		/// Enabled, stored as 1.
		/// </summary>
		public enum SimAgeEnabled
		{
			Disabled,
			Enabled,
			ForActiveFamily
		}
		/// <summary>
		/// Short 0, Normal 1, Long 2; Normal is the declared default, so a fresh instance holds 1
		/// rather than the C# zero value.
		/// </summary>
		public enum GameplayOptionsSimLifeSpan
		{
			Short,
			Normal,
			Long
		}
		/// <summary>
		/// NormalSeason is 0, so the constructor's assignment of it matches what an unassigned
		/// property would hold anyway.
		/// </summary>
		public enum GameplayOptionsSeasonLength
		{
			NormalSeason,
			LongSeason,
			VeryLongSeason
		}
		/// <summary>
		/// Shared by RainOptions and SnowOptions: WeatherEnabled is 0, DisableStorms 1,
		/// WeatherDisabled 2.
		/// </summary>
		public enum WeatherOption
		{
			WeatherEnabled,
			DisableStorms,
			WeatherDisabled
		}
		/// <summary>
		/// Summer is 0, which is why InitialSeason's DefaultValue(0) and an unassigned property
		/// both mean Summer.
		/// </summary>
		public enum SeasonType
		{
			Summer,
			Fall,
			Winter,
			Spring
		}
		/// <summary>
		/// Without these assignments a new instance would take C# zero values, for example
		/// AutonomyLevel Off, AgingEnabled false and MaxPlayerPopulation 0, disagreeing with the
		/// declared defaults. Only ResetLessons, InitialSeason and StartAllSimsOptedOutOfFame are
		/// left unassigned, and their declared defaults equal the zero value (false, Summer,
		/// false).
		/// </summary>
		public GameplayOptions()
		{
			this.AutonomyLevel = DRASANEX.Sims4.Persistence.GameplaySaveData.GameplayOptions.GameplayOptionsAutonomyLevel.Full;
			this.SelectedSimAutonomyEnabled = true;
			this.SimLifeSpan = DRASANEX.Sims4.Persistence.GameplaySaveData.GameplayOptions.GameplayOptionsSimLifeSpan.Normal;
			this.AgingEnabled = true;
			this.LessonsEnabled = true;
			this.TutorialSituationEnabled = true;
			this.AllowAging = DRASANEX.Sims4.Persistence.GameplaySaveData.GameplayOptions.SimAgeEnabled.Enabled;
			this.UnplayedAgingEnabled = true;
			this.NpcPopulationEnabled = true;
			this.MaxPlayerPopulation = 50u;
			this.SeasonLength = DRASANEX.Sims4.Persistence.GameplaySaveData.GameplayOptions.GameplayOptionsSeasonLength.NormalSeason;
			this.RainOptions = DRASANEX.Sims4.Persistence.GameplaySaveData.GameplayOptions.WeatherOption.WeatherEnabled;
			this.SnowOptions = DRASANEX.Sims4.Persistence.GameplaySaveData.GameplayOptions.WeatherOption.WeatherEnabled;
			this.TemperatureEffectsEnabled = true;
			this.NpcCivicVotingEnabled = true;
			this.EcoFootprintGameplayEnabled = true;
			this.BuildEcoEffectsEnabled = true;
			this.IcyConditionsEnabled = true;
			this.ThunderSnowStormsEnabled = true;
			this.LifestylesEffectsEnabled = true;
			this.DustSystemEnabled = true;
			this.CreatureAgingEnabled = true;
		}
		/// <summary>
		/// Field numbers 1 to 25 identify each setting on the wire; renumbering one would make
		/// existing saves load into a different property. When adding a setting, keep its
		/// DefaultValue and its constructor assignment in step.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Enum)]
		[System.ComponentModel.DefaultValue(DRASANEX.Sims4.Persistence.GameplaySaveData.GameplayOptions.GameplayOptionsAutonomyLevel.Full)]
		public DRASANEX.Sims4.Persistence.GameplaySaveData.GameplayOptions.GameplayOptionsAutonomyLevel AutonomyLevel { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Bool)]
		[System.ComponentModel.DefaultValue(true)]
		public bool SelectedSimAutonomyEnabled { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.Enum)]
		[System.ComponentModel.DefaultValue(DRASANEX.Sims4.Persistence.GameplaySaveData.GameplayOptions.GameplayOptionsSimLifeSpan.Normal)]
		public DRASANEX.Sims4.Persistence.GameplaySaveData.GameplayOptions.GameplayOptionsSimLifeSpan SimLifeSpan { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.Bool)]
		[System.ComponentModel.DefaultValue(true)]
		public bool AgingEnabled { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(5, ProtoBuffer.Serialization.ValueTypes.Bool)]
		[System.ComponentModel.DefaultValue(true)]
		public bool LessonsEnabled { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(6, ProtoBuffer.Serialization.ValueTypes.Bool)]
		[System.ComponentModel.DefaultValue(true)]
		public bool TutorialSituationEnabled { get; set; }
		/// <summary>
		/// Unlike most flags here, ResetLessons defaults to false and is not set in the
		/// constructor.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMember(7, ProtoBuffer.Serialization.ValueTypes.Bool)]
		[System.ComponentModel.DefaultValue(false)]
		public bool ResetLessons { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(8, ProtoBuffer.Serialization.ValueTypes.Enum)]
		[System.ComponentModel.DefaultValue(DRASANEX.Sims4.Persistence.GameplaySaveData.GameplayOptions.SimAgeEnabled.Enabled)]
		public DRASANEX.Sims4.Persistence.GameplaySaveData.GameplayOptions.SimAgeEnabled AllowAging { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(9, ProtoBuffer.Serialization.ValueTypes.Bool)]
		[System.ComponentModel.DefaultValue(true)]
		public bool UnplayedAgingEnabled { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(10, ProtoBuffer.Serialization.ValueTypes.Bool)]
		[System.ComponentModel.DefaultValue(true)]
		public bool NpcPopulationEnabled { get; set; }
		/// <summary>
		/// The attribute states the default as the long literal 50 while the property and
		/// constructor use the uint 50; both describe the same number.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMember(11, ProtoBuffer.Serialization.ValueTypes.UInt32)]
		[System.ComponentModel.DefaultValue(50L)]
		public uint MaxPlayerPopulation { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(12, ProtoBuffer.Serialization.ValueTypes.Enum)]
		[System.ComponentModel.DefaultValue(DRASANEX.Sims4.Persistence.GameplaySaveData.GameplayOptions.GameplayOptionsSeasonLength.NormalSeason)]
		public DRASANEX.Sims4.Persistence.GameplaySaveData.GameplayOptions.GameplayOptionsSeasonLength SeasonLength { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(13, ProtoBuffer.Serialization.ValueTypes.Enum)]
		[System.ComponentModel.DefaultValue(DRASANEX.Sims4.Persistence.GameplaySaveData.GameplayOptions.WeatherOption.WeatherEnabled)]
		public DRASANEX.Sims4.Persistence.GameplaySaveData.GameplayOptions.WeatherOption RainOptions { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(14, ProtoBuffer.Serialization.ValueTypes.Enum)]
		[System.ComponentModel.DefaultValue(DRASANEX.Sims4.Persistence.GameplaySaveData.GameplayOptions.WeatherOption.WeatherEnabled)]
		public DRASANEX.Sims4.Persistence.GameplaySaveData.GameplayOptions.WeatherOption SnowOptions { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(15, ProtoBuffer.Serialization.ValueTypes.Bool)]
		[System.ComponentModel.DefaultValue(true)]
		public bool TemperatureEffectsEnabled { get; set; }
		/// <summary>
		/// Depends on the SeasonType numbering: the default 0 is Summer, and values 1 to 3 are
		/// Fall, Winter and Spring.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMember(16, ProtoBuffer.Serialization.ValueTypes.Enum)]
		[System.ComponentModel.DefaultValue(0)]
		public DRASANEX.Sims4.Persistence.GameplaySaveData.GameplayOptions.SeasonType InitialSeason { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(17, ProtoBuffer.Serialization.ValueTypes.Bool)]
		[System.ComponentModel.DefaultValue(false)]
		public bool StartAllSimsOptedOutOfFame { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(18, ProtoBuffer.Serialization.ValueTypes.Bool)]
		[System.ComponentModel.DefaultValue(true)]
		public bool NpcCivicVotingEnabled { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(19, ProtoBuffer.Serialization.ValueTypes.Bool)]
		[System.ComponentModel.DefaultValue(true)]
		public bool EcoFootprintGameplayEnabled { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(20, ProtoBuffer.Serialization.ValueTypes.Bool)]
		[System.ComponentModel.DefaultValue(true)]
		public bool BuildEcoEffectsEnabled { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(21, ProtoBuffer.Serialization.ValueTypes.Bool)]
		[System.ComponentModel.DefaultValue(true)]
		public bool IcyConditionsEnabled { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(22, ProtoBuffer.Serialization.ValueTypes.Bool)]
		[System.ComponentModel.DefaultValue(true)]
		public bool ThunderSnowStormsEnabled { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(23, ProtoBuffer.Serialization.ValueTypes.Bool)]
		[System.ComponentModel.DefaultValue(true)]
		public bool LifestylesEffectsEnabled { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(24, ProtoBuffer.Serialization.ValueTypes.Bool)]
		[System.ComponentModel.DefaultValue(true)]
		public bool DustSystemEnabled { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(25, ProtoBuffer.Serialization.ValueTypes.Bool)]
		[System.ComponentModel.DefaultValue(true)]
		public bool CreatureAgingEnabled { get; set; }
	}
}
