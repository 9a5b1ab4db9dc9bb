/*
 * Plays background music chosen at random from groups of clips. Awake groups the MusicClip
 * components on this object's children by place_id. Setting musicState to MENU plays a random clip
 * from the "Menu" group. After each clip a coroutine waits for the clip's length and, if that
 * group is still current, picks another random clip, so the group repeats without end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class MusicController : MonoBehaviour
{
    public AudioSource audioSource;

    private Dictionary<string, List<MusicClip>> music = new Dictionary<string, List<MusicClip>>();
    private string currentID = "null";

    private MUSIC_STATE _musicState;
    public MUSIC_STATE musicState
    {
        get
        {
            return _musicState;
        }
        set
        {
            // Only MENU is handled; the value is kept for the getter.
            _musicState = value;
            if (value == MUSIC_STATE.MENU)
                PlayRandom("Menu");
        }
    }

    private void Awake()
    {
        for(int i = 0; i < transform.childCount; i++)
        {
            // Each child is expected to carry a MusicClip.
            MusicClip script = transform.GetChild(i).GetComponent<MusicClip>();
            if (music.ContainsKey(script.place_id))
            {
                music[script.place_id].Add(script);
            }
            else
            {
                music.Add(script.place_id, new List<MusicClip>());
                music[script.place_id].Add(script);
            }
        }
    }

    private void Start()
    {
        musicState = MUSIC_STATE.MENU;
    }

    private void PlayRandom(string id)
    {
        if (music.ContainsKey(id))
        {
            currentID = id;
            // Random.Range with int bounds excludes the upper bound, so any index from 0 to Count
            // - 1 can be picked, and the same clip can play twice in a row.
            ChangeClip(music[id][UnityEngine.Random.Range(0, music[id].Count)].clip);
        }
    }

    private void ChangeClip(AudioClip clip)
    {
        audioSource.clip = clip;

        audioSource.Play();

        StartCoroutine(Playing(currentID));
    }

    private IEnumerator Playing(string id)
    {
        // WaitForSeconds uses scaled time, so the next clip is delayed while the time scale is 0.
        yield return new WaitForSeconds(audioSource.clip.length);
        // Comparing IDs lets a later PlayRandom for another group end this chain.
        if (currentID == id)
            PlayRandom(id);
    }
}

public enum MUSIC_STATE
{
    MENU
};
