/*
 * Defines bit flags for Sim age and gender. SimAgeGender packs both into one value: ages use the
 * low 12 bits (AgeMask) and genders use bits 12 to 15 (GenderMask). Masking separates them; for
 * example, Adult | Female is 0x2020, which masks to 0x20 with AgeMask.
 */
using System;

namespace Sims4.GameData.Enums
{
    [Flags]
    public enum SimGender : uint
    {
        None = 0,
        Male = 0x00001000,
        Female = 0x00002000
    }

    [Flags]
    public enum SimAge : uint
    {
        None = 0,
        Baby = 0x00000001,
        Toddler = 0x00000002,
        Child = 0x00000004,
        Teen = 0x00000008,
        YoungAdult = 0x00000010,
        Adult = 0x00000020,
        Elder = 0x00000040,
        Adulthood = YoungAdult | Adult | Elder,
    }

    [Flags]
    public enum SimAgeGender
    {
        None = 0,
        Baby = 0x00000001,
        Toddler = 0x00000002,
        Child = 0x00000004,
        Teen = 0x00000008,
        YoungAdult = 0x00000010,
        Adult = 0x00000020,
        Elder = 0x00000040,
        Adulthood = YoungAdult | Adult | Elder,
        Male = 0x00001000,
        Female = 0x00002000,

        AgeMask = 0x00000FFF,
        GenderMask = 0x0000F000
    }
}
