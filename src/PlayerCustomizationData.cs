/// <summary>
/// Holds string keys in "Folder/name" form, grouped into one class per vehicle color set, particle
/// set, sprite group or scene prop group. No logic runs here: each member is a public static string
/// set by its field initializer, so callers read it as ClassName.FIELD without creating an
/// instance. Most vehicle classes share a shape of ICON, BODY, FRONTSUSPENSION and a wheel key,
/// sometimes with BACKSUSPENSION, but the exact members differ between families. Code that treats
/// every vehicle alike must branch on the family. The fields are neither const nor readonly, so an
/// assignment anywhere changes the value that every later reader sees.
/// </summary>
public class SpeedsterWhiteID
{
    /// <summary>
    /// The part before the slash is the class name without its ID suffix, and the part after names
    /// the piece. For example, "SpeedsterWhite/Icon" is SpeedsterWhite plus Icon. A new color set
    /// should keep both halves in step with the folder and piece names it is paired with.
    /// </summary>
    public static string ICON = "SpeedsterWhite/Icon";
    public static string BODY = "SpeedsterWhite/Body";
    public static string FRONTSUSPENSION = "SpeedsterWhite/FrontSuspension";
    /// <summary>
    /// BACKSUSPENSION exists only in some families. This class has both suspension keys, while
    /// classes such as The1982CluID declare FRONTSUSPENSION alone.
    /// </summary>
    public static string BACKSUSPENSION = "SpeedsterWhite/BackSuspension";
    /// <summary>
    /// One WHEEL key covers both wheels here. The Tokyo classes split it into FRONTWHEEL and
    /// BACKWHEEL, and Chrome, Gold and Gunmetal split it into WHEELFRONT and WHEELBACK.
    /// </summary>
    public static string WHEEL = "SpeedsterWhite/Wheel";
}

/// <summary>
/// The Blue, Green and Orange StreetFighter classes declare the same five members and differ only
/// in their prefix. Swapping the color therefore means swapping the class name and nothing else.
/// </summary>
public class StreetFighterBlueID
{
    public static string ICON = "StreetFighterBlue/Icon";
    public static string BODY = "StreetFighterBlue/Body";
    public static string FRONTSUSPENSION = "StreetFighterBlue/FrontSuspension";
    public static string BACKSUSPENSION = "StreetFighterBlue/BackSuspension";
    public static string WHEEL = "StreetFighterBlue/Wheel";
}

public class StreetFighterGreenID
{
    public static string ICON = "StreetFighterGreen/Icon";
    public static string BODY = "StreetFighterGreen/Body";
    public static string FRONTSUSPENSION = "StreetFighterGreen/FrontSuspension";
    public static string BACKSUSPENSION = "StreetFighterGreen/BackSuspension";
    public static string WHEEL = "StreetFighterGreen/Wheel";
}

public class StreetFighterOrangeID
{
    public static string ICON = "StreetFighterOrange/Icon";
    public static string BODY = "StreetFighterOrange/Body";
    public static string FRONTSUSPENSION = "StreetFighterOrange/FrontSuspension";
    public static string BACKSUSPENSION = "StreetFighterOrange/BackSuspension";
    public static string WHEEL = "StreetFighterOrange/Wheel";
}

/// <summary>
/// The 1982 family has four keys and no BACKSUSPENSION. A reference to The1982CluID.BACKSUSPENSION
/// fails to compile rather than yielding null, so such a gap shows up at build time.
/// </summary>
public class The1982CluID
{
    public static string ICON = "The1982Clu/Icon";
    public static string BODY = "The1982Clu/Body";
    public static string FRONTSUSPENSION = "The1982Clu/FrontSuspension";
    public static string WHEEL = "The1982Clu/Wheel";
}

public class The1982FlynnID
{
    public static string ICON = "The1982Flynn/Icon";
    public static string BODY = "The1982Flynn/Body";
    public static string FRONTSUSPENSION = "The1982Flynn/FrontSuspension";
    public static string WHEEL = "The1982Flynn/Wheel";
}

public class The1982TronID
{
    public static string ICON = "The1982Tron/Icon";
    public static string BODY = "The1982Tron/Body";
    public static string FRONTSUSPENSION = "The1982Tron/FrontSuspension";
    public static string WHEEL = "The1982Tron/Wheel";
}

/// <summary>
/// The 66 family has five keys, BACKSUSPENSION included, unlike the 1982 family above.
/// </summary>
public class The66BlueID
{
    public static string ICON = "The66Blue/Icon";
    public static string BODY = "The66Blue/Body";
    public static string FRONTSUSPENSION = "The66Blue/FrontSuspension";
    public static string BACKSUSPENSION = "The66Blue/BackSuspension";
    public static string WHEEL = "The66Blue/Wheel";
}

