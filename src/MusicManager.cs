/*
 * On Start, picks a looping background track from Resources by GameManager.Scene. Specific chapter
 * and scene pairs then override that choice, and coliseum mode overrides everything with a random
 * track. The track then plays, and it is muted when BGMOFF is set. MuteBGM and UnmuteBGM only
 * toggle mute, so the track keeps playing silently in between.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public AudioClip audioClip;
    /// <summary>
    /// Names are paths under BGM. Next(Length) returns an index from 0 to 4, so any of the five can
    /// play in coliseum mode.
    /// </summary>
    private static string[] ColiseumMusic = new string[] { "8bit bomber", "Combat", "Magic", "Chaotic Inferno", "Jump" };

    private void Start()
    {
		GameManager.Notifications.AddListener(this, "MuteBGM");
        GameManager.Notifications.AddListener(this, "UnmuteBGM");

        // A Scene outside 1–4 leaves audioClip as set on the component.
        switch (GameManager.Scene)
        {
            case 1:
                audioClip = Resources.Load<AudioClip>("BGM/8bit bomber");
                break;

            case 2:
                audioClip = Resources.Load<AudioClip>("BGM/Combat");
                break;

            case 3:
                audioClip = Resources.Load<AudioClip>("BGM/Magic");
                break;

            case 4:
                audioClip = Resources.Load<AudioClip>("BGM/Chaotic Inferno");
                break;

            default:
                break;
        }

        // These checks come after the switch so they replace its choice for scene 4. The coliseum
        // check comes last and replaces all of them.
        if (GameManager.Chapter == 3 && GameManager.Scene == 4) {
            audioClip = Resources.Load<AudioClip>("BGM/Jump");
        }

        // Archer boss
        if (GameManager.Chapter == 5 && GameManager.Scene == 4) {
            audioClip =  Resources.Load<AudioClip>("BGM/Jump");
        }

        // Echidna boss
        if (GameManager.Chapter == 11 && GameManager.Scene == 4) {
            audioClip = Resources.Load<AudioClip>("BGM/Jump");
        }

        // Upgrading to god
        if (GameManager.Chapter == 15 && GameManager.Scene == 4)
        {
            audioClip = Resources.Load<AudioClip>("BGM/Ascending");
        }

        if (GameManager.IsGameModeColiseum)
        {
            audioClip = Resources.Load<AudioClip>("BGM/" + 
                ColiseumMusic[GameManager.randomNumberGenerator.Next(ColiseumMusic.Length)]);
        }

        GetComponent<AudioSource>().clip = audioClip;
        GetComponent<AudioSource>().loop = true;
        GetComponent<AudioSource>().Play();

		// BGM OFF BY TOGGLE
		if(GameManager.BGMOFF) {
            GetComponent<AudioSource>().mute = true;
		}

    }

    private void MuteBGM()
    {
        GetComponent<AudioSource>().mute = true;
    }

    private void UnmuteBGM()
    {
        GetComponent<AudioSource>().mute = false;
    }
}
