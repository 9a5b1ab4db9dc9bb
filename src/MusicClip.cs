/*
 * Pairs an audio clip with a place ID; MusicController groups its child clips by that ID.
 */
using UnityEngine;

public class MusicClip : MonoBehaviour
{
    public AudioClip clip;
    public string place_id;

}