public class The66GreenID
{
    public static string ICON = "The66Green/Icon";
    public static string BODY = "The66Green/Body";
    public static string FRONTSUSPENSION = "The66Green/FrontSuspension";
    public static string BACKSUSPENSION = "The66Green/BackSuspension";
    public static string WHEEL = "The66Green/Wheel";
}

public class The66RedID
{
    public static string ICON = "The66Red/Icon";
    public static string BODY = "The66Red/Body";
    public static string FRONTSUSPENSION = "The66Red/FrontSuspension";
    public static string BACKSUSPENSION = "The66Red/BackSuspension";
    public static string WHEEL = "The66Red/Wheel";
}

public class The77BlueID
{
    public static string ICON = "The77Blue/Icon";
    public static string BODY = "The77Blue/Body";
    public static string FRONTSUSPENSION = "The77Blue/FrontSuspension";
    /// <summary>
    /// The last segment here is lowercase "wheel", as it is in The77IvoryID and The77RedID, while
    /// most classes use "Wheel". Ordinal string comparison treats the two spellings as different,
    /// so the text must stay exactly as written to keep matching whatever it is compared with.
    /// </summary>
    public static string WHEEL = "The77Blue/wheel";
}

public class The77IvoryID
{
    public static string ICON = "The77Ivory/Icon";
    public static string BODY = "The77Ivory/Body";
    public static string FRONTSUSPENSION = "The77Ivory/FrontSuspension";
    public static string WHEEL = "The77Ivory/wheel";
}

public class The77RedID
{
    public static string ICON = "The77Red/Icon";
    public static string BODY = "The77Red/Body";
    public static string FRONTSUSPENSION = "The77Red/FrontSuspension";
    public static string WHEEL = "The77Red/wheel";
}

/// <summary>
/// The three Classic colors share the four-key layout with FRONTSUSPENSION only.
/// </summary>
public class ClassicEbonyID
{
    public static string ICON = "ClassicEbony/Icon";
    public static string BODY = "ClassicEbony/Body";
    public static string FRONTSUSPENSION = "ClassicEbony/FrontSuspension";
    public static string WHEEL = "ClassicEbony/Wheel";
}

public class ClassicIvoryID
{
    public static string ICON = "ClassicIvory/Icon";
    public static string BODY = "ClassicIvory/Body";
    public static string FRONTSUSPENSION = "ClassicIvory/FrontSuspension";
    public static string WHEEL = "ClassicIvory/Wheel";
}

public class ClassicOliveID
{
    public static string ICON = "ClassicOlive/Icon";
    public static string BODY = "ClassicOlive/Body";
    public static string FRONTSUSPENSION = "ClassicOlive/FrontSuspension";
    public static string WHEEL = "ClassicOlive/Wheel";
}

/// <summary>
/// The prefix here is "TheConfederatCharcoal", which matches this class name rather than the
/// "TheConfederate" prefix of the Red and Slate classes below. Each value is only its literal, so
/// it must stay spelled this way to match its folder.
/// </summary>
public class TheConfederatCharcoalID
{
    public static string ICON = "TheConfederatCharcoal/Icon";
    public static string BODY = "TheConfederatCharcoal/Body";
    public static string FRONTSUSPENSION = "TheConfederatCharcoal/FrontSuspension";
    public static string BACKSUSPENSION = "TheConfederatCharcoal/BackSuspension";
    public static string WHEEL = "TheConfederatCharcoal/Wheel";
}

/// <summary>
/// The Red and Slate classes follow the Charcoal layout of five keys, including BACKSUSPENSION.
/// </summary>
public class TheConfederateRedID
{
    public static string ICON = "TheConfederateRed/Icon";
    public static string BODY = "TheConfederateRed/Body";
    public static string FRONTSUSPENSION = "TheConfederateRed/FrontSuspension";
    public static string BACKSUSPENSION = "TheConfederateRed/BackSuspension";
    public static string WHEEL = "TheConfederateRed/Wheel";
}

public class TheConfederateSlateID
{
    public static string ICON = "TheConfederateSlate/Icon";
    public static string BODY = "TheConfederateSlate/Body";
    public static string FRONTSUSPENSION = "TheConfederateSlate/FrontSuspension";
    public static string BACKSUSPENSION = "TheConfederateSlate/BackSuspension";
    public static string WHEEL = "TheConfederateSlate/Wheel";
}

/// <summary>
/// The TheCustom family and the Crimson, GoldenFlash and OrangeChrome classes below all use the
/// four-key layout without BACKSUSPENSION.
/// </summary>
public class TheCustomBlueID
{
    public static string ICON = "TheCustomBlue/Icon";
    public static string BODY = "TheCustomBlue/Body";
    public static string FRONTSUSPENSION = "TheCustomBlue/FrontSuspension";
    public static string WHEEL = "TheCustomBlue/Wheel";
}

