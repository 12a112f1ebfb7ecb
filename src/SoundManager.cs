/*
 * Plays and stops named sound effects and background music, each effect being an AudioSource on a
 * named child of one persistent object. Awake keeps the first instance across scene loads,
 * destroys later copies, caches each child GameObject in static fields, and restores the on/off
 * preference from PlayerPrefs. Callers then use the static methods, directly or through
 * SoundAction and SoundStopAction, which map a string to one Play or Stop wrapper; the wrappers
 * funnel into PlayOnObject or StopOnObject. Playing is gated by the shared static soundOn flag,
 * while music goes through the AudioSource on the scene's "Canvas" object. Each scene load stops a
 * small set of effects and re-applies the flag to the new Canvas.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using TemplateStory;

/// <summary>
/// The script must sit on a GameObject whose direct children carry the names looked up in Awake;
/// because all state is static, only one live instance is meaningful at a time.
/// </summary>
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake only by the instance that survives the duplicate check; the static methods
    /// don't need it, but PlayBackgroundMusic is an instance method and can be called through it.
    /// </summary>
    public static SoundManager instance;
    /// <summary>
    /// These statics hold child GameObjects, not AudioSources; each Play or Stop call looks the
    /// AudioSource up again. They stay null until Awake of the surviving instance runs, so a Play
    /// or Stop call before that throws on the null reference.
    /// </summary>
    private static GameObject Clock;
    private static GameObject Phone;
    private static GameObject Bell;
    private static GameObject Money;
    private static GameObject Calling;
    private static GameObject DoorNock;
    private static GameObject DoorBell;
    private static GameObject DoorOpen;
    private static GameObject PhoneSMS;
    private static GameObject WriteOnPaper;
    private static GameObject Kiss;
    private static GameObject Samar;
    private static GameObject PhotoCamera;
    private static GameObject PhoneEndCall;
    private static GameObject DoorBoom;
    private static GameObject BoxOpen;
    private static GameObject GlassBroken;
    private static GameObject ThunderLight;
    private static GameObject Wind;
    private static GameObject CrowdTalk;
    private static GameObject CrowdLaughing;
    private static GameObject whistle;
    private static GameObject Vrisak;
    private static GameObject GlassesNockingCheers;
    /// <summary>
    /// Fields with a leading underscore map to children named without it, e.g. _DoorLock holds the
    /// child "DoorLock".
    /// </summary>
    private static GameObject _AiWarning;
    private static GameObject _DoorLock;
    private static GameObject _Sword;
    private static GameObject _SwordHit;
    private static GameObject _SwordMiss;
    private static GameObject _CrunchingTwigs;
    private static GameObject _CastSpell;
    private static GameObject _FireArrow;
    private static GameObject _FireBall;
    private static GameObject _ReadyArrow;
    private static GameObject _Teleportation;
    private static GameObject _Bear;
    private static GameObject _PhoneVibration;
    private static GameObject _ShatterDeskGlass;
    private static GameObject _SlowClap;
    private static GameObject _Aplauz;
    private static GameObject _Motorcycle;
    private static GameObject _DoorSlam;
    private static GameObject _Steps;
    private static GameObject _DoorClose;
    private static GameObject _DoorCreaking;

    /// <summary>
    /// Interface feedback sounds; none of these three is reachable through SoundAction or
    /// SoundStopAction, only through their own Play and Stop methods.
    /// </summary>
    private static GameObject clickInterface;
    private static GameObject clickChoiceser;
    private static GameObject clickNext;


    /// <summary>
    /// Starts false, so nothing plays until Awake loads the saved value or writes the default; on a
    /// first run with no saved key, Awake turns it on.
    /// </summary>
    public static bool soundOn = false;

    void Awake()
    {
        // Marked persistent before the duplicate check, so the instance that survives keeps its
        // children and cached references across every later scene load.
        DontDestroyOnLoad(gameObject);

        // FindObjectsOfType counts active SoundManager components in all loaded scenes, including
        // the persistent one. When a scene that holds its own SoundManager is loaded again, the
        // new copy sees 2 and removes itself, leaving the original's static references untouched.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            // DestroyImmediate removes the copy at once rather than at the end of the frame as
            // Destroy would; being in this branch, the copy never writes any static field.
            DestroyImmediate(gameObject);
        }
        else
        {
            //global
            instance = this;
            // transform.Find searches only direct children by exact name. If a child is missing,
            // Find returns null and reading .gameObject throws, leaving this and every later field
            // unset.
            Clock = transform.Find("Clock").gameObject;
            Phone = transform.Find("Phone").gameObject;
            Bell = transform.Find("Bell").gameObject;
            Money = transform.Find("Money").gameObject;
            Calling = transform.Find("Calling").gameObject;
            DoorNock = transform.Find("DoorNock").gameObject;
            DoorBell = transform.Find("DoorBell").gameObject;
            DoorOpen = transform.Find("DoorOpen").gameObject;
            PhoneSMS = transform.Find("PhoneSMS").gameObject;
            WriteOnPaper = transform.Find("WriteOnPaper").gameObject;
            Kiss = transform.Find("Kiss").gameObject;
            Samar = transform.Find("Samar").gameObject;
            PhotoCamera = transform.Find("PhotoCamera").gameObject;
            PhoneEndCall = transform.Find("PhoneEndCall").gameObject;
            DoorBoom = transform.Find("DoorBoom").gameObject;
            BoxOpen = transform.Find("BoxOpen").gameObject;
            GlassBroken = transform.Find("GlassBroken").gameObject;
            ThunderLight = transform.Find("ThunderLight").gameObject;
            Wind = transform.Find("Wind").gameObject;
            CrowdTalk = transform.Find("CrowdTalk").gameObject;
            CrowdLaughing = transform.Find("CrowdLaughing").gameObject;
            whistle = transform.Find("whistle").gameObject;
            Vrisak = transform.Find("Vrisak").gameObject;
            GlassesNockingCheers = transform.Find("GlassesNockingCheers").gameObject;
            _AiWarning = transform.Find("AiWarning").gameObject;
            _DoorLock = transform.Find("DoorLock").gameObject;
            _Sword = transform.Find("Sword").gameObject;
            _SwordHit = transform.Find("SwordHit").gameObject;
            _SwordMiss = transform.Find("SwordMiss").gameObject;
            _CrunchingTwigs = transform.Find("CrunchingTwigs").gameObject;
            _CastSpell = transform.Find("CastSpell").gameObject;
            _FireArrow = transform.Find("FireArrow").gameObject;
            _FireBall = transform.Find("FireBall").gameObject;
            _ReadyArrow = transform.Find("ReadyArrow").gameObject;
            _Teleportation = transform.Find("Teleportation").gameObject;
            _Bear = transform.Find("Bear").gameObject;
            _PhoneVibration = transform.Find("PhoneVibration").gameObject;
            _ShatterDeskGlass = transform.Find("ShatterDeskGlass").gameObject;
            _SlowClap = transform.Find("SlowClap").gameObject;
            _Aplauz = transform.Find("Aplauz").gameObject;
            _Motorcycle = transform.Find("Motorcycle").gameObject;
            _DoorSlam = transform.Find("DoorSlam").gameObject;
            _Steps = transform.Find("Steps").gameObject;
            _DoorClose = transform.Find("DoorClose").gameObject;
            _DoorCreaking = transform.Find("DoorCreaking").gameObject;

            // Feedback
            clickInterface = transform.Find("Click_Interface").gameObject;
            // Feedback children use an underscore form of the name, e.g. "Click_Choiceser" fills
            // clickChoiceser.
            clickChoiceser = transform.Find("Click_Choiceser").gameObject;
            clickNext = transform.Find("Click_Next").gameObject;

            //sound on/off switch
            if(PlayerPrefs.HasKey("SoundOn"))
            {
                // The key holds 0 or 1 as written by SoundOff and SoundOn; any nonzero value reads
                // as on.
                soundOn = PlayerPrefs.GetInt("SoundOn") != 0;
                // Applies the restored flag to the Canvas and Panel music sources in the scenes
                // loaded at this moment.
                CheckBackgroundMusic();
            }
            else
            {
                // First run: SoundOn sets the flag, writes 1 and saves, so sound defaults to on
                // and later launches take the branch above.
                SoundOn();
            }
        }//else end
    }//awake end

    //if scene changes: stop all sound effects
    void OnEnable()
    {
        //tell our 'OnSceneLoaded' function to start listening for a scene change
        SceneManager.sceneLoaded += OnSceneLoaded;
    }
    void OnDisable()
    {
        // Tell our 'OnSceneLoaded' function to stop listening for a scene change as soon as this script is disabled.
        //Remember to always have an unsubscription for every delegate you subscribe to!
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    /// <summary>
    /// Runs after each scene finishes loading, additive loads included. Stopping first ends the
    /// effects listed in StopAllEffect; the music check then reaches the new scene's Canvas, which
    /// did not exist when the flag was last applied.
    /// </summary>
    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        StopAllEffect();
        CheckBackgroundMusic();
    }

    /// <summary>
    /// Applies soundOn to music without choosing a clip or calling Play: disabling an AudioSource
    /// halts it, enabling makes it usable again. GameObject.Find returns an active object named
    /// "Canvas"; with several loaded scenes holding one, which is returned is not specified.
    /// </summary>
    public static void CheckBackgroundMusic()
    {
        GameObject CanvasGameObject = GameObject.Find("Canvas");
        // A scene without an active Canvas is skipped silently.
        if (CanvasGameObject != null)
        {
            // The Canvas must carry an AudioSource; if it doesn't, GetComponent returns null and
            // this line throws.
            CanvasGameObject.GetComponent<AudioSource>().enabled = soundOn;
            // Panel is optional and searched only among the Canvas's direct children.
            if (CanvasGameObject.transform.Find("Panel") != null)
            {
                // Even when Panel exists, its AudioSource is optional; a Panel without one is left
                // as is.
                AudioSource panelAudioSource = CanvasGameObject.transform.Find("Panel").GetComponent<AudioSource>();
                if (panelAudioSource != null)
                    panelAudioSource.enabled = soundOn;
            }
        }
    }

    /// <summary>
    /// Toggle for a single on/off control; each branch persists the new state.
    /// </summary>
    public static void SoundSwitch()
    {
        if (soundOn)
        {
            SoundOff();
        }
        else
        {
            SoundOn();
        }
    }
    public static void SoundOff()
    {
        // The flag is cleared first so PlayOnObject refuses from here on, including for anything
        // triggered later in this call.
        soundOn = false;
        PlayerPrefs.SetInt("SoundOn", 0);
        // Save flushes PlayerPrefs at once, so the choice survives a restart even without a clean
        // quit.
        PlayerPrefs.Save();
        // Music sources are disabled but keep their clips, so turning sound on again keeps the
        // last chosen track on the Canvas.
        CheckBackgroundMusic();
        // Only the effects in StopAllEffect are stopped; any other effect already playing runs to
        // its end or until it is stopped by name.
        StopAllEffect();
    }
    /// <summary>
    /// Unlike SoundOff, this restarts nothing: music sources are only re-enabled, and effects
    /// stopped earlier stay stopped until played again.
    /// </summary>
    public static void SoundOn()
    {
        soundOn = true;
        PlayerPrefs.SetInt("SoundOn", 1);
        PlayerPrefs.Save();
        // Re-enabling does not call Play; a Canvas source set to play on awake starts when
        // enabled, otherwise music stays silent until something plays it.
        CheckBackgroundMusic();
    }

    /// <summary>
    /// Maps a name to one effect or music track. The string switch compares exactly and
    /// case-sensitively, so effect names must equal the child names found in Awake, e.g. "whistle"
    /// in lowercase; a null name matches no case. Music names load a clip onto the Canvas source;
    /// unknown names only log an error.
    /// </summary>
    public static void SoundAction(string sound)
    {
        switch (sound)
        {
            case "Clock":
                PlayClock();
                break;
            case "Phone":
                PlayPhone();
                break;
            case "Bell":
                PlayBell();
                break;
            case "Money":
                PlayMoney();
                break;
            case "Calling":
                PlayCalling();
                break;
            case "DoorNock":
                PlayDoorNock();
                break;
            case "DoorBell":
                PlayDoorBell();
                break;
            case "DoorOpen":
                PlayDoorOpen();
                break;
            case "WriteOnPaper":
                PlayWriteOnPaper();
                break;
            case "PhoneSMS":
                PlayPhoneSMS();
                break;
            case "Kiss":
                PlayKiss();
                break;
            case "Samar":
                PlaySamar();
                break;
            case "PhotoCamera":
                PlayPhotoCamera();
                break;
            case "PhoneEndCall":
                PlayPhoneEndCall();
                break;
            case "DoorBoom":
                PlayDoorBoom();
                break;
            case "BoxOpen":
                PlayBoxOpen();
                break;
            case "GlassBroken":
                PlayGlassBroken();
                break;
            case "ThunderLight":
                PlayThunderLight();
                break;
            case "Wind":
                PlayWind();
                break;
            case "AiWarning":
                Play_AiWarning();
                break;
            case "DoorLock":
                Play_DoorLock();
                break;
            case "Sword":
                Play_Sword();
                break;
            case "SwordHit":
               Play_SwordHit();
                break;
            case "SwordMiss":
               Play_SwordMiss();
                break;
            case "CrunchingTwigs":
                Play_CrunchingTwigs();
                break;
            case "CastSpell":
                Play_CastSpell();
                break;
            case "FireArrow":
                Play_FireArrow();
                break;
            case "FireBall":
                Play_FireBall();
                break;
            case "ReadyArrow":
                Play_ReadyArrow();
                break;
            case "Teleportation":
                Play_Teleportation();
                break;
            case "Bear":
                Play_Bear();
                break;
            case "PhoneVibration":
                PlayPhoneVibration();
                break;
            case "ShatterDeskGlass":
                PlayShatterDeskGlass();
                break;
            case "SlowClap":
                PlaySlowClap();
                break;
            case "Aplauz":
                PlayAplauz();
                break;
            case "Motorcycle":
                PlayMotorcycle();
                break;
            case "DoorSlam":
                PlayDoorSlam();
                break;
            case "Steps":
                PlaySteps();
                break;
            case "DoorClose":
                PlayDoorClose();
                   break;
            case "DoorCreaking":
                PlayDoorCreaking();
                   break;
            case "CrowdTalk":
                PlayCrowdTalk();
                break;
            case "CrowdLaughing":
                PlayCrowdLaughing();
                break;
            case "whistle":
                PlayWhistle();
                break;
            case "Vrisak":
                PlayVrisak();
                break;
            case "GlassesNockingCheers":
                PlayGlassesNockingCheers();
                break;
            case "MainTheme":
                // Music clips load from Resources under the folder in GlobalVariables.projectName,
                // e.g. projectName "X" gives "X/Audio/MainTheme". If the asset is missing,
                // Resources.Load returns null, the Canvas clip becomes null and Play produces no
                // sound. The clip is swapped even when sound is off, since only the Play inside
                // PlayOnObject is gated.
                AudioClip MainTheme = (AudioClip)Resources.Load($"{GlobalVariables.projectName}/Audio/MainTheme");
                // GameObject.Find runs twice per case; the Canvas must exist and carry an
                // AudioSource or this throws.
                GameObject.Find("Canvas").GetComponent<AudioSource>().clip = MainTheme;
                // With sound on, the new clip starts from the beginning, replacing whatever the
                // Canvas was playing.
                PlayOnObject(GameObject.Find("Canvas"));
                break;
            case "Theatar":
                AudioClip Theatar = (AudioClip)Resources.Load($"{GlobalVariables.projectName}/Audio/Theatar");
                GameObject.Find("Canvas").GetComponent<AudioSource>().clip = Theatar;
                PlayOnObject(GameObject.Find("Canvas"));
                break;
            case "AcousticGuitar":
                AudioClip AcousticGuitar = (AudioClip)Resources.Load($"{GlobalVariables.projectName}/Audio/AcousticGuitar");
                GameObject.Find("Canvas").GetComponent<AudioSource>().clip = AcousticGuitar;
                PlayOnObject(GameObject.Find("Canvas"));
                break;
            case "Soba":
                AudioClip Soba = (AudioClip)Resources.Load($"{GlobalVariables.projectName}/Audio/Soba");
                GameObject.Find("Canvas").GetComponent<AudioSource>().clip = Soba;
                PlayOnObject(GameObject.Find("Canvas"));
                break;
            case "RockMusic":
                AudioClip RockMusic = (AudioClip)Resources.Load($"{GlobalVariables.projectName}/Audio/RockMusic");
                GameObject.Find("Canvas").GetComponent<AudioSource>().clip = RockMusic;
                PlayOnObject(GameObject.Find("Canvas"));
                break;
            case "Silence":
                // The name "Silence" loads the asset ClassroomSilent, so here the case label and
                // the file name differ.
                AudioClip ClassroomSilent = (AudioClip)Resources.Load($"{GlobalVariables.projectName}/Audio/ClassroomSilent");
                GameObject.Find("Canvas").GetComponent<AudioSource>().clip = ClassroomSilent;
                PlayOnObject(GameObject.Find("Canvas"));
                break;
            case "ACDC":
                AudioClip ACDC = (AudioClip)Resources.Load($"{GlobalVariables.projectName}/Audio/ACDC");
                GameObject.Find("Canvas").GetComponent<AudioSource>().clip = ACDC;
                PlayOnObject(GameObject.Find("Canvas"));
                break;
            case "ACDCSax":
                AudioClip ACDCSax = (AudioClip)Resources.Load($"{GlobalVariables.projectName}/Audio/ACDCSax");
                GameObject.Find("Canvas").GetComponent<AudioSource>().clip = ACDCSax;
                PlayOnObject(GameObject.Find("Canvas"));
                break;
            default:
                // Logged, not thrown, so a misspelt name leaves play running without that sound.
                Debug.LogError("Ne postoji akcija za SoundAction_" + sound);
                break;
        }
    }

    /// <summary>
    /// Stop counterpart for effect names only: music names and click sounds have no case here and
    /// fall to default with the same message as SoundAction.
    /// </summary>
    public static void SoundStopAction(string sound)
    {
        switch (sound)
        {
            case "Clock":
                StopClock();
                break;
            case "Phone":
                StopPhone();
                break;
            case "Bell":
                StopBell();
                break;
            case "Money":
                StopMoney();
                break;

            case "Calling":
                StopCalling();
                break;
            case "DoorNock":
                StopDoorNock();
                break;
            case "DoorBell":
                StopDoorBell();
                break;
            case "DoorOpen":
                StopDoorOpen();
                break;
            case "WriteOnPaper":
                StopWriteOnPaper();
                break;
            case "PhoneSMS":
                StopPhoneSMS();
                break;
            case "Kiss":
                StopKiss();
                break;
            case "Samar":
                StopSamar();
                break;
            case "PhotoCamera":
                StopPhotoCamera();
                break;
            case "PhoneEndCall":
                StopPhoneEndCall();
                break;
            case "DoorBoom":
                StopDoorBoom();
                break;
            case "GlassBroken":
                StopGlassBroken();
                break;
            case "ThunderLight":
                StopThunderLight();
                break;
            case "Wind":
                StopWind();
                break;
            case "AiWarning":
                Stop_AiWarning();
                break;
            case "DoorLock":
                Stop_DoorLock();
                break;
            case "Sword":
                Stop_Sword();
                break;
            case "SwordHit":
                Stop_SwordHit();
                break;
            case "SwordMiss":
                Stop_SwordMiss();
                break;
            case "CrunchingTwigs":
                Stop_CrunchingTwigs();
                break;
            case "CastSpell":
                Stop_CastSpell();
                break;
            case "FireArrow":
                Stop_FireArrow();
                break;
            case "FireBall":
                Stop_FireBall();
                break;
            case "ReadyArrow":
                Stop_ReadyArrow();
                break;
            case "Teleportation":
                Stop_Teleportation();
                break;
            case "Bear":
                Stop_Bear();
                break;
            case "BoxOpen":
                StopBoxOpen();
                break;
            case "PhoneVibration":
                StopPhoneVibration();
                break;
            case "ShatterDeskGlass":
                StopShatterDeskGlass();
                break;
            case "SlowClap":
                StopSlowClap();
                break;
            case "Aplauz":
                StopAplauz();
                break;
            case "Motorcycle":
                StopMotorcycle();
                break;
            case "DoorSlam":
                StopDoorSlam();
                break;
            case "Steps":
                StopSteps();
                break;
            case "DoorClose":
                StopDoorClose();
                break;
            case "DoorCreaking":
                StopDoorCreaking();
                break;
            case "CrowdTalk":
                StopCrowdTalk();
                break;
            case "CrowdLaughing":
                StopCrowdLaughing();
                break;
            case "whistle":
                StopWhistle();
                break;
            case "Vrisak":
                StopVrisak();
                break;
            case "GlassesNockingCheers":
                StopGlassesNockingCheers();
                break;
            default:
                Debug.LogError("Ne postoji akcija za SoundAction_" + sound);
                break;
       }
    }

    /// <summary>
    /// Called on every scene load and when sound is switched off. Add any effect here that has to
    /// end when the scene changes.
    /// </summary>
    public static void StopAllEffect()
    {
        // These four sources are the only ones cut off by a scene load or by SoundOff; every other
        // effect runs to its end, and music is handled separately by CheckBackgroundMusic.
        StopBell();
        StopClock();
        StopPhone();
        StopCalling();

    }


    /// <summary>
    /// Each Play/Stop pair below passes its cached child to PlayOnObject or StopOnObject and adds
    /// no checks of its own, so a null field throws inside those helpers.
    /// </summary>
    public static void PlayGlassesNockingCheers()
    {
        PlayOnObject(GlassesNockingCheers);
    }

    public static void StopGlassesNockingCheers()
    {
        StopOnObject(GlassesNockingCheers);
    }

    public static void PlayVrisak()
    {
        PlayOnObject(Vrisak);
    }
    public static void StopVrisak()
    {
        StopOnObject(Vrisak);
    }


    public static void PlayWhistle()
    {
        PlayOnObject(whistle);
    }
    public static void StopWhistle()
    {
        StopOnObject(whistle);
    }

    public static void PlayCrowdLaughing()
    {
        PlayOnObject(CrowdLaughing);
    }
    public static void StopCrowdLaughing()
    {
        StopOnObject(CrowdLaughing);
    }

    public static void PlayCrowdTalk()
    {
        PlayOnObject(CrowdTalk);
    }
    public static void StopCrowdTalk()
    {
        StopOnObject(CrowdTalk);
    }


    public static void PlayDoorClose()
    {
        PlayOnObject(_DoorClose);
    }

    public static void StopDoorClose()
    {
        StopOnObject(_DoorClose);
    }

    public static void PlayDoorCreaking()
    {
        PlayOnObject(_DoorCreaking);
    }

    public static void StopDoorCreaking()
    {
        StopOnObject(_DoorCreaking);
    }

    public static void PlayDoorSlam()
    {
        PlayOnObject(_DoorSlam);
    }

    public static void StopDoorSlam()
    {
        StopOnObject(_DoorSlam);
    }

    public static void PlaySteps()
    {
        PlayOnObject(_Steps);
    }

    public static void StopSteps()
    {
        StopOnObject(_Steps);
    }

    public static void PlayMotorcycle()
    {
        PlayOnObject(_Motorcycle);
    }

    public static void StopMotorcycle()
    {
        StopOnObject(_Motorcycle);
    }

    public static void PlayAplauz()
    {
        PlayOnObject(_Aplauz);
    }

    public static void StopAplauz()
    {
        StopOnObject(_Aplauz);
    }

    public static void PlaySlowClap()
    {
        PlayOnObject(_SlowClap);
    }

    public static void StopSlowClap()
    {
        StopOnObject(_SlowClap);
    }


    public static void PlayShatterDeskGlass()
    {
        PlayOnObject(_ShatterDeskGlass);
    }

    public static void StopShatterDeskGlass()
    {
        StopOnObject(_ShatterDeskGlass);
    }

    public static void PlayPhoneVibration()
    {
        PlayOnObject(_PhoneVibration);
    }

    public static void StopPhoneVibration()
    {
        StopOnObject(_PhoneVibration);
    }

    /// <summary>
    /// Clock, Phone, Bell and Calling are the effects StopAllEffect stops, so their Stop methods
    /// also run on every scene load and on SoundOff.
    /// </summary>
    public static void PlayClock()
    {
        PlayOnObject(Clock);
    }
    public static void StopClock()
    {
        StopOnObject(Clock);
    }

    public static void PlayPhone()
    {
        PlayOnObject(Phone);
    }
    public static void StopPhone()
    {
        StopOnObject(Phone);
    }

    public static void PlayBell()
    {
        PlayOnObject(Bell);
    }
    public static void StopBell()
    {
        StopOnObject(Bell);
    }

    public static void PlayMoney()
    {
        PlayOnObject(Money);
    }
    public static void StopMoney()
    {
        StopOnObject(Money);
    }

    public static void PlayCalling()
    {
        PlayOnObject(Calling);
    }
    public static void StopCalling()
    {
        StopOnObject(Calling);
    }

    public static void PlayDoorNock()
    {
        PlayOnObject(DoorNock);
    }

    public static void StopDoorNock()
    {
        StopOnObject(DoorNock);
    }

    public static void PlayDoorBell()
    {
        PlayOnObject(DoorBell);
    }

    public static void StopDoorBell()
    {
        StopOnObject(DoorBell);
    }

    public static void PlayDoorOpen()
    {
        PlayOnObject(DoorOpen);
    }

    public static void StopDoorOpen()
    {
        StopOnObject(DoorOpen);
    }

    public static void PlayPhoneSMS()
    {
        PlayOnObject(PhoneSMS);
    }

    public static void StopPhoneSMS()
    {
        StopOnObject(PhoneSMS);
    }

    public static void PlayWriteOnPaper()
    {
        PlayOnObject(WriteOnPaper);
    }

    public static void StopWriteOnPaper()
    {
        StopOnObject(WriteOnPaper);
    }

    public static void PlayKiss()
    {
        PlayOnObject(Kiss);
    }

    public static void StopKiss()
    {
        StopOnObject(Kiss);
    }

    public static void PlaySamar()
    {
        PlayOnObject(Samar);
    }

    public static void StopSamar()
    {
        StopOnObject(Samar);
    }

    public static void PlayPhotoCamera()
    {
        PlayOnObject(PhotoCamera);
    }

    public static void StopPhotoCamera()
    {
        StopOnObject(PhotoCamera);
    }

    public static void PlayPhoneEndCall()
    {
        PlayOnObject(PhoneEndCall);
    }

    public static void StopPhoneEndCall()
    {
        StopOnObject(PhoneEndCall);
    }

    public static void PlayDoorBoom()
    {
        PlayOnObject(DoorBoom);
    }

    public static void StopDoorBoom()
    {
        StopOnObject(DoorBoom);
    }

    public static void PlayBoxOpen()
    {
        PlayOnObject(BoxOpen);
    }

    public static void StopBoxOpen()
    {
        StopOnObject(BoxOpen);
    }

    public static void PlayGlassBroken()
    {
        PlayOnObject(GlassBroken);
    }

    public static void StopGlassBroken()
    {
        StopOnObject(GlassBroken);
    }

    public static void PlayThunderLight()
    {
        PlayOnObject(ThunderLight);
    }

    public static void StopThunderLight()
    {
        StopOnObject(ThunderLight);
    }

    public static void PlayWind()
    {
        PlayOnObject(Wind);
    }

    public static void StopWind()
    {
        StopOnObject(Wind);
    }


    /// <summary>
    /// The underscore-named pairs work the same way; their public names keep the underscore, e.g.
    /// SoundAction("Sword") calls Play_Sword.
    /// </summary>
    public static void Play_AiWarning()
    {
        PlayOnObject(_AiWarning);
    }

    public static void Stop_AiWarning()
    {
        StopOnObject(_AiWarning);
    }

    public static void Play_DoorLock()
    {
        PlayOnObject(_DoorLock);
    }

    public static void Stop_DoorLock()
    {
        StopOnObject(_DoorLock);
    }

    public static void Play_Sword()
    {
        PlayOnObject(_Sword);
    }

    public static void Stop_Sword()
    {
        StopOnObject(_Sword);
    }

    public static void Play_SwordHit()
    {
        PlayOnObject(_SwordHit);
    }

    public static void Stop_SwordHit()
    {
        StopOnObject(_SwordHit);
    }

    public static void Play_SwordMiss()
    {
        PlayOnObject(_SwordMiss);
    }

    public static void Stop_SwordMiss()
    {
        StopOnObject(_SwordMiss);
    }

    public static void Play_CrunchingTwigs()
    {
        PlayOnObject(_CrunchingTwigs);
    }

    public static void Stop_CrunchingTwigs()
    {
        StopOnObject(_CrunchingTwigs);
    }

    public static void Play_CastSpell()
    {
        PlayOnObject(_CastSpell);
    }

    public static void Stop_CastSpell()
    {
        StopOnObject(_CastSpell);
    }

    public static void Play_FireArrow()
    {
        PlayOnObject(_FireArrow);
    }

    public static void Stop_FireArrow()
    {
        StopOnObject(_FireArrow);
    }

    public static void Play_FireBall()
    {
        PlayOnObject(_FireBall);
    }

    public static void Stop_FireBall()
    {
        StopOnObject(_FireBall);
    }

    public static void Play_ReadyArrow()
    {
        PlayOnObject(_ReadyArrow);
    }

    public static void Stop_ReadyArrow()
    {
        StopOnObject(_ReadyArrow);
    }

    public static void Play_Teleportation()
    {
        PlayOnObject(_Teleportation);
    }

    public static void Stop_Teleportation()
    {
        StopOnObject(_Teleportation);
    }

    public static void Play_Bear()
    {
        PlayOnObject(_Bear);
    }

    public static void Stop_Bear()
    {
        StopOnObject(_Bear);
    }

    //Feedback sound


    public static void PlayClickInterface()
    {
        // Click sounds pass the same soundOn gate, so interface clicks fall silent when sound is
        // off.
        PlayOnObject(clickInterface);
    }
    public static void StopClickInterface()
    {
        StopOnObject(clickInterface);
    }


    public static void PlayClickChoiceser()
    {
        PlayOnObject(clickChoiceser);
    }
    public static void StopClickChoiceser()
    {
        StopOnObject(clickChoiceser);
    }


    public static void PlayClickNext()
    {
        PlayOnObject(clickNext);
    }
    public static void StopClickNext()
    {
        StopOnObject(clickNext);
    }

    /// <summary>
    /// Plays only when the child has an AudioSource and soundOn is true. AudioSource.Play restarts
    /// a source that is already playing, so two calls replay from the beginning instead of
    /// overlapping. A null childSource throws here, e.g. when called before Awake assigned the
    /// fields.
    /// </summary>
    public static void PlayOnObject(GameObject childSource)
    {
        if (childSource.GetComponent<AudioSource>() != null && soundOn)
        {
            // The AudioSource is looked up on each call rather than cached, so one added to or
            // removed from the child at runtime is picked up.
            childSource.GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Stop is not gated by soundOn, so an effect still playing when sound was switched off can be
    /// stopped. SoundOff disables the Canvas and Panel music sources and stops the looping effects.
    /// </summary>
    public static void StopOnObject(GameObject childSource)
    {
        // Stopping a source that is not playing has no effect, so stop calls can be repeated.
        if (childSource.GetComponent<AudioSource>() != null)
        {
            childSource.GetComponent<AudioSource>().Stop();
        }
    }


    /// <summary>
    /// Instance method, so it is called on SoundManager.instance rather than on the type; it puts
    /// any given clip on the Canvas source as the music cases of SoundAction do, and plays it only
    /// when soundOn is true. A missing Canvas, or one without an AudioSource, throws.
    /// </summary>
    public void PlayBackgroundMusic(AudioClip backgroundMusic)
    {
        GameObject.Find("Canvas").GetComponent<AudioSource>().clip = backgroundMusic;
        PlayOnObject(GameObject.Find("Canvas"));
    }

}//class end
