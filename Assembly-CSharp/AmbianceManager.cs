using UnityEngine;
using UnityEngine.Audio;

public class AmbianceManager : MonoBehaviour
{
    public AudioClip[] clips;

    public AudioSource myAudio;

    private int randCount;

    private bool musicStart;

    // Start is called before the first frame update
    void Start()
    {
        musicStart = true;
        myAudio = GetComponent<AudioSource>();
        // The integer Range excludes its upper bound, so the index is valid. clips must not be
        // empty.
        randCount = Random.Range(0, clips.Length);
    }

    // Update is called once per frame
    void Update()
    {
        // Runs on the first frame only. After that the clip loops by itself.
        if (musicStart)
        {
            myAudio.clip = clips[randCount];
            myAudio.loop = true;
            myAudio.Play();
            musicStart = false;

        }
    }
}
