/*
 * Plays background music and one-shot sounds through one AudioSource, loading each clip once by
 * name and caching it. Init must run first: it creates the cache, applies the saved volume and
 * starts the looping background track.
 */
using GameBase;
using System.Collections.Generic;
using UnityEngine;

namespace GameScripts
{
    public class AudioManager
    {
        private AudioSource _audioSource;

        private Dictionary<string, AudioClip> _dictAudio;
        
        public void Init(AudioSource audioSource)
        {
            _dictAudio = new Dictionary<string, AudioClip>();
            _audioSource = audioSource;
            var volume = Locator.PlayerConfigManager.GetAudioVolumeValue();
            SetVolume(volume);
            PlayBGM("backgroundmusic");
        }

        public AudioClip LoadAudio(string path)
        {
            return Locator.ResourceManager.LoadAudioSync(path);
        }

        private AudioClip GetAudio(string name)
        {
            // Caches whatever LoadAudio returns, including a null result, so each name is loaded
            // at most once.
            if (!_dictAudio.ContainsKey(name))
            {
                _dictAudio[name] = LoadAudio(name);
            }

            return _dictAudio[name];
        }

        public void PlayBGM(string name, float volume = 1)
        {
            // The clip is replaced and set to loop, so each call restarts music from its
            // beginning.
            _audioSource.Stop();
            _audioSource.clip = GetAudio(name);
            _audioSource.loop = true;
            _audioSource.Play();
        }

        public void PlaySound(string path, float volume = 1)
        {
            // Plays over the looping music without replacing the clip. The volume argument scales
            // the source volume, so 0.5 at a source volume of 0.8 plays at 0.4.
            _audioSource.PlayOneShot(GetAudio(path), volume);
        }

        public void SetVolume(float volume)
        {
            // Changes the level of both music and one-shots, because both use this source.
            _audioSource.volume = volume;
        }
    }
}
