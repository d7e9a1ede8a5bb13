/*
 * Plays the assigned click clip on pointer down, through an AudioSource that Start adds to this
 * object and sets to play once.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonSoundOnClick : MonoBehaviour, IPointerDownHandler
{
    public AudioClip click;

    private AudioSource source;

    private void Start()
    {
        source = gameObject.AddComponent<AudioSource>();
        source.clip = click;
        source.loop = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        source.Play();
    }
}