public class TheCustomFlameID
{
    public static string ICON = "TheCustomFlame/Icon";
    public static string BODY = "TheCustomFlame/Body";
    public static string FRONTSUSPENSION = "TheCustomFlame/FrontSuspension";
    public static string WHEEL = "TheCustomFlame/Wheel";
}

public class TheCustomWineID
{
    public static string ICON = "TheCustomWine/Icon";
    public static string BODY = "TheCustomWine/Body";
    public static string FRONTSUSPENSION = "TheCustomWine/FrontSuspension";
    public static string WHEEL = "TheCustomWine/Wheel";
}

public class CrimsonID
{
    public static string ICON = "Crimson/Icon";
    public static string BODY = "Crimson/Body";
    public static string FRONTSUSPENSION = "Crimson/FrontSuspension";
    public static string WHEEL = "Crimson/Wheel";
}

public class GoldenFlashID
{
    public static string ICON = "GoldenFlash/Icon";
    public static string BODY = "GoldenFlash/Body";
    public static string FRONTSUSPENSION = "GoldenFlash/FrontSuspension";
    public static string WHEEL = "GoldenFlash/Wheel";
}

public class OrangeChromeID
{
    public static string ICON = "OrangeChrome/Icon";
    public static string BODY = "OrangeChrome/Body";
    public static string FRONTSUSPENSION = "OrangeChrome/FrontSuspension";
    public static string WHEEL = "OrangeChrome/Wheel";
}

/// <summary>
/// The Tiny colors each carry five keys, both suspensions included.
/// </summary>
public class TinyBlueID
{
    public static string ICON = "TinyBlue/Icon";
    public static string BODY = "TinyBlue/Body";
    public static string FRONTSUSPENSION = "TinyBlue/FrontSuspension";
    public static string BACKSUSPENSION = "TinyBlue/BackSuspension";
    public static string WHEEL = "TinyBlue/Wheel";
}

public class TinyWhiteID
{
    public static string ICON = "TinyWhite/Icon";
    public static string BODY = "TinyWhite/Body";
    public static string FRONTSUSPENSION = "TinyWhite/FrontSuspension";
    public static string BACKSUSPENSION = "TinyWhite/BackSuspension";
    public static string WHEEL = "TinyWhite/Wheel";
}

public class TinyYellowID
{
    public static string ICON = "TinyYellow/Icon";
    public static string BODY = "TinyYellow/Body";
    public static string FRONTSUSPENSION = "TinyYellow/FrontSuspension";
    public static string BACKSUSPENSION = "TinyYellow/BackSuspension";
    public static string WHEEL = "TinyYellow/Wheel";
}

/// <summary>
/// The three Toecutter classes use the four-key layout, and their prefixes are ToecutterGoose and
/// ToecutterMFP exactly as written.
/// </summary>
public class ToecutterID
{
    public static string ICON = "Toecutter/Icon";
    public static string BODY = "Toecutter/Body";
    public static string FRONTSUSPENSION = "Toecutter/FrontSuspension";
    public static string WHEEL = "Toecutter/Wheel";
}

public class ToecutterGooseID
{
    public static string ICON = "ToecutterGoose/Icon";
    public static string BODY = "ToecutterGoose/Body";
    public static string FRONTSUSPENSION = "ToecutterGoose/FrontSuspension";
    public static string WHEEL = "ToecutterGoose/Wheel";
}

public class ToecutterMFPID
{
    public static string ICON = "ToecutterMFP/Icon";
    public static string BODY = "ToecutterMFP/Body";
    public static string FRONTSUSPENSION = "ToecutterMFP/FrontSuspension";
    public static string WHEEL = "ToecutterMFP/Wheel";
}

/// <summary>
/// The Tokyo family has six keys and no WHEEL member. Code that reads a WHEEL field from every
/// vehicle class needs a separate path for these three.
/// </summary>
public class TokyoBlackID
{
    public static string ICON = "TokyoBlack/Icon";
    public static string BODY = "TokyoBlack/Body";
    public static string FRONTSUSPENSION = "TokyoBlack/FrontSuspension";
    public static string BACKSUSPENSION = "TokyoBlack/BackSuspension";
    /// <summary>
    /// For example, TokyoBlackID.FRONTWHEEL is "TokyoBlack/FrontWheel" and BACKWHEEL is
    /// "TokyoBlack/BackWheel". Both keep the prefix-then-piece form.
    /// </summary>
    public static string FRONTWHEEL = "TokyoBlack/FrontWheel";
    public static string BACKWHEEL = "TokyoBlack/BackWheel";
}

