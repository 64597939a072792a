/*
 * Plays sound effects and background music as handle-keyed tasks driven by a repeating
 * TimerManager callback. Each PlaySound call creates a child GameObject with its own AudioSource
 * under the main camera's source, while BGM reuses that camera AudioSource and is tracked as the
 * single main BGM task. OnUpdate counts down task lifetimes, collects stopped tasks and removes
 * them from the dictionary after the loop. Handles come from a counter starting at 1, and -1 means
 * an effect was not played because sound is off.
 */
using ALTAVEX;
using ALTAVEX.TimerTool;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Controller_Sound : Controller_Base<Controller_Sound>
{
    public enum EAudioType
    {
        SOUND_EFFECT = 1,
        BGM = 2
    }
    /// <summary>
    /// Pairs a handle with one AudioSource and the clip copy it plays; a lifeTime of zero or less
    /// means no automatic stop, which is how BGM tasks, created with -1, keep playing until
    /// stopped.
    /// </summary>
    class AudioTask
    {
        public EAudioType audioType;
        public int handler;
        public string path;
        public float lifeTime;
        public bool isStopped = false;
        public AudioSource audioSource;
        public AudioClip audioClip;
        public AudioTask(int handler, EAudioType soundType, string path, float lifeTime, AudioSource audioSource)
        {
            this.handler = handler;
            this.audioType = soundType;
            this.path = path;
            this.lifeTime = lifeTime;
            this.audioSource = audioSource;
        }

        public void Update(float delta)
        {
            if (lifeTime > 0)
            {
                // Example: with 5 seconds left and 0.033 per tick, about 152 ticks pass before
                // Stop runs.
                lifeTime -= delta;
                if (lifeTime <= 0)
                {
                    Stop();
                }
            }
        }

        public void Play()
        {
            // Only BGM loops; effects play once and are ended by their lifetime countdown.
            audioSource.loop = audioType == EAudioType.BGM;
            // GetInstance loads and copies the clip, logging an error and returning null when the
            // path has no AudioClip.
            audioClip = AssetManager.Instance.GetInstance<AudioClip>(path);
            audioSource.clip = audioClip;
            audioSource.Play();
        }

        public void Stop()
        {
            isStopped = true;
            // BGM shares the camera source, so it is stopped and cleared only while this task's
            // clip is still assigned there; an effect owns its GameObject, which is destroyed.
            if (audioType == EAudioType.BGM)
            {
                if (audioSource.clip == audioClip)
                {
                    audioSource.Stop();
                    audioSource.clip = null;
                }
            }
            else
            {
                audioSource.Stop();
                UnityEngine.Object.Destroy(audioSource.gameObject);
            }
            // Play made this clip copy for the task alone, so it is freed with it.
            UnityEngine.Object.Destroy(audioClip);
        }
    }
    private bool m_isSoundOpen = true;
    private bool m_isMusicOpen = true;
    private float m_soundVolume = 1;
    private float m_musicVolume = 1;

    private int m_nextHandler = 1;
    /// <summary>
    /// Live tasks keyed by handle; entries leave only through RemoveAudioTask.
    /// </summary>
    Dictionary<int, AudioTask> m_audioTaskDic = null;
    private AudioSource m_mainBgmAudioSource = null;
    private AudioTask m_mainBgmTask = null;
    public Controller_Sound()
    {
        m_audioTaskDic = new Dictionary<int, AudioTask>();
        // Requires Camera.main to carry an AudioSource, which hosts BGM and parents every effect
        // object.
        m_mainBgmAudioSource = Camera.main.GetComponent<AudioSource>();
        TimerManager.Instance.AddTimer(-1, 0.033f, null, OnUpdate, false);
    }
    public void SetSoundVolume(float volume)
    {
        // Affects only effects created after this call; playing effects keep their volume.
        m_soundVolume = volume;
    }
    public void SetMusicVolume(float volume)
    {
        m_musicVolume = volume;
        m_mainBgmAudioSource.volume = volume;
    }
    public void SetSoundOpen(bool isOpen)
    {
        // Turning sound off blocks new effects but leaves playing ones running.
        m_isSoundOpen = isOpen;
    }
    public void SetMusicOpen(bool isOpen)
    {
        m_isMusicOpen = isOpen;
        // Music off disables the camera source instead of stopping the BGM task, so the task stays
        // tracked.
        m_mainBgmAudioSource.enabled = isOpen;
    }

    void OnUpdate(Timer timer)
    {
        // Stopped tasks are gathered first because removing from m_audioTaskDic while enumerating
        // its Values would throw.
        m_tasksToStop.Clear();
        foreach (var task in m_audioTaskDic.Values)
        {
            // timer.Interval serves as the elapsed time for each tick.
            task.Update(timer.Interval);
            if (task.isStopped)
            {
                m_tasksToStop.Add(task);

            }
        }
        foreach (var task in m_tasksToStop)
        {
            RemoveAudioTask(task.handler);
        }
    }
    private List<AudioTask> m_tasksToStop = new List<AudioTask>();
    public int PlaySound(string path, float duration = 5)
    {
        if (m_isSoundOpen == true)
        {
            GameObject taskGo = new GameObject(path);
            taskGo.transform.parent = m_mainBgmAudioSource.transform;
            AudioSource audioSource = taskGo.AddComponent<AudioSource>();
            audioSource.volume = m_soundVolume;

            AudioTask audioTask = AddTask(EAudioType.SOUND_EFFECT, path, duration, audioSource);
            audioTask.Play();
            return audioTask.handler;
        }
        return -1;
    }
    /// <summary>
    /// Asking again for the path already playing returns its existing handle without restarting it.
    /// </summary>
    public int PlayBgm(string path)
    {
        if (m_mainBgmTask == null)
        {
            return AddMainBgmAudioTask(path).handler;
        }
        else if (m_mainBgmTask.path != path)
        {
            // 先停止前一个BBG
            StopBgm(m_mainBgmTask.handler);
            // 放入新的BBG
            return AddMainBgmAudioTask(path).handler;
        }
        else
        {
            return m_mainBgmTask.handler;
        }
    }
    private AudioTask AddMainBgmAudioTask(string path)
    {
       var bgmTask = AddTask(EAudioType.BGM, path, -1, m_mainBgmAudioSource);
        bgmTask.Play();
        m_mainBgmTask = bgmTask;
        return bgmTask;
    }
    private AudioTask AddTask(EAudioType soundType, string path, float duration, AudioSource audioSource)
    {
        var task = new AudioTask(GetNextHandler(), soundType, path, duration, audioSource);
        m_audioTaskDic.Add(task.handler, task);
        return task;
    }
    private int GetNextHandler()
    {
        return m_nextHandler++;
    }
    public void StopAudioTask(int handler)
    {
        AudioTask task = null;
        if (m_audioTaskDic.ContainsKey(handler))
        {
            task = m_audioTaskDic[handler];
            // A task already stopped by its lifetime is not stopped twice, but is still removed.
            if (task != null && task.isStopped == false)
            {
                task.Stop();
            }
            RemoveAudioTask(handler);
        }
    }

    private void RemoveAudioTask(int handler)
    {
        // Clearing this lets the next PlayBgm start a new task instead of returning a removed
        // handle.
        if (m_mainBgmTask != null && m_mainBgmTask.handler == handler)
        {
            m_mainBgmTask = null;
        }
        m_audioTaskDic.Remove(handler);
    }
    public void StopBgm(int handler)
    {
        StopAudioTask(handler);
    }
    public void StopBgm(string path)
    {
        // Stops only the first task found with this path, effect or BGM; the break also ends
        // enumeration right after the dictionary changes.
        foreach (var task in m_audioTaskDic.Values)
        {
            if (task.path == path)
            {
                StopBgm(task.handler);
                break;
            }
        }
    }
}
