using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//This scrip take audios for each objects and action and play on action or events

public class GameSounds : MonoBehaviour
{
    public static GameSounds instance;
    public AudioClip[] sounds;
    public AudioClip start,win,reload,ok;
    public AudioSource audio_source;
    int index;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        index = 0;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void PlaySound(string type)
    {
        StartCoroutine(PlayNow(type));
    }
    
    /// <summary>
    /// Every sound plays 1s after it is asked for.
    /// </summary>
    IEnumerator PlayNow(string get)
    {
        yield return new WaitForSeconds(1f);// for delaying the sound
        if (get == "E")
        {
            audio_source.PlayOneShot(sounds[index]);
            // Kill sounds go round sounds[0..8], so at least 9 clips are needed.
            index++;
            if (index == 9)
            {
                index = 0;
            }

        }
        else if(get == "S"){
            audio_source.PlayOneShot(start);
        }
        else if (get == "W")
        {
            audio_source.PlayOneShot(win);
        }
        else if(get == "R"){
            audio_source.PlayOneShot(reload);
        }
        else if (get == "Ok")
        {
            audio_source.PlayOneShot(ok);
        }
    }
}