public class TokyoBlueID
{
    public static string ICON = "TokyoBlue/Icon";
    public static string BODY = "TokyoBlue/Body";
    public static string FRONTSUSPENSION = "TokyoBlue/FrontSuspension";
    public static string BACKSUSPENSION = "TokyoBlue/BackSuspension";
    public static string FRONTWHEEL = "TokyoBlue/FrontWheel";
    public static string BACKWHEEL = "TokyoBlue/BackWheel";
}

public class TokyoRedID
{
    public static string ICON = "TokyoRed/Icon";
    public static string BODY = "TokyoRed/Body";
    public static string FRONTSUSPENSION = "TokyoRed/FrontSuspension";
    public static string BACKSUSPENSION = "TokyoRed/BackSuspension";
    public static string FRONTWHEEL = "TokyoRed/FrontWheel";
    public static string BACKWHEEL = "TokyoRed/BackWheel";
}

/// <summary>
/// The three Tournament classes use the five-key layout with a single WHEEL.
/// </summary>
public class TournamentCanadaID
{
    public static string ICON = "TournamentCanada/Icon";
    public static string BODY = "TournamentCanada/Body";
    public static string FRONTSUSPENSION = "TournamentCanada/FrontSuspension";
    public static string BACKSUSPENSION = "TournamentCanada/BackSuspension";
    public static string WHEEL = "TournamentCanada/Wheel";
}

public class TournamentGreenID
{
    public static string ICON = "TournamentGreen/Icon";
    public static string BODY = "TournamentGreen/Body";
    public static string FRONTSUSPENSION = "TournamentGreen/FrontSuspension";
    public static string BACKSUSPENSION = "TournamentGreen/BackSuspension";
    public static string WHEEL = "TournamentGreen/Wheel";
}

public class TournamentStarsID
{
    public static string ICON = "TournamentStars/Icon";
    public static string BODY = "TournamentStars/Body";
    public static string FRONTSUSPENSION = "TournamentStars/FrontSuspension";
    public static string BACKSUSPENSION = "TournamentStars/BackSuspension";
    public static string WHEEL = "TournamentStars/Wheel";
}

/// <summary>
/// The Metal colors have four keys: no BACKSUSPENSION and a single WHEEL.
/// </summary>
public class MetalBlueID
{
    public static string ICON = "MetalBlue/Icon";
    public static string BODY = "MetalBlue/Body";
    public static string FRONTSUSPENSION = "MetalBlue/FrontSuspension";
    public static string WHEEL = "MetalBlue/Wheel";
}

public class MetalGreenID
{
    public static string ICON = "MetalGreen/Icon";
    public static string BODY = "MetalGreen/Body";
    public static string FRONTSUSPENSION = "MetalGreen/FrontSuspension";
    public static string WHEEL = "MetalGreen/Wheel";
}

public class MetalPinkID
{
    public static string ICON = "MetalPink/Icon";
    public static string BODY = "MetalPink/Body";
    public static string FRONTSUSPENSION = "MetalPink/FrontSuspension";
    public static string WHEEL = "MetalPink/Wheel";
}

/// <summary>
/// Chrome, Gold and Gunmetal put the word order the other way round, WHEELBACK and WHEELFRONT, not
/// the BACKWHEEL and FRONTWHEEL of the Tokyo classes. Code that handles both families must use each
/// spelling where it belongs, because the names are not interchangeable. These three also have no
/// BACKSUSPENSION.
/// </summary>
public class ChromeID
{
    public static string ICON = "Chrome/Icon";
    public static string BODY = "Chrome/Body";
    public static string FRONTSUSPENSION = "Chrome/FrontSuspension";
    /// <summary>
    /// The back wheel key is declared before the front one. No initializer here reads another
    /// field, so this order has no effect on the values.
    /// </summary>
    public static string WHEELBACK = "Chrome/WheelBack";
    public static string WHEELFRONT = "Chrome/WheelFront";
}

public class GoldID
{
    public static string ICON = "Gold/Icon";
    public static string BODY = "Gold/Body";
    public static string FRONTSUSPENSION = "Gold/FrontSuspension";
    public static string WHEELBACK = "Gold/WheelBack";
    public static string WHEELFRONT = "Gold/WheelFront";
}

public class GunmetalID
{
    public static string ICON = "Gunmetal/Icon";
    public static string BODY = "Gunmetal/Body";
    public static string FRONTSUSPENSION = "Gunmetal/FrontSuspension";
    public static string WHEELBACK = "Gunmetal/WheelBack";
    public static string WHEELFRONT = "Gunmetal/WheelFront";
}

