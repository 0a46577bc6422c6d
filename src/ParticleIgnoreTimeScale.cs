/*
 * Keeps a particle system moving while Time.timeScale is not 1 by stepping it by hand with
 * unscaled delta time each frame, then calls Play once when the scale returns to 1.
 */
using UnityEngine;

public class ParticleIgnoreTimeScale : MonoBehaviour {
    private ParticleSystem myPS;
    bool curIsSimulate;
    void Awake()
    {
        myPS = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale == 1)
        {
            if (curIsSimulate)
            {
                myPS.Play();
                curIsSimulate = false;
            }
        }
        else
        {
            curIsSimulate = true;
            myPS.Simulate(Time.unscaledDeltaTime, true, false);
        }
    }
}
