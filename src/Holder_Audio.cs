/*
 * Plays a configured clip as a sound effect or as music, through AudioSources created on demand
 * under the main camera. Effects share one static pool of at most 16 sources across every
 * Holder_Audio asset. Music uses a single static source kept outside that pool. When relatedBool
 * is assigned it gates playback, and InvertMusicState starts or stops the music source to follow
 * it. Delayed play runs on InGame_CoroutineHolder.Current, since a ScriptableObject cannot start
 * coroutines itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Holder_Audio", menuName = "Holder/Holder_Audio")]
public class Holder_Audio : ScriptableObject
{
    public AudioClip _soundToPlay;
    public bool _isLooping;
    [Range(0f,1f)]
    public float _volume;
    [Range(0f, 0.3f)]
    public float _randomPitch;
    public float _delay;
    public bool isMusic;
    static AudioSource _musicSource;
    /// <summary>
    /// The pool is ordered from least to most recently handed out, because each source that is
    /// picked is moved to the end.
    /// </summary>
    static List<AudioSource> _listOfSources = new List<AudioSource>();
    public Variable_Bool relatedBool;

    AudioSource SelectASource()
    {
        // Sources destroyed with their camera by a scene load leave the pool.
        _listOfSources.RemoveAll(source => source == null);
        for (int i = 0; i < _listOfSources.Count; i++)
        {
            if (!_listOfSources[i].isPlaying)
            {
                AudioSource currentAS = _listOfSources[i];
                _listOfSources.Remove(currentAS);
                _listOfSources.Add(currentAS);
                return currentAS;
            }
        }
        // When every source is busy, a new one is made until there are 16. After that the source
        // at the front, the one picked longest ago, is reused and its current sound is cut off.
        if (_listOfSources.Count < 16)
        {
            return  CreateNewSource();
        }
        AudioSource _lastInList = _listOfSources[0];
        _listOfSources.Remove(_lastInList);
        _listOfSources.Add(_lastInList);
        return _lastInList;
    }

    public AudioSource CreateNewSource()
    {
        AudioSource toReturn = InstantiateNewAS();
        _listOfSources.Add(toReturn);
        return toReturn;
    }

    AudioSource InstantiateNewAS()
    {
        string name = isMusic ? "_music" : "";
        // Names carry the pool size at creation, plus a "_music" suffix for music, for example
        // AudioSource3_music.
        GameObject newObject = new GameObject("AudioSource" + _listOfSources.Count.ToString() + name);
        AudioSource newAS = newObject.AddComponent<AudioSource>();
        // A camera tagged MainCamera is required, and the source is destroyed along with that
        // camera.
        newObject.transform.parent = Camera.main.transform;
        newAS.playOnAwake = false;
        return newAS;
    }

    public void PlayDelayClip()
    {
        InGame_CoroutineHolder.Current.StartCoroutine(DelayClipRoutine());
    }

    IEnumerator DelayClipRoutine()
    {
        yield return new WaitForSeconds(_delay);
        PlayClip();
    }

    public void PlayClip()
    {
        // If relatedBool is unassigned, the clip always plays.
        if (!relatedBool || relatedBool.runtimeValue)
        {
            AudioSource choosenAS = null;
            if (isMusic)
            {
                // Music keeps one source, made again only once a scene load has destroyed it.
                choosenAS = _musicSource != null ? _musicSource : InstantiateNewAS();
                _musicSource = choosenAS;
            }
            else
            {
                choosenAS = SelectASource();
            }
            choosenAS.loop = _isLooping;
            choosenAS.volume = _volume;
            // Pitch varies only when _randomPitch is above zero; otherwise it is set back to normal.
            if (_randomPitch > 0)
            {
                // With _randomPitch at 0.1, the pitch lands between 0.9 and 1.1.
                choosenAS.pitch = 1 + Random.Range(-_randomPitch, +_randomPitch);
            }
            else
            {
                // A negative setting is also stored back on the asset as zero.
                _randomPitch = 0;
                choosenAS.pitch = 1;
            }
            choosenAS.clip = _soundToPlay;
            choosenAS.Play();
        }

    }

    public void InvertMusicState()
    {
        if (_musicSource == null)
        {
            // relatedBool is read here without a null check, so it must be assigned. With no music
            // source yet, PlayClip creates and starts one when the flag is on; when it is off
            // there is nothing to stop.
            if (relatedBool.runtimeValue)
            {
                PlayClip();
            }
            else
            {
                return;
            }
            
        }
        if (relatedBool.runtimeValue)
        {
            _musicSource.Play();
        }
        else
        {
            _musicSource.Stop();
        }
    }
}