/// <summary>
/// WaterA, WaterB and WaterC each have five keys. WaterBikeParticlesID sits between B and C but is
/// not a vehicle class.
/// </summary>
public class WaterAID
{
    public static string ICON = "WaterA/Icon";
    public static string BODY = "WaterA/Body";
    public static string FRONTSUSPENSION = "WaterA/FrontSuspension";
    public static string BACKSUSPENSION = "WaterA/BackSuspension";
    public static string WHEEL = "WaterA/Wheel";
}

public class WaterBID
{
    public static string ICON = "WaterB/Icon";
    public static string BODY = "WaterB/Body";
    public static string FRONTSUSPENSION = "WaterB/FrontSuspension";
    public static string BACKSUSPENSION = "WaterB/BackSuspension";
    public static string WHEEL = "WaterB/Wheel";
}

/// <summary>
/// This class lists particle keys only, with no ICON or BODY, so it cannot stand in for a vehicle
/// class. The suffixes are two-digit and zero-padded, so a name formed from a number needs the
/// padding: 3 becomes "bubble03".
/// </summary>
public class WaterBikeParticlesID
{
    public static string BUBBLE01 = "WaterBikeParticles/bubble01";
    public static string BUBBLE02 = "WaterBikeParticles/bubble02";
    public static string BUBBLE03 = "WaterBikeParticles/bubble03";
    public static string BUBBLE04 = "WaterBikeParticles/bubble04";
}

public class WaterCID
{
    public static string ICON = "WaterC/Icon";
    public static string BODY = "WaterC/Body";
    public static string FRONTSUSPENSION = "WaterC/FrontSuspension";
    public static string BACKSUSPENSION = "WaterC/BackSuspension";
    public static string WHEEL = "WaterC/Wheel";
}

/// <summary>
/// The Winner colors use the five-key layout, and so do the XB92 classes after them.
/// </summary>
public class WinnerOrangeID
{
    public static string ICON = "WinnerOrange/Icon";
    public static string BODY = "WinnerOrange/Body";
    public static string FRONTSUSPENSION = "WinnerOrange/FrontSuspension";
    public static string BACKSUSPENSION = "WinnerOrange/BackSuspension";
    public static string WHEEL = "WinnerOrange/Wheel";
}

public class WinnerWhiteID
{
    public static string ICON = "WinnerWhite/Icon";
    public static string BODY = "WinnerWhite/Body";
    public static string FRONTSUSPENSION = "WinnerWhite/FrontSuspension";
    public static string BACKSUSPENSION = "WinnerWhite/BackSuspension";
    public static string WHEEL = "WinnerWhite/Wheel";
}

public class WinnerYellowID
{
    public static string ICON = "WinnerYellow/Icon";
    public static string BODY = "WinnerYellow/Body";
    public static string FRONTSUSPENSION = "WinnerYellow/FrontSuspension";
    public static string BACKSUSPENSION = "WinnerYellow/BackSuspension";
    public static string WHEEL = "WinnerYellow/Wheel";
}

public class XB92NeonGreenID
{
    public static string ICON = "XB92NeonGreen/Icon";
    public static string BODY = "XB92NeonGreen/Body";
    public static string FRONTSUSPENSION = "XB92NeonGreen/FrontSuspension";
    public static string BACKSUSPENSION = "XB92NeonGreen/BackSuspension";
    public static string WHEEL = "XB92NeonGreen/Wheel";
}

public class XB92OrangeID
{
    public static string ICON = "XB92Orange/Icon";
    public static string BODY = "XB92Orange/Body";
    public static string FRONTSUSPENSION = "XB92Orange/FrontSuspension";
    public static string BACKSUSPENSION = "XB92Orange/BackSuspension";
    public static string WHEEL = "XB92Orange/Wheel";
}

public class XB92YellowID
{
    public static string ICON = "XB92Yellow/Icon";
    public static string BODY = "XB92Yellow/Body";
    public static string FRONTSUSPENSION = "XB92Yellow/FrontSuspension";
    public static string BACKSUSPENSION = "XB92Yellow/BackSuspension";
    public static string WHEEL = "XB92Yellow/Wheel";
}

