using UnityEngine;

public class SetOrganAudioLoop : MonoBehaviour {
    public AudioClip organAudio;
    float audioLength;
    float temp = 0f;
    private void Awake()
    {
        // The clip's length sets the replay interval. A null clip throws here.
        audioLength = organAudio.length;
    }
    private void OnEnable()
    {
        temp = 0f;
    }
    // Update is called once per frame
    void Update()
    {
        // Plays on the first frame after enable, then once per clip length.
        if (temp <= 0)
        {
            SoundManager.self.SetEffectAC(organAudio);
            temp = audioLength;
        }
        else
            temp -= Time.deltaTime;
    }
}
