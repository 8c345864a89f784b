/*
 * Declares the named constants the game shares: enemy kinds, player items and animations, save,
 * menu and screen states, lighting effects, light shapes, songs and gun ids. It also declares a
 * parameterless factory delegate.
 */
namespace BTZ
{
    /// <summary>
    /// Values are implicit and count up from zero, so Basic is 0 and EvilBoss is 18. Inserting a
    /// name mid-list shifts every later number.
    /// </summary>
    public enum ZombieType
    {
        Basic,
        Large,
        Skeleton,
        SkeletonFemale,
        Punk,
        PunkYellow,
        PunkFemale,
        PunkFemalePink,
        Raver1,
        Raver2,
        Raver3,
        Raver4,
        Business1,
        Business2,
        Boss1,
        SkeletonBoss,
        RaveBoss,
        FootballBoss,
        EvilBoss
    }

    public enum PlayerAnimationType
    {
        Idle,
        Run
    }

    public enum PlayerItemType
    {
        MachineGun,
        ShotGun,
        ChainGun,
        ParticleBlast,
        Fire,
        Grenade,
        /// <summary>
        /// MedPack is pinned at 100 instead of following Grenade (5). Items added after Grenade
        /// therefore take 6 onward without reaching it.
        /// </summary>
        MedPack = 100
    }

    public enum StorageOperation
    {
        LoadOrCreate,
        Save
    }

    public enum SavingState
    {
        NotSaving,
        ReadyToSelectStorageDevice,
        SelectingStorageDevice,
        ReadyToOpenStorageContainer,
        OpeningStorageContainer,
        ReadyToLoadOrCreate
    }

    public enum MainMenuState
    {
        DWLogo,
        PressStart,
        MainMenu,
        QuitAreYouSure
    }

    public enum ScreenState
    {
        TransitionOn,
        Active,
        TransitionOff,
        Hidden,
    }

    public enum LightingConfigType
    {
        AddGreenCornerLasers,
        AddSkullSolid,
        SlowStrobe,
        SlowStrobe_AllLasers,
        FastStrobe_AllLasers,
        AddShortFastStrobe,
        AddFadingCans,
        AddMedFastStrobe,
        DiscoBallSlow,
        DiscoBallSlowRedSkulls,
        AddSweepLeftStar,
        AddSweepRightStar,
        AddSweepLeftRightStar,
        AddSweepLeftRightBioRed,
        AddSweepRightLeftBioRed,
        AddDiagonalBoxSkyBlue,
        AddDiagonalTriangleSlow,
        AddPulseLightsBox,
        AddPulseLightsRing,
        AddPulseLightsStars,
        Add20RandomPulseRings,
        Add32RandomPulseRingsSlow,
        Add3RandomPulseRingsFast,
        Add3RandomPulseRingsFastTriangle,
        AddZigZagPulseLights,
        AddBlueCenterCan,
        Add3RandomPulseRings,
        Add20RandomFlowers,
        ClearAll
    }

    public enum LightShapes
    {
        Skull,
        Box,
        Ring,
        Star,
        Flower,
        Diamond,
        Bio,
        Triangle,
        ZigZagLaser
    }

    public enum SongType
    {
        StrikeTheStars,
        Remembrance,
        Loop1,
        Loop2,
        SurvivalLoop,
        None
    }

    /// <summary>
    /// Gun ids, in the order GunHelper keys the guns; a projectile's Id picks its pool.
    /// </summary>
    public enum gunId
    {
        /// <summary>
        /// Numbering runs 0 to 5 like PlayerItemType from MachineGun to Grenade. A cast between the
        /// two lines up only while both keep this order.
        /// </summary>
        machinegun,
        shotgun,
        chaingun,
        particle,
        fire,
        grenade
    }

    /// <summary>
    /// Any parameterless method or lambda returning T fits, for example () =&gt; new T2().
    /// </summary>
    public delegate T Factory<T>();
}