/// <summary>
/// These sprite keys are not tied to any vehicle or scene. Several come in numbered 01/02 pairs,
/// such as the overdrive, can and spring power-ups, and a caller picks one member of each pair by
/// name.
/// </summary>
public class GameSpriteID
{
    public static string VS = "GameSprite/VS";
    public static string BUTTONPAUSE = "GameSprite/buttonPause";
    /// <summary>
    /// The four green arrow keys run from 01 to 04 with zero padding.
    /// </summary>
    public static string GREENARROW01 = "GameSprite/greenArrow01";
    public static string GREENARROW02 = "GameSprite/greenArrow02";
    public static string GREENARROW03 = "GameSprite/greenArrow03";
    public static string GREENARROW04 = "GameSprite/greenArrow04";
    public static string POWERUPOVERDRIVE01 = "GameSprite/powerUpOverdrive01";
    public static string POWERUPOVERDRIVE02 = "GameSprite/powerUpOverdrive02";
    public static string POWERUPCAN01 = "GameSprite/powerUpCan01";
    public static string POWERUPCAN02 = "GameSprite/powerUpCan02";
    public static string POWERUPSPRING01 = "GameSprite/powerUpSpring01";
    public static string POWERUPSPRING02 = "GameSprite/powerUpSpring02";
    public static string MISSIONSTAMP = "GameSprite/missionStamp";
    public static string EXPLOSIVE = "GameSprite/explosive";
    public static string CRATE = "GameSprite/crate";
    public static string CRATEJETPACK = "GameSprite/crateJetpack";
    public static string CRATEHAMSTERBALL = "GameSprite/crateHamsterBall";
    /// <summary>
    /// The crate piece keys keep underscores in both the field name and the string, and they are
    /// numbered 1 to 6 without padding. The last one is "GameSprite/crate_piece_6", not
    /// crate_piece_06.
    /// </summary>
    public static string CRATE_PIECE_1 = "GameSprite/crate_piece_1";
    public static string CRATE_PIECE_2 = "GameSprite/crate_piece_2";
    public static string CRATE_PIECE_3 = "GameSprite/crate_piece_3";
    public static string CRATE_PIECE_4 = "GameSprite/crate_piece_4";
    public static string CRATE_PIECE_5 = "GameSprite/crate_piece_5";
    public static string CRATE_PIECE_6 = "GameSprite/crate_piece_6";
    public static string PLAYERSIGN01 = "GameSprite/playerSign01";
    public static string PLAYERSIGN02 = "GameSprite/playerSign02";
    public static string ROADSIGN01 = "GameSprite/roadSign01";
    public static string ROADSIGN02 = "GameSprite/roadSign02";
    public static string X2 = "GameSprite/x2";
    public static string JETPACKPOPUP = "GameSprite/jetpackPopUp";
    public static string JETPACK = "GameSprite/jetpack";
    public static string STUNTBALLPOPUP = "GameSprite/stuntBallPopup";
    public static string STUNTBALL = "GameSprite/stuntBall";
    /// <summary>
    /// The stunt ball pieces are numbered 01 to 03 with padding, unlike the crate pieces above.
    /// </summary>
    public static string STUNTBALLPIECE01 = "GameSprite/stuntBallPiece01";
    public static string STUNTBALLPIECE02 = "GameSprite/stuntBallPiece02";
    public static string STUNTBALLPIECE03 = "GameSprite/stuntBallPiece03";
    public static string ICONBUCK = "GameSprite/iconBuck";
    public static string ICONFLAG = "GameSprite/iconFlag";
    public static string ICONGAS = "GameSprite/iconGas";
    public static string ICONMEGABOOST = "GameSprite/iconMegaBoost";
    /// <summary>
    /// The high score and race over icons each have an En and a Fr key. A caller choosing by
    /// language picks one of the two, since no other language variants are declared.
    /// </summary>
    public static string ICONNEWHIGHSCOREEN = "GameSprite/iconNewHighScoreEn";
    public static string ICONNEWHIGHSCOREFR = "GameSprite/iconNewHighScoreFr";
    public static string ICONNITRO = "GameSprite/iconNitro";
    public static string ICONRACEOVEREN = "GameSprite/iconRaceOverEn";
    public static string ICONRACEOVERFR = "GameSprite/iconRaceOverFr";
    public static string ICONREFILL = "GameSprite/iconRefill";
    public static string ICONSTAR = "GameSprite/iconStar";
    public static string ICONSMALLFLAGS = "GameSprite/iconSmallFlags";
    public static string ICONTRACKGAS = "GameSprite/iconTrackGas";
    public static string BANNERMULTIPLAYER = "GameSprite/bannerMultiplayer";
    public static string ICONLEADERBOARD = "GameSprite/iconLeaderboard";
    public static string BANNERMULTIPLAYERFLAG = "GameSprite/bannerMultiplayerFlag";
    public static string BANNERRESULTS01 = "GameSprite/bannerResults01";
    public static string BANNERRESULTS02 = "GameSprite/bannerResults02";
    /// <summary>
    /// The white and grey Google Play icon keys are not adjacent, because EXPLOSIVE2 lies between
    /// them. Declaration order carries no meaning here, since each value is read by name.
    /// </summary>
    public static string ICONGOOGLEPLAYWHITE = "GameSprite/iconGooglePlayWhite";
    /// <summary>
    /// EXPLOSIVE2 is a separate key from EXPLOSIVE above. The two strings differ only in the
    /// trailing digit, and no EXPLOSIVE1 exists.
    /// </summary>
    public static string EXPLOSIVE2 = "GameSprite/explosive2";
    public static string ICONGOOGLEPLAYGREY = "GameSprite/iconGooglePlayGrey";
    public static string GHOSTARROW = "GameSprite/ghostArrow";
    public static string SPRITEROUNDARROW = "GameSprite/spriteRoundArrow";
}

