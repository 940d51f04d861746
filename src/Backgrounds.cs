/*
 * Picks and applies the scenery for the current game mode and progress. SetBackdrop reads
 * GameManager's mode, chapter and scene. In story mode a nested switch maps chapters 1–15 and
 * scenes 1–4 to a sprite name, sometimes adding a night tint or a particle effect. In coliseum
 * mode one of six arena names is drawn at random. ChangeBackgroundSprite puts the loaded sprite on
 * both the "Background" and "Background2" objects, and MakeItNight tints those same two renderers,
 * so sprite and tint change independently. Every helper finds its objects by name, so they must
 * exist in the active scene.
 */
using UnityEngine;


public static class Backgrounds
{
    /// <summary>
    /// Arena sprite names for coliseum mode; each must match a sprite under Resources/Backdrops,
    /// and a new entry joins the random draw automatically because the draw is bounded by the array
    /// length.
    /// </summary>
    static string[] ColiseumBackdrops = {
        "SmallColliseum1",
        "SmallColliseum2",
        "MedColliseum3",
        "BigColliseum1",
        "BigColliseum2",
        "BigColliseum3"
    };

    /// <summary>
    /// Reads GameManager.gamemode, Chapter and Scene at call time; a chapter outside 1–15 or a
    /// scene outside 1–4 matches no case and leaves backdrop, tint and effects exactly as they
    /// were.
    /// </summary>
    public static void SetBackdrop()
    {
        // Modes other than STORY and COLISEUM get no backdrop change.
        if (GameManager.gamemode == GameManager.GameModeEnum.STORY)
        {
            switch (GameManager.Chapter)
            {
                // Chapter 1 escalates: scene 1 is plain, scene 2 adds the night tint, and scenes 3
                // and 4 add both night and rain.
                case 1:
                    switch (GameManager.Scene)
                    {
                        case 1:
                            ChangeBackgroundSprite("TrainingCamp");
                            break;
                        case 2:
                            ChangeBackgroundSprite("TrainingCamp");
                            MakeItNight();
                            break;
                        case 3:
                            ChangeBackgroundSprite("TrainingCamp");
                            MakeItNight();
                            MakeItRain();
                            break;
                        case 4:
                            ChangeBackgroundSprite("TrainingCamp");
                            MakeItNight();
                            MakeItRain();
                            break;
                    }
                    break;
                // Chapters 2 and 3 step through the coliseum sprites in order, with scenes 3 and 4
                // sharing one; these are the same names coliseum mode draws from at random.
                case 2:
                    switch (GameManager.Scene)
                    {
                        case 1:
                            ChangeBackgroundSprite("SmallColliseum1");
                            break;
                        case 2:
                            ChangeBackgroundSprite("SmallColliseum2");
                            break;
                        case 3:
                        case 4:
                            ChangeBackgroundSprite("MedColliseum3");
                            break;
                    }
                    break;
                case 3:
                    switch (GameManager.Scene)
                    {
                        case 1:
                            ChangeBackgroundSprite("BigColliseum1");
                            break;
                        case 2:
                            ChangeBackgroundSprite("BigColliseum2");
                            break;
                        case 3:
                        case 4:
                            ChangeBackgroundSprite("BigColliseum3");
                            break;
                    }
                    break;
                // Desert alternates: scenes 2 and 4 are tinted, 1 and 3 are not; nothing in this
                // class resets the color, so an untinted scene shows daylight only if the
                // renderers are not still carrying an earlier tint.
                case 4:
                    switch (GameManager.Scene)
                    {
                        case 1:
                            ChangeBackgroundSprite("Desert");
                            break;
                        case 2:
                            ChangeBackgroundSprite("Desert");
                            MakeItNight();
                            break;
                        case 3:
                            ChangeBackgroundSprite("Desert");
                            break;
                        case 4:
                            ChangeBackgroundSprite("Desert");
                            MakeItNight();
                            break;
                    }
                    break;
                case 5:
                    switch (GameManager.Scene)
                    {
                        case 1:
                            ChangeBackgroundSprite("WeedPath");
                            break;
                        case 2:
                            ChangeBackgroundSprite("VillageFar");
                            break;
                        case 3:
                            ChangeBackgroundSprite("VillageNear");
                            break;
                        case 4:
                            ChangeBackgroundSprite("VillageNear");
                            break;
                    }
                    break;
		        case 6:
                    switch (GameManager.Scene)
                    {
                        case 1:
                            ChangeBackgroundSprite("WeedPath");
                            break;
                        case 2:
                            ChangeBackgroundSprite("Desert");
                            break;
                        case 3:
                            ChangeBackgroundSprite("WoodBase");
                            break;
                        case 4:
                            ChangeBackgroundSprite("WoodBaseGuarded");
                            break;
                    }
                    break;
                // Paired scenes share one sprite through fall-through cases, here 1–2 and 3–4.
                case 7:
                    switch (GameManager.Scene)
                    {
                        case 1:
                        case 2:
                            ChangeBackgroundSprite("MarmolBridge");
                            break;
                        case 3:
                        case 4:
                            ChangeBackgroundSprite("MarmolBricks");
                            break;
                    }
                    break;
			    case 8:
                    switch (GameManager.Scene)
                    {
                        case 1:
                            ChangeBackgroundSprite("MarmolPath");
                            break;
                        case 2:
                            ChangeBackgroundSprite("DarkSandPath");
                            break;
                        case 3:
                            ChangeBackgroundSprite("IntoTheWoods");
                            break;
                        case 4:
                            ChangeBackgroundSprite("Woods");
                            break;
                    }
                    break;
			    case 9:
                    switch (GameManager.Scene)
                    {
                        case 1:
                            ChangeBackgroundSprite("IntoTheWoods");
                            break;
                        case 2:
                            ChangeBackgroundSprite("WoodBridgeSea");
                            break;
                        case 3:
                            ChangeBackgroundSprite("WoodBridgeSea");
                            break;
                        case 4:
                            // The only place the falls effect starts; the sprite swap runs first,
                            // so a missing background object throws before the effect is played.
                            ChangeBackgroundSprite("MountainBridgeSea");
                            MakeItFalls();
                            break;
                    }
                    break;
			    case 10:
                    switch (GameManager.Scene)
                    {
                        case 1:
                            ChangeBackgroundSprite("GrayBricks");
                            break;
                        case 2:
                            ChangeBackgroundSprite("RuinGrayBricks");
                            break;
                        case 3:
                            ChangeBackgroundSprite("RuinGrayBricks");
                            break;
                        case 4:
                            ChangeBackgroundSprite("RuinGrayBricksDoors");
                            break;
                    }
                    break;
			    case 11:
                    switch (GameManager.Scene)
                    {
                        case 1:
                            ChangeBackgroundSprite("DarkCave");
                            break;
                        case 2:
                            ChangeBackgroundSprite("MysteriousCave");
                            break;
                        case 3:
                            ChangeBackgroundSprite("DarkPillarsCave");
                            break;
                        case 4:
                            ChangeBackgroundSprite("DarkPillarsCave");
                            break;
                    }
                    break;
			    case 12:
                    switch (GameManager.Scene)
                    {
                        case 1:
                            ChangeBackgroundSprite("Desert");
                            break;
                        case 2:
                            ChangeBackgroundSprite("DesertRuins");
                            break;
                        case 3:
                            ChangeBackgroundSprite("DesertRuinsTemple");
                            break;
                        case 4:
                            ChangeBackgroundSprite("DesertRuinsTemple");
                            break;
                    }
                    break;
			    // Like chapter 7, this chapter groups scenes 1–2 and 3–4 onto two sprites.
			    case 13:
                    switch (GameManager.Scene)
                    {
                        case 1:
                        case 2:
                            ChangeBackgroundSprite("MosaicRuinsPath");
                            break;
                        case 3:
                        case 4:
                            ChangeBackgroundSprite("MosaicRuins");
                            break;
                    }
                    break;
			    case 14:
                    switch (GameManager.Scene)
                    {
                        case 1:
                            ChangeBackgroundSprite("InsidePalace");
                            break;
                        case 2:
                            ChangeBackgroundSprite("MosaicRuinsPath");
                            break;
                        case 3:
                        case 4:
                            ChangeBackgroundSprite("MosaicPath");
                            break;
                    }
                    break;
			    case 15:
                    switch (GameManager.Scene)
                    {
                        case 1:
                            ChangeBackgroundSprite("LastTemplesPath");
                            break;
                        case 2:
                            ChangeBackgroundSprite("LastTemples");
                            break;
                        case 3:
                            ChangeBackgroundSprite("LastTemplesDarkPillars1");
                            break;
                        case 4:
                            ChangeBackgroundSprite("LastTemplesDarkPillars2");
                            break;
                    }
                    break;
            }
        }
        else if (GameManager.gamemode == GameManager.GameModeEnum.COLISEUM)
        {
            // The index is drawn below ColiseumBackdrops.Length, so it always lands inside the
            // array; for example a draw of 3 selects BigColliseum1.
            ChangeBackgroundSprite(ColiseumBackdrops[GameManager.randomNumberGenerator.Next(ColiseumBackdrops.Length)]);	
        }
    }



