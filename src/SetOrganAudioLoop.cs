/*
 * While enabled, replays organAudio through the sound manager once per clip length; enabling it
 * again restarts playback at once.
 */
using UnityEngine;

public class SetOrganAudioLoop : MonoBehaviour {
    public AudioClip organAudio;
    float audioLength;
    float timeUntilReplay = 0f;
    private void Awake()
    {
        audioLength = organAudio.length;
    }
    private void OnEnable()
    {
        timeUntilReplay = 0f;
    }
    // Update is called once per frame
    void Update()
    {
        if (timeUntilReplay <= 0)
        {
            SoundManager.self.SetEffectAC(organAudio);
            // Example: a 3 s clip is replayed roughly every 3 s of accumulated frame time.
            timeUntilReplay = audioLength;
        }
        else
            timeUntilReplay -= Time.deltaTime;
    }
}