/// <summary>
/// These are keys for one scene's props, all under the AlaskaProps prefix and named in lower camel
/// case after the slash.
/// </summary>
public class AlaskaPropsID
{
    public static string BUSHES01 = "AlaskaProps/bushes01";
    public static string BUSHES02 = "AlaskaProps/bushes02";
    public static string FENCE = "AlaskaProps/fence";
    public static string ROADSIGN01 = "AlaskaProps/roadSign01";
    public static string ROADSIGN02 = "AlaskaProps/roadSign02";
    public static string ROADSIGN03 = "AlaskaProps/roadSign03";
    public static string PORTABLERAMP = "AlaskaProps/portableRamp";
    /// <summary>
    /// The glass pieces run from 1 to 5 without zero padding, so "glassPiece" plus 5 gives the last
    /// one.
    /// </summary>
    public static string GLASSPIECE1 = "AlaskaProps/glassPiece1";
    public static string GLASSPIECE2 = "AlaskaProps/glassPiece2";
    public static string GLASSPIECE3 = "AlaskaProps/glassPiece3";
    public static string GLASSPIECE4 = "AlaskaProps/glassPiece4";
    public static string GLASSPIECE5 = "AlaskaProps/glassPiece5";
    public static string FISHSHACK = "AlaskaProps/fishShack";
    public static string FISH1 = "AlaskaProps/fish1";
    public static string SNOWMOBILE = "AlaskaProps/snowmobile";
}

public class AlpsPropsID 
{
    /// <summary>
    /// ICEFORT00 to ICEFORT07 give eight keys that start at 00, so an index from 0 to 7 maps
    /// straight onto the suffix with two-digit padding.
    /// </summary>
    public static string ICEFORT00 = "AlpsProps/iceFort00";
    public static string ICEFORT01 = "AlpsProps/iceFort01";
    public static string ICEFORT02 = "AlpsProps/iceFort02";
    public static string ICEFORT03 = "AlpsProps/iceFort03";
    public static string ICEFORT04 = "AlpsProps/iceFort04";
    public static string ICEFORT05 = "AlpsProps/iceFort05";
    public static string ICEFORT06 = "AlpsProps/iceFort06";
    public static string ICEFORT07 = "AlpsProps/iceFort07";
    public static string BRICKWALL = "AlpsProps/brickWall";
    public static string XMASGIFT01 = "AlpsProps/xmasGift01";
    public static string XMASGIFT02 = "AlpsProps/xmasGift02";
    public static string XMASGIFT03 = "AlpsProps/xmasGift03";
    public static string XMASGIFT04 = "AlpsProps/xmasGift04";
    public static string XMASGIFT05 = "AlpsProps/xmasGift05";
    /// <summary>
    /// The gingerbread house keys go from 00 straight to 02 and end at 06, with no 01 member. A
    /// loop over 00 to 06 would form "AlpsProps/gingerBreadHouse01", which no field here holds.
    /// </summary>
    public static string GINGERBREADHOUSE00 = "AlpsProps/gingerBreadHouse00";
    public static string GINGERBREADHOUSE02 = "AlpsProps/gingerBreadHouse02";
    public static string GINGERBREADHOUSE03 = "AlpsProps/gingerBreadHouse03";
    public static string GINGERBREADHOUSE04 = "AlpsProps/gingerBreadHouse04";
    public static string GINGERBREADHOUSE05 = "AlpsProps/gingerBreadHouse05";
    public static string GINGERBREADHOUSE06 = "AlpsProps/gingerBreadHouse06";
    /// <summary>
    /// The candy cane keys run from 01 to 06 with no gap, and their numbering starts at 01 rather
    /// than 00.
    /// </summary>
    public static string CANDYCANE01 = "AlpsProps/candyCane01";
    public static string CANDYCANE02 = "AlpsProps/candyCane02";
    public static string CANDYCANE03 = "AlpsProps/candyCane03";
    public static string CANDYCANE04 = "AlpsProps/candyCane04";
    public static string CANDYCANE05 = "AlpsProps/candyCane05";
    public static string CANDYCANE06 = "AlpsProps/candyCane06";
    public static string COOKIERAMP = "AlpsProps/cookieRamp";
    /// <summary>
    /// The three tree keys run from 01 to 03.
    /// </summary>
    public static string TREE01 = "AlpsProps/tree01";
    public static string TREE02 = "AlpsProps/tree02";
    public static string TREE03 = "AlpsProps/tree03";
}

