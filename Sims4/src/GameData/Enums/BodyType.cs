namespace Sims4.GameData.Enums
{
    /// <summary>
    /// BodyType enumeration
    /// 
    /// Note: Certain body types have specific meanings by the game
    /// </summary>
    public enum BodyType
    {
        /// <summary>
        /// For use with inanimate objects.  Used by scripts for checking against empty body types.
        /// </summary>
        None,
        /// <summary>
        /// Hat.  Can be worn by both adults and children..
        /// </summary>
        Hat,
        /// <summary>
        /// Hair.  Can be worn by both adults and children..
        /// </summary>
        Hair,
        /// <summary>
        /// Head body type.
        /// </summary>
        Head,
        /// <summary>
        /// Face body type, for makeup etc.
        /// </summary>
        Face,
        /// <summary>
        /// Full body.  For one piece clothes, like a body suit etc.
        /// </summary>
        FullBody,
        /// <summary>
        /// Upper body and torso.  Covers under the neck to just over mid-thigh.
        /// </summary>
        UpperBody,
        /// <summary>
        /// Lower body.  Coves the upper part of the pelvis to the lower calf.
        /// </summary>
        LowerBody,
        /// <summary>
        /// Shoes for both adult and children.
        /// </summary>
        Shoes,
        /// <summary>
        /// Body accessories.
        /// </summary>
        Accessories,
        /// <summary>
        /// Earrings, worn by adults and children
        /// </summary>
        Earrings,
        /// <summary>
        /// Glasses for adults and children
        /// </summary>
        Glasses,
        /// <summary>
        /// Neckless worn by adults and children, covering the throat
        /// </summary>
        Necklace,
        /// <summary>
        /// Glove body type
        /// </summary>
        Gloves,
        /// <summary>
        /// Body type suitable for lower left arm, fingers etc.
        /// </summary>
        WristLeft,
        /// <summary>
        /// Body type suitable for lower right arm, fingers etc.
        /// </summary>
        WristRight,
        /// <summary>
        /// Body accessory
        /// </summary>
        LipRingLeft,
        /// <summary>
        /// Body accessory
        /// </summary>
        LipRingRight,
        /// <summary>
        /// Body accessory
        /// </summary>
        NoseRingLeft,
        /// <summary>
        /// Body accessory
        /// </summary>
        NoseRingRight,
        /// <summary>
        /// Body accessory
        /// </summary>
        BrowRingLeft,
        /// <summary>
        /// Body accessory
        /// </summary>
        BrowRingRight,
        /// <summary>
        /// For accessories applied to the left index finger.
        /// </summary>
        IndexFingerLeft,
        /// <summary>
        /// For accessories applied to the right index finger.
        /// </summary>
        IndexFingerRight,
        /// <summary>
        /// For accessories applied to the left ring finger.
        /// </summary>
        RingFingerLeft,
        /// <summary>
        /// For accessories applied to the right ring finger.
        /// </summary>
        RingFingerRight,
        /// <summary>
        /// For accessories applied to the left middle finger.
        /// </summary>
        MiddleFingerLeft,
        /// <summary>
        /// For accessories applied to the right middle finger.
        /// </summary>
        MiddleFingerRight,
        /// <summary>
        /// Facialhair, like beards and moustaches, suitable for adults and children.
        /// </summary>
        FacialHair,
        /// <summary>
        /// Lipstick
        /// </summary>
        Lipstick,
        /// <summary>
        /// EyeShadow
        /// </summary>
        EyeShadow,
        /// <summary>
        /// EyeLiner
        /// </summary>
        EyeLiner,
        /// <summary>
        /// Members take implicit values in declaration order, so inserting one shifts every value
        /// after it.
        /// </summary>
        Blush,
        /// <summary>
        /// Facepaint
        /// </summary>
        Facepaint,
        /// <summary>
        /// Eyebrows suitable for adults and children.
        /// </summary>
        Eyebrows,
        /// <summary>
        /// Eye color
        /// </summary>
        Eyecolor,
        /// <summary>
        /// Socks for adults and children
        /// </summary>
        Socks,
        /// <summary>
        /// Mascara
        /// </summary>
        Mascara,
        /// <summary>
        /// Skin detail that applies to the face, part that borders unwrinkly skin.
        /// </summary>
        SkinDetailCreaseForehead,
        /// <summary>
        /// Skin detail that applies to the face, part that borders unwrinkly skin.
        /// </summary>
        SkinDetailFreckles,
        /// <summary>
        /// Skin detail that applies to the face, eyes, nose, lips etc.
        /// </summary>
        SkinDetailDimpleLeft,
        /// <summary>
        /// Skin detail that applies to the face, eyes, nose, lips etc.
        /// </summary>
        SkinDetailDimpleRight,
        /// <summary>
        /// Positioned among the skin details. Its value depends only on how many members come
        /// before it.
        /// </summary>
        Tights,
        /// <summary>
        /// Skin detail that applies to the face, part that borders unwrinkly skin.
        /// </summary>
        SkinDetailMoleLipLeft,
        /// <summary>
        /// Skin detail that applies to the face, part that borders unwrinkly skin.
        /// </summary>
        SkinDetailMoleLipRight,
        /// <summary>
        /// Tattoo body type, lower portion of the left arm.
        /// </summary>
        TattooArmLowerLeft,
        /// <summary>
        /// Tattoo body type, upper portion of the left arm.
        /// </summary>
        TattooArmUpperLeft,
        /// <summary>
        /// Tattoo body type, lower portion of the right arm.
        /// </summary>
        TattooArmLowerRight,
        /// <summary>
        /// Tattoo body type, upper portion of the right arm.
        /// </summary>
        TattooArmUpperRight,
        /// <summary>
        /// Tattoo body type, left leg,.
        /// </summary>
        TattooLegLeft,
        /// <summary>
        /// Tattoo body type, right leg.
        /// </summary>
        TattooLegRight,
        /// <summary>
        /// Tattoo body type, lower portion of the back.
        /// </summary>
        TattooTorsoBackLower,
        /// <summary>
        /// Tattoo body type, upper portion of the back.
        /// </summary>
        TattooTorsoBackUpper,
        /// <summary>
        /// Tattoo body type, lower portion of the front, from the bottom of the boobies to waist.
        /// </summary>
        TattooTorsoFrontLower,
        /// <summary>
        /// Tattoo body type, upper portion of the front from the neck and down to top of the boobies
        /// </summary>
        TattooTorsoFrontUpper,
        /// <summary>
        /// Skin detail that applies to the face and ears, part that borders unwrinkly skin.
        /// </summary>
        SkinDetailMoleCheekLeft,
        /// <summary>
        /// Skin detail that applies to the face and ears, part that borders unwrinkly skin.
        /// </summary>
        SkinDetailMoleCheekRight,
        /// <summary>
        /// Skin detail that applies to the face and mouth, part that borders unwrinkly lips.
        /// </summary>
        SkinDetailCreaseMouth,
        /// <summary>
        /// Special body type for use with scripts, makes the sim age or ungrade a person.
        /// </summary>
        SkinOverlay,
        /// <summary>
        /// Fur body type used by sims that are cats and dogs
        /// </summary>
        FurBody,
        /// <summary>
        /// Ears body type
        /// </summary>
        Ears,
        /// <summary>
        /// Tail body type
        /// </summary>
        Tail,
        /// <summary>
        /// Skin detail that applies to the face, but which tints RGB instead of adding a pattern.
        /// </summary>
        SkinDetailNoseColor,
        /// <summary>
        /// Eye veins which are a detail color, this is the secondary detail color.
        /// </summary>
        EyecolorSecondary,
        /// <summary>
        /// Custom skin compatible occult face space. For tints and skin details suitable for
        /// occult adult and child sims.
        /// </summary>
        OccultBrow,

        /// <summary>
        /// Custom skin compatible occult face space. For tints and skin details suitable for
        /// occult adult and child sims.
        /// </summary>
        OccultEyeSocket,

        /// <summary>
        /// Custom skin compatible occult face space. For tints and skin details suitable for
        /// occult adult and child sims.
        /// </summary>
        OccultEyeLid,

        /// <summary>
        /// Custom skin compatible occult face space. For tints and skin details suitable for
        /// occult adult and child sims.
        /// </summary>
        OccultMouth,

        /// <summary>
        /// Custom skin compatible occult face space. For tints and skin details suitable for
        /// occult adult and child sims.
        /// </summary>
        OccultLeftCheek,

        /// <summary>
        /// Custom skin compatible occult face space. For tints and skin details suitable for
        /// occult adult and child sims.
        /// </summary>
        OccultRightCheek,

        /// <summary>
        /// Custom skin compatible occult face space. For tints and skin details suitable for
        /// occult adult and child sims.
        /// </summary>
        OccultNeckScar,

        ForearmScar,

        Acne
    }
}
