/*
 * Plays PlaybuttonSound once on ButtonSound as soon as a pointer presses this UI element.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayButtonSound : MonoBehaviour, IPointerDownHandler
{
    public AudioSource ButtonSound;
    public AudioClip PlaybuttonSound;
    public void OnPointerDown(PointerEventData eventData)
    {
        ButtonSound.PlayOneShot(PlaybuttonSound);
    }

    
}