public class ArcticLocationPropsID
{
    /// <summary>
    /// ICECUBE01 to ICECUBE06 give six keys that start at 01.
    /// </summary>
    public static string ICECUBE01 = "ArcticLocationProps/iceCube01";
    public static string ICECUBE02 = "ArcticLocationProps/iceCube02";
    public static string ICECUBE03 = "ArcticLocationProps/iceCube03";
    public static string ICECUBE04 = "ArcticLocationProps/iceCube04";
    public static string ICECUBE05 = "ArcticLocationProps/iceCube05";
    public static string ICECUBE06 = "ArcticLocationProps/iceCube06";
    /// <summary>
    /// ICEBREAK01 to ICEBREAK08 give eight keys that start at 01.
    /// </summary>
    public static string ICEBREAK01 = "ArcticLocationProps/iceBreak01";
    public static string ICEBREAK02 = "ArcticLocationProps/iceBreak02";
    public static string ICEBREAK03 = "ArcticLocationProps/iceBreak03";
    public static string ICEBREAK04 = "ArcticLocationProps/iceBreak04";
    public static string ICEBREAK05 = "ArcticLocationProps/iceBreak05";
    public static string ICEBREAK06 = "ArcticLocationProps/iceBreak06";
    public static string ICEBREAK07 = "ArcticLocationProps/iceBreak07";
    public static string ICEBREAK08 = "ArcticLocationProps/iceBreak08";
    /// <summary>
    /// The iceberg and icicle sets each have three keys, numbered 01 to 03.
    /// </summary>
    public static string ICEBERG01 = "ArcticLocationProps/iceberg01";
    public static string ICEBERG02 = "ArcticLocationProps/iceberg02";
    public static string ICEBERG03 = "ArcticLocationProps/iceberg03";
    public static string ICICLE01 = "ArcticLocationProps/icicle01";
    public static string ICICLE02 = "ArcticLocationProps/icicle02";
    public static string ICICLE03 = "ArcticLocationProps/icicle03";
    /// <summary>
    /// IGLOO00 to IGLOO05 give six keys that start at 00, unlike ICECUBE, which starts at 01. Code
    /// that shares an index between the two families must offset it by one.
    /// </summary>
    public static string IGLOO00 = "ArcticLocationProps/igloo00";
    public static string IGLOO01 = "ArcticLocationProps/igloo01";
    public static string IGLOO02 = "ArcticLocationProps/igloo02";
    public static string IGLOO03 = "ArcticLocationProps/igloo03";
    public static string IGLOO04 = "ArcticLocationProps/igloo04";
    public static string IGLOO05 = "ArcticLocationProps/igloo05";
    public static string PENGUIN01 = "ArcticLocationProps/penguin01";
    /// <summary>
    /// Each scene names its ramp differently: ramp here, portableRamp in Alaska, cookieRamp in the
    /// Alps and woodenRamp01 in the Desert. No shared member name lets code reach a ramp the same
    /// way in every scene.
    /// </summary>
    public static string RAMP = "ArcticLocationProps/ramp";
}

/// <summary>
/// The desert keys use the bare "Desert" prefix rather than a "Props" suffix like the other scene
/// classes.
/// </summary>
public class DesertID
{
    public static string CACTUS = "Desert/cactus";
    public static string BUSH = "Desert/bush";
    public static string TUMBLEWEED = "Desert/tumbleWeed";
    /// <summary>
    /// The field is MOUNDSTIRE and its string is "Desert/moundsTire". The camel case exists only in
    /// the value.
    /// </summary>
    public static string MOUNDSTIRE = "Desert/moundsTire";
    public static string GRASS1 = "Desert/grass1";
    public static string GRASS2 = "Desert/grass2";
    /// <summary>
    /// The bus comes in three color keys, green, red and blue, which differ only in the last word.
    /// </summary>
    public static string BUSGREEN = "Desert/busGreen";
    public static string BUSRED = "Desert/busRed";
    public static string BUSBLUE = "Desert/busBlue";
    /// <summary>
    /// WOODENRAMP01 carries a number, but it is the only wooden ramp key.
    /// </summary>
    public static string WOODENRAMP01 = "Desert/woodenRamp01";
    /// <summary>
    /// PLANT01 to PLANT05 give five keys that start at 01 with two-digit padding, while GRASS1 and
    /// GRASS2 above have no padding.
    /// </summary>
    public static string PLANT01 = "Desert/plant01";
    public static string PLANT02 = "Desert/plant02";
    public static string PLANT03 = "Desert/plant03";
    public static string PLANT04 = "Desert/plant04";
    public static string PLANT05 = "Desert/plant05";
}
