/*
 * Single-channel sound player. The last SoundManager to wake becomes the static instance, and each
 * SetSound call stops any clip that is playing before starting the new one.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour
{

    public static SoundManager p;
    AudioSource source;
    void Awake()
    {
        p = this;
        source = GetComponent<AudioSource>();
    }
    // Use this for initialization
    void Start()
    {
        
    }
    //Update is called once per frame
    void Update()
    {
    
    }
    public void SetSound(AudioClip  c)
    {
        if (source.isPlaying)
            source.Stop();
        source.clip = c;
        source.Play();
    }

}
