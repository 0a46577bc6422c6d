/*
 * Persistent audio hub that holds five AudioSources and the clips played through them, reached
 * through the static self field set in Awake. Callers pick a source by method: background,
 * one-shot effect, speak, loop and teach each have their own play or stop calls. SetAllSoundPlay
 * and SetAllSoundStop set the volumes to 1 or 0 in one call. Two save-and-restore pairs swap the
 * background clip temporarily.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake, so the last instance to wake wins; its object survives scene loads.
    /// </summary>
    public static SoundManager self;

    public AudioSource bgAS;
    public AudioSource effectAS;
    public AudioSource speakAS;

    public AudioSource loopAS;

    public AudioSource teachAs;

    public AudioClip exit, level, upgrade, revive, N_Start, S_Start, start, shop, buy, recieve, bg_fight, bg_boss, bg_miracal, bg_PetRole, bg_Qte;

    public AudioClip[] ef_Aoteman;

    public AudioClip[] ef_AtmIdle, ef_AtmAttack, ef_AtmShowTime;

    public AudioClip ef_AtmshowWing;

    public AudioClip[] ef_Fly;

    public AudioClip[] ef_Pet;

    public AudioClip[] ef_Holy;

    public AudioClip ef_dead, ef_revive, ef_win, ef_fail, ef_star;

    public AudioClip[] ef_switch;

    public AudioClip[] petComeAudioClip;

    Dictionary<string, float> EffectAudioDic = new Dictionary<string, float>();

    public bool beAllSoundPlay;

    void Awake()
    {
        self = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// 设置所有音效播放
    /// </summary>
    public void SetAllSoundPlay()
    {
        // Muting works only through volume 1 or 0; the sources keep playing, and beAllSoundPlay
        // records the choice.
        beAllSoundPlay = true;
        SetBgAudioVolume(1f);
        SetEffectAudioVolume(1f);
        SetSpeakAudioVolume(1f);
        SetTeachAudioVolume(1f);
    }


    /// <summary>
    /// 设置所有音效停止
    /// </summary>
    public void SetAllSoundStop()
    {
        beAllSoundPlay = false;
        SetBgAudioVolume(0);
        SetEffectAudioVolume(0);
        SetSpeakAudioVolume(0);
        SetTeachAudioVolume(0);
    }

    /// <summary>
    /// 设置播放音效AC
    /// </summary>
    /// <param name="audioClip"></param>
    public void SetEffectAC(AudioClip audioClip)
    {
        // PlayOneShot lets effects overlap on the single effect source instead of replacing its
        // clip.
        effectAS.PlayOneShot(audioClip);
    }

    /// <summary>
    /// 设置播放喇叭的AS
    /// </summary>
    /// <param name="audioClip"></param>
    public void SetPlaySpeakAC(AudioClip audioClip)
    {
        if (audioClip == null)
            return;
        // Stopping before the swap cuts off the previous line. A null clip returns early and
        // leaves the current one playing.
        speakAS.Stop();
        speakAS.clip = audioClip;
        speakAS.Play();
    }

    /// <summary>
    /// 设置停止喇叭的AS
    /// </summary>
    public void SetStopSpeakAC()
    {
        speakAS.Stop();
    }

    /// <summary>
    /// 设置播放循环的AS
    /// </summary>
    /// <param name="audioClip"></param>
    public void SetPlayloopAC(AudioClip audioClip)
    {
        loopAS.clip = audioClip;
        loopAS.Play();
    }

    public void SetPlayloopAC(bool isPlay)
    {
        if (isPlay)
            loopAS.Play();
        else
            loopAS.Stop();
    }

    /// <summary>
    /// 设置背景的AS
    /// </summary>
    /// <param name="audioClip"></param>
    public void SetPlayBgAC(AudioClip audioClip)
    {
        bgAS.clip = audioClip;
        bgAS.Play();
    }

    /// <summary>
    /// 设置播放背景
    /// </summary>
    public void SetPlayBgAC(bool isPlay)
    {
        if (isPlay)
            bgAS.Play();
        else
            bgAS.Stop();
    }

    /// <summary>
    /// 设置背景音量
    /// </summary>
    /// <param name="volume"></param>
    public void SetBgAudioVolume(float volume)
    {
        bgAS.volume = volume;
    }

    /// <summary>
    /// 设置喇叭音量
    /// </summary>
    /// <param name="volume"></param>
    public void SetSpeakAudioVolume(float volume)
    {
        // loopAS shares the speak volume, so SetAllSoundStop also silences the loop source.
        loopAS.volume = volume;
        speakAS.volume = volume;
    }

    /// <summary>
    /// 设置音效音量
    /// </summary>
    /// <param name="volume"></param>
    public void SetEffectAudioVolume(float volume)
    {
        effectAS.volume = volume;
    }

    /// <summary>
    /// 设置循环的AC停止
    /// </summary>
    public void SetLoopAudioStop()
    {
        loopAS.Stop();
    }

    AudioClip savedBgClip;
    /// <summary>
    /// 设置播放宠物全色的背景音频
    /// </summary>
    public void SetPlayPetRoleAudio(bool isStart)
    {
        // savedBgClip holds the clip to restore. Calling with true twice overwrites it with
        // bg_PetRole.
        if (isStart)
        {
            savedBgClip = bgAS.clip;
            SetPlayBgAC(bg_PetRole);
        }
        else
        {
            SetPlayBgAC(savedBgClip);
            savedBgClip = null;
        }
    }

    /// <summary>
    /// 判断当前音效能否播放
    /// </summary>
    /// <param name="CurAudioClip"></param>
    /// <returns></returns>
    bool isCanPlayEffect(AudioClip CurAudioClip)
    {
        // The first time a clip name is seen, its length is recorded and playing is allowed. After
        // that, playing is allowed only while the stored value is zero or less. Keys are names, so
        // two clips with the same name share one entry.
        if (EffectAudioDic.ContainsKey(CurAudioClip.name))
        {
            if (EffectAudioDic[CurAudioClip.name] <= 0)
            {
                return true;
            }
            return false;
        }
        EffectAudioDic.Add(CurAudioClip.name, (float)CurAudioClip.length);
        return true;
    }

    bool isBeforeBgPlaying;
    AudioClip acBefore;
    public void TemporaryBgAc(bool isStart)
    {
        if (isStart)
        {
            // Start only takes a snapshot of the clip and the playing state; it changes nothing.
            isBeforeBgPlaying = bgAS.isPlaying;
            acBefore = bgAS.clip;
        }
        else
        {
            // SetPlayBgAC with the clip always plays it, and then SetPlayBgAC with the bool stops
            // it again if the background was not playing at start. Ending without a prior start
            // restores a null clip.
            SetPlayBgAC(acBefore);
            SetPlayBgAC(isBeforeBgPlaying);
        }
    }

    /// <summary>
    /// 播放背景声音
    /// </summary>
    public void PlayBgAudioClip()
    {
        // A negative chapter index short-circuits before levelInfors is indexed; a chapter with no
        // level_bgfight also falls back to bg_fight.
        if (DataManager.Instance.selectChapterI < 0 || (LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].level_bgfight == null))
        {
            SetPlayBgAC(bg_fight);
        }
        else
        {
            SetPlayBgAC(LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].level_bgfight);
        }

    }

    public void SetTeachAudioPlay(AudioClip audioClip)
    {
        teachAs.clip = audioClip;
        teachAs.Play();
    }

    public void SetStopTeachAudio()
    {
        teachAs.Stop();
    }

    public void SetTeachAudioVolume(float volume)
    {
        teachAs.volume = volume;
    }
}
