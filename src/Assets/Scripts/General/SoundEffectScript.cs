/*
 * Plays the game's music and sound effects through static calls, so callers need no instance. Each
 * effect method returns at once when on is false. Otherwise it runs ObjectCheck, which on first
 * use finds the object named "Sound Effect Audio Source" and loads the clips from Resources. It
 * then plays its clip once on that shared source at a fixed volume. PlayOneShot lets effects
 * overlap instead of cutting each other off, while music goes through a separate object looked up
 * by name on each PlayMusic call.
 */
using UnityEngine;
public class SoundEffectScript : MonoBehaviour
{
    /// <summary>
    /// Shared effect source set by SetAudio; the clip fields below stay null until that first load.
    /// </summary>
    public static AudioSource _audio;
    private static AudioClip click1;
    private static AudioClip hitEnemy;
    private static AudioClip hitHero;
    private static AudioClip castSpell;
    private static AudioClip killEnemy;
    private static AudioClip killBoss;
    private static AudioClip dodge;
    private static AudioClip equip;
    private static AudioClip coins;
    private static AudioClip heroDeath;
    private static AudioClip achievement;
    public static float MusicVolume = 0.8f;
    public static bool on = true;

    /// <summary>
    /// Loads the named clip from Audio/Music and starts it on the music source, replacing what was
    /// there; the object is found by name twice per call, so it must exist in the loaded scene.
    /// </summary>
    public static void PlayMusic(string name)
    {
        GameObject.Find("Music Audio Source").transform.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("Audio/Music/" + name);
        GameObject.Find("Music Audio Source").transform.GetComponent<AudioSource>().Play();
    }

    //hitEnemy
    public static void PlayHitEnemy()
    {
        if (on)
        {
            ObjectCheck();
            _audio.PlayOneShot(hitEnemy, 0.3f);
        }
    }

    //castSpell
    public static void PlayCastSpell()
    {
        if (on)
        {
            ObjectCheck();
            _audio.PlayOneShot(castSpell, 0.8f);
        }
    }

    //enemyAttack
    public static void PlayEnemyHit()
    {
        if (on)
        {
            ObjectCheck();
            // Uses the same clip that PlayHitEnemy plays, only quieter (0.25 against 0.3).
            _audio.PlayOneShot(hitHero, 0.25f);
        }

    }

    //enemyKilled
    public static void PlayEnemyKilled()
    {
        if (on)
        {
            ObjectCheck();
            _audio.PlayOneShot(killEnemy, 0.75f);
        }
    }

    //bossKilled
    public static void PlayBossKilled()
    {
        if (on)
        {
            ObjectCheck();
            _audio.PlayOneShot(killBoss, 0.8f);
        }
    }

    //dodge
    public static void PlayDodge()
    {
        if (on)
        {
            ObjectCheck();
            _audio.PlayOneShot(dodge, 0.3f);
        }
    }

    //coins
    public static void PlayCoins()
    {
        if (on)
        {
            ObjectCheck();
            _audio.PlayOneShot(coins, 0.4f);
        }
    }

    //click1
    public static void PlayOpen()
    {
        if (on)
        {
            ObjectCheck();
            _audio.PlayOneShot(click1, 0.4f);
        }
    }

    //click1
    public static void PlayClose()
    {
        if (on)
        {
            ObjectCheck();
            // Same clip and volume as PlayOpen, so opening and closing sound alike.
            _audio.PlayOneShot(click1, 0.4f);
        }
    }

    //achievement
    public static void PlayAchievement()
    {
        if (on)
        {
            ObjectCheck();
            _audio.PlayOneShot(achievement, 0.66f);
        }
    }

    //equip
    public static void PlayEquip()
    {
        if (on)
        {
            ObjectCheck();
            _audio.PlayOneShot(equip, 0.5f);
        }
    }

    //heroDeath
    public static void PlayHeroDeath()
    {
        if (on)
        {
            ObjectCheck();
            _audio.PlayOneShot(heroDeath, 0.18f);
        }
    }

    /// <summary>
    /// Gates every effect method. Unity's == reports a destroyed component as null, so once the
    /// source object is gone, for example after a scene change, the next play call looks it up
    /// again and reloads all clips.
    /// </summary>
    private static void ObjectCheck()
    {
        if (_audio == null)
        {
            SetAudio();
        }
    }
    //objects set
    private static void SetAudio()
    {
        // Throws if no object with this name exists; Resources.Load gives null for a path that is
        // not found.
        _audio = GameObject.Find("Sound Effect Audio Source").transform.GetComponent<AudioSource>();
        click1 = Resources.Load<AudioClip>("Audio/SoundEffects/Click2");
        hitHero = Resources.Load<AudioClip>("Audio/SoundEffects/AttackEnemy");
        hitEnemy = Resources.Load<AudioClip>("Audio/SoundEffects/AttackEnemy");
        dodge = Resources.Load<AudioClip>("Audio/SoundEffects/Dodge");
        killEnemy = Resources.Load<AudioClip>("Audio/SoundEffects/EnemyKilled");
        killBoss = Resources.Load<AudioClip>("Audio/SoundEffects/BossKilled");
        castSpell = Resources.Load<AudioClip>("Audio/SoundEffects/CastSpell");
        equip = Resources.Load<AudioClip>("Audio/SoundEffects/Equip");
        coins = Resources.Load<AudioClip>("Audio/SoundEffects/Coins");
        heroDeath = Resources.Load<AudioClip>("Audio/SoundEffects/Death");
        achievement = Resources.Load<AudioClip>("Audio/SoundEffects/Achievement");
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
