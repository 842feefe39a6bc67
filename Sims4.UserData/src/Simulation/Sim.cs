/*
 * Enums that describe a sim's age, gender, outfit categories and body-part categories as numeric
 * codes. Each age value is a single bit, and the gender values sit at 0x1000 and 0x2000, above the
 * highest age bit 0x040. An age and a gender can therefore share one uint without their bits
 * overlapping.
 */
namespace Sims4.UserData.Simulation
{
    public enum SimAge : uint
    {
        /// <summary>
        /// There is no [Flags] attribute, so an OR such as Teen | YoungAdult (0x018) has no named
        /// member and prints as a bare number.
        /// </summary>
        None = 0,
        Baby = 0x001, // SimBuckets.BABY
        Toddler_Unused = 0x002, // Toddler unused, so this value is no longer used.
        Child = 0x004, // SimBuckets.CHILD
        Teen = 0x008, // SimBuckets.TEEN
        YoungAdult = 0x010, // SimBuckets.YOUNGADULT
        Adult = 0x020, // SimBuckets.ADULT
        Elder = 0x040, // SimBuckets.ELDER
    }

    public enum SimGender : uint
    {
        Male = 0x1000, // SimBuckets.MALE
        Female = 0x2000, // SimBuckets.FEMALE
    }

    public enum BodyType
    {
        /// <summary>
        /// Values run without gaps from 0 to 58, so any int in that range casts to a named part.
        /// </summary>
        None = (int)0,
        Hat = (int)1,
        Hair = (int)2,
        Head = (int)3,
        Face = (int)4,
        FullBody = (int)5,
        UpperBody = (int)6,
        LowerBody = (int)7,
        Shoes = (int)8,
        Accessories = (int)9,
        Earrings = (int)10,
        Glasses = (int)11,
        Necklace = (int)12,
        Gloves = (int)13,
        WristLeft = (int)14,
        WristRight = (int)15,
        LipRingLeft = (int)16,
        LipRingRight = (int)17,
        NoseRingLeft = (int)18,
        NoseRingRight = (int)19,
        BrowRingLeft = (int)20,
        BrowRingRight = (int)21,
        IndexFingerLeft = (int)22,
        IndexFingerRight = (int)23,
        RingFingerLeft = (int)24,
        RingFingerRight = (int)25,
        MiddleFingerLeft = (int)26,
        MiddleFingerRight = (int)27,
        FacialHair = (int)28,
        LipsTick = (int)29,
        EyeShadow = (int)30,
        EyeLiner = (int)31,
        Blush = (int)32,
        Facepaint = (int)33,
        Eyebrows = (int)34,
        Eyecolor = (int)35,
        Socks = (int)36,
        Mascara = (int)37,
        SkinDetailCreaseForehead = (int)38,
        SkinDetailFreckles = (int)39,
        SkinDetailDimpleLeft = (int)40,
        SkinDetailDimpleRight = (int)41,
        Tights = (int)42,
        SkinDetailMoleLipLeft = (int)43,
        SkinDetailMoleLipRight = (int)44,
        TattooArmLowerLeft = (int)45,
        TattooArmUpperLeft = (int)46,
        TattooArmLowerRight = (int)47,
        TattooArmUpperRight = (int)48,
        TattooLegLeft = (int)49,
        TattooLegRight = (int)50,
        TattooTorsoBackLower = (int)51,
        TattooTorsoBackUpper = (int)52,
        TattooTorsoFrontLower = (int)53,
        TattooTorsoFrontUpper = (int)54,
        SkinDetailMoleCheekLeft = (int)55,
        SkinDetailMoleCheekRight = (int)56,
        SkinDetailCreaseMouth = (int)57,
        SkinOverlay = (int)58,
    }

    public enum OutfitCategory
    {
        /// <summary>
        /// CurrentOutfit is -1, so Everyday takes 0 and each later member counts up by one: Formal
        /// is 1, Swimsuit is 9 and Reserved is 10. This makes default(OutfitCategory) Everyday.
        /// </summary>
        CurrentOutfit = -1,
        Everyday,
        Formal,
        Athletic,
        Sleep, 
        Party, 
        Bathing, 
        Career, 
        Situation,
        Special,
        Swimsuit,
        Reserved
    }
}
