/*
 * Plays one of three sound groups on its AudioSource when Play is given lightning, switch or gib,
 * picking a random clip for lightning, and removes its object five seconds after Start.
 */
using UnityEngine;


public class AudioPlayScript : MonoBehaviour
{
    private AudioSource audio1;
    public AudioClip[] lightning;
    public AudioClip switchh;
    public AudioClip gib;

    private void Play(string clip)
    {
        audio1 = GetComponent<AudioSource>();

        switch (clip)
        {
            case "lightning":
                //lightning sound
                audio1.clip = lightning[Random.Range(0, lightning.Length)];
                audio1.Play();
                break;
            case "switch":
                //switch sound
                audio1.clip = switchh;
                audio1.Play();
                break;
            case "gib":
                //gib sound
                audio1.clip = gib;
                audio1.Play();
                break;
            default:
                Debug.Log("asdasd");
                break;
        }

    }

    // Use this for initialization
    void Start()
    {
        Destroy(gameObject, 5f);
    }
}
