/*
 * Loads every clip under the Resources folders Audio/BGM and Audio/SE into name-keyed dictionaries
 * and plays them through audio sources added to its own GameObject, indexed by the source
 * constants. Sound effects go through PlayOneShot on the SE source, optionally after a coroutine
 * delay, while background music uses the BGM source and switches tracks after a one-second
 * fade-out. Mute and volume setters each act on one source, and the static instance gives global
 * access.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class SoundManager : MonoBehaviour {

    private const string BGM_PATH = "Audio/BGM";
    private const string SE_PATH = "Audio/SE";
    private const string SE_BUTTON = "button";
    private const int BGM_SOURCE = 0;
    private const int SE_SOURCE = 1;
    private const int WALK_SOURCE = 2;


    private Dictionary<string, AudioClip> bgmDict;
    private Dictionary<string, AudioClip> seDict;
    private List<AudioSource> audioSources;


    public static SoundManager instance = null;
    [HideInInspector]public bool isWalking;


    void Awake()
    {
        // The first instance becomes the shared one; a later duplicate destroys its own
        // GameObject.
        if (instance == null) {
            instance = this;
        } else if (instance != this) {
            Destroy(gameObject);
        }

        Object[] bgmObj  = Resources.LoadAll(BGM_PATH);
        Object[] seObj  = Resources.LoadAll(SE_PATH);

        bgmDict = new Dictionary<string, AudioClip>();
        seDict = new Dictionary<string, AudioClip>();

        // Keyed by clip name, so a later clip with the same name replaces an earlier one.
        foreach(AudioClip bgm in bgmObj){
            bgmDict[bgm.name] = bgm;
        }
        foreach(AudioClip se in seObj){
            seDict[se.name] = se;
        }

        audioSources=new List<AudioSource>();
        audioSources.Add(gameObject.AddComponent<AudioSource>());
        audioSources.Add(gameObject.AddComponent<AudioSource>());
        audioSources.Add(gameObject.AddComponent<AudioSource>());
        foreach(AudioSource a in audioSources)
        {
            a.playOnAwake=false;
            // Looping affects clips set and started with Play, which here is the BGM; clips given
            // to PlayOneShot play once regardless.
            a.loop = true;
        }
    }

    public void PlaySE (string name = SE_BUTTON, float delay = 0.0f) 
    {
        // Unknown names are logged and skipped instead of throwing.
        if(!seDict.ContainsKey(name))
        {
            print("Missing Audio:" + name);
            return;
        }
        StartCoroutine(Delay(delay, () =>
        {
            audioSources[SE_SOURCE].PlayOneShot(seDict[name]);
        }));
    }

    public void PlayWalk()
    {
        isWalking = true;
        StartCoroutine (WalkingSound());
    }

    IEnumerator WalkingSound()
    {
        // Plays one footstep per cycle until StopWalk clears isWalking; the 0.8-second gap is
        // divided by ExploreManager's gameSpeed when an ExploreManager exists, so a speed of 2
        // gives a step every 0.4 seconds.
        while (isWalking) {
            audioSources[SE_SOURCE].PlayOneShot(Resources.Load<AudioClip>("Audio/SE/se_maoudamashii_se_footstep02"));
            if (ExploreManager.instance == null) {
                yield return new WaitForSeconds (0.8f);
            } else {
                yield return new WaitForSeconds (0.8f / ExploreManager.instance.gameSpeed);
            }
        }
    }

    public void StopWalk()
    {
        isWalking = false;
    }

    public void PlayBGM (string bgmName, float fadeRate = 0.1f) 
    {
        // A stopped source starts the track directly; a playing source fades only when the
        // requested track differs, so asking for the current track does nothing.
        if (!audioSources[BGM_SOURCE].isPlaying) {
            audioSources[BGM_SOURCE].clip = bgmDict [bgmName];
            audioSources[BGM_SOURCE].Play();
        } else if(audioSources[BGM_SOURCE].clip.name != bgmName){
            StartCoroutine (ChangeBGM (bgmName));
        }
    }

    IEnumerator ChangeBGM (string nextBgm)
    {
        float startTime = Time.time;
        while(true){
            float spentTime = Time.time - startTime;
            // Lerp clamps its factor at 1, so volume falls linearly from GameManager.instance.Bgm
            // to 0 over one second, reaching half volume after 0.5 seconds; the loop then ends and
            // the new clip starts at the stored BGM volume.
            audioSources[BGM_SOURCE].volume = Mathf.Lerp (GameManager.instance.Bgm, 0, spentTime);
            if(audioSources[BGM_SOURCE].volume <= 0.0f){
                break;
            }
            yield return null;
        }
        audioSources[BGM_SOURCE].clip = bgmDict [nextBgm];
        audioSources[BGM_SOURCE].Play();
        audioSources[BGM_SOURCE].volume = GameManager.instance.Bgm;
    }

    public void StopBGM ()
    {
        audioSources[BGM_SOURCE].Stop();
    }

    public void PlayButtonSE()
    {
        PlaySE(SE_BUTTON);
    }
    public void PlaySkillSE()
    {
        PlaySE("se_maoudamashii_magical14");
    }
    public void PlayAttackSE()
    {
        List<string> list = new List<string>(){ "se_maoudamashii_battle06", "se_maoudamashii_battle01" ,"se_maoudamashii_battle03" };
        PlaySE(Enhancer.Random(list));

    }
    public void PlayCliticalAttackSE()
    {
        PlaySE("se_maoudamashii_battle09");
    }
    public void PlayGuardSE()
    {
        PlaySE("se_maoudamashii_retro07");
    }
    public void PlayEvadeSE()
    {
        PlaySE("se_maoudamashii_retro18");
    }

    IEnumerator Delay (float delay, System.Action action)
    {
        yield return new WaitForSeconds(delay);
        action();
    }

    public void MuteBGM(bool isMute)
    {
        audioSources[BGM_SOURCE].mute = isMute;
    }
    public void ToggleMuteBGM()
    {
        MuteBGM( !audioSources[BGM_SOURCE].mute);
    }

    public void MuteSE(bool isMute)
    {
        audioSources[SE_SOURCE].mute = isMute;
    }
    public void ToggleMuteSE()
    {
        MuteSE( !audioSources[SE_SOURCE].mute);
    }

    public void SetBGMVolume(float value)
    {
         audioSources[BGM_SOURCE].volume = value;
    }
    public void SetSEVolume(float value)
    {
         audioSources[SE_SOURCE].volume = value;
    }
}
