using UnityEngine;

public class vPickupItem : MonoBehaviour
{
    AudioSource _audioSource; //set this to your audiosource object
    public AudioClip _audioClip; // pickup sound
    public GameObject _particle; //effect for picking up
    // Start is called before the first frame update
    void Start()
    {
        _audioSource = GetComponent<AudioSource>();
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Only renderers are hidden, so the AudioSource stays alive to play the clip.
            foreach (Renderer r in GetComponentsInChildren<Renderer>()) r.enabled = false;

            _audioSource.PlayOneShot(_audioClip);

            // The destroy waits for the clip length, so the sound finishes first.
            Destroy(gameObject, _audioClip.length); //destroy the object
        }
    }
}