    /// <summary>
    /// Both background objects get the same sprite, and both are looked up by name on every call;
    /// if either Find returns null, the .gameObject access throws before any sprite is set.
    /// </summary>
    public static void ChangeBackgroundSprite(string name)
    {
        GameObject _bg2 = GameObject.Find("Background2").gameObject;
        GameObject _bg = GameObject.Find("Background").gameObject;

        // The path is relative to a Resources folder, so "Desert" loads Backdrops/Desert; a
        // missing asset makes Resources.Load return null, leaving both renderers with no sprite
        // rather than failing.
        Sprite bgSprite = Resources.Load<Sprite>("Backdrops/" + name);

        _bg2.GetComponent<SpriteRenderer>().sprite = bgSprite;

        _bg.GetComponent<SpriteRenderer>().sprite = bgSprite;
    }

    /// <summary>
    /// Changes only the renderer color, which multiplies the sprite; the sprite itself is untouched
    /// and the tint stays until something sets the color again.
    /// </summary>
    public static void MakeItNight()
    {
        GameObject _bg2 = GameObject.Find("Background2").gameObject;
        GameObject _bg = GameObject.Find("Background").gameObject;

        // Color32 channels run 0–255 and convert to 0–1 floats; alpha 255 keeps full opacity while
        // the lower red and green values darken those channels more than blue.
        Color nightTint = new Color32(76, 85, 142, 255);

        _bg2.GetComponent<SpriteRenderer>().color = nightTint;

        _bg.GetComponent<SpriteRenderer>().color = nightTint;
    }

    /// <summary>
    /// Looked up by name on each call, so the rain object must be present in whichever scene is
    /// active.
    /// </summary>
    public static void MakeItRain()
    {
        // The lookup throws when the object or the component is missing.
        GameObject.Find("ParticleSystemRain").GetComponent<ParticleSystem>().Play();
    }
    /// <summary>
    /// Same lookup-and-play pattern as the rain; nothing in this class stops either effect once
    /// started.
    /// </summary>
    public static void MakeItFalls()
    {
        GameObject.Find("ParticleSystemFalls").GetComponent<ParticleSystem>().Play();
    }
}
