/*
 * Plays short sound effects by key. Start fills a table from fixed keys to resource paths, caches
 * the AudioSource on the same object and publishes itself as Instance; playAudio looks up the key,
 * loads the clip through BResources and plays it as a one-shot.
 */
using BDFramework.ResourceMgr;
using System.Collections.Generic;
using UnityEngine;

namespace Code.Game.Lib{
    /// <summary>
    /// 音频管理
    /// </summary>
    public class AudioManager :  MonoBehaviour
    {
        Dictionary<string, string> audios;
        AudioSource audioSource;

        public static AudioManager Instance;

        void Start()
        {
            
            audios = new Dictionary<string, string>();
            audios.Add("click", "Music/click");
            audios.Add("buy", "Music/buy");
            audios.Add("sale", "Music/sale");
            audios.Add("kline_next", "Music/kline_next");
            audioSource = GetComponent<AudioSource>();
            // Instance stays null until Start has run, so callers in earlier frames see no
            // manager.
            Instance = this;
        }

        public void playAudio(string name)
        {
                // Keys missing from the table play nothing.
                if (audios.ContainsKey(name))
                {
                AudioClip clip =  BResources.Load <AudioClip>(audios[name]);
                audioSource.PlayOneShot(clip);
                }
        }

        public void playMusic(string name, bool isLoop)
        {

        }

        bool HadPlayed = false;

        // Update is called once per frame
        void Update()
        {

        }
    }
}
