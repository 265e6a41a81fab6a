/*
 * Keeps one shared audio player that other scripts reach through the static Instance, passing in
 * one of the clip fields below, as in
 * AudioManager.Instance.PlaySound(AudioManager.Instance.impactWood).
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public  static AudioManager Instance;
    public AudioSource audioSource;
    public AudioClip doorSound;
    public AudioClip chestSound;
    public AudioClip breakingGlassSound;
    public AudioClip bearTrapSound;
    public AudioClip FreakSound;
    public AudioClip valveSound;
    public AudioClip LockeddoorSound;
    public AudioClip KeyOpenSound;
    public AudioClip CameraDetect;
    public AudioClip electricityON;
    public AudioClip electricityOFF;
    public AudioClip elevatorMoveSound;
    public AudioClip elevatorStartSound;
    public AudioClip elevatorStopSound;
    public AudioClip leverSound;
    public AudioClip neighborBreath;
    public AudioClip neighborHit;
    public AudioClip neighborFallHit;
    public AudioClip chaseSound;
    public AudioClip impactWood;
    public AudioClip diggingSound;
    public AudioClip errorSound;
    public AudioClip accessSound;
    public AudioClip keycardSound;
    public AudioClip shipCome;
    public AudioClip tensionStart;
    public AudioClip darktensionStart;
    public AudioClip button;
    public AudioClip bell;

    

    // Start is called before the first frame update
    void Start()
    {
        // The first AudioManager whose Start runs claims Instance, and any later one destroys its
        // own GameObject. Instance stays null until that first Start has run.
        if (Instance == null)
        {
            Instance = this;
        } else
        {
            Destroy(gameObject);
        }

        audioSource = GetComponent<AudioSource>();
    }

    public void PlaySound(AudioClip clip)
    {
        // PlayOneShot at full volume lets several effects overlap on the one source without
        // replacing its current clip.
        audioSource.PlayOneShot(clip, 1.0f);
    }
}
