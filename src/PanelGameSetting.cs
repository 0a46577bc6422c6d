using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Settings panel of the main menu: its sound button mutes and unmutes all sound.
/// </summary>
public class PanelGameSetting : PanelClose
{
    public Button btnSound;

    void Awake()
    {
        EventTriggerListener.Get(btnSound.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnClickSound);
    }

    void OnClickSound(GameObject go, object _args, params object[] _params)
    {
        if (SoundManager.self.beAllSoundPlay)
        {
            SoundManager.self.SetAllSoundStop();
        }
        else
        {
            SoundManager.self.SetAllSoundPlay();
        }
    }
}
