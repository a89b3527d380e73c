/*
 * Routes sound requests to one of several AudioSources: the component's own source for background
 * music, a source on the 2D UI camera, a persistent property source, the player's source, a lazily
 * made mouse source, or one borrowed from a pool. Start asks for every clip listed in the
 * SoundList table and stores each one in a dictionary when it arrives. Play looks clips up there,
 * so a sound requested before its clip has loaded is skipped without error. SetAudioSource must
 * run with the player object first; until then the property, player and pooled routes find null
 * and return.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameCommon;

[RequireComponent(typeof(AudioSource))]
public class AudioController : MonoBehaviour
{
    public static AudioController Instance { get; private set; }
    private bool _SoundOff;
    /// <summary>
    /// Muting works on two levels, the global listener volume and this component's own source, and
    /// Play refuses to start anything while it is set.
    /// </summary>
    public bool SoundOff
    {
        get { return _SoundOff; }
        set
        {
            _SoundOff = value;
            AudioListener.volume = _SoundOff ? 0 : 100;
            if (audio!=null)
            {
                this.audio.mute = _SoundOff;
            }
        }
    }

    //===========================
    private Dictionary<string, AudioClip> _audioDict = new Dictionary<string, AudioClip>();
    private List<SoundData> sounds = new List<SoundData>();
    public List<AudioSource> GameAudio = new List<AudioSource>();
    /// <summary>
    /// Holds the idle pooled sources. GetAudioSource takes one from the front, and RecyclePool puts
    /// it back once it has fallen silent.
    /// </summary>
    public Queue<AudioSource> ASPools = new Queue<AudioSource>();
    public AudioSource BackgroundAS;
    public AudioSource PlayerAS;
    public AudioSource UIAudio;
    public AudioSource PropertyAS;
    public bool IsPlayBackAudio = true;
    public bool IsPlayPlayerAudio = true;
    /// <summary>
    /// When nonzero, this replaces any explicit role id passed to Play, so that role's clip
    /// variants are used. The overload without a role id passes -1, which is left alone.
    /// </summary>
    public int ReplaceRoleID = 0;
    //procertyobjects
    private GameObject PropertyASObj;
    private GameObject MouseASObj;
    private AudioSource MouseAS;

    /// <summary>
    /// Instance is assigned only here, so it stays null for callers that run before this Start. If
    /// no object named 2DUICamera exists, UIAudio stays null and the null check in Play skips UI
    /// sounds.
    /// </summary>
    void Start()
    {
        Instance = this;
        //handle audios
        BackgroundAS = audio;
        GameObject uiObj = GameObject.Find("2DUICamera");
        if (uiObj != null)
        {
            if (uiObj.GetComponent<AudioSource>() != null)
            {
                UIAudio = uiObj.GetComponent<AudioSource>();
            }
            else
            {
                UIAudio = uiObj.AddComponent<AudioSource>();
            }
        }

        sounds = DataFileManager.Instance.GetData<SoundData>("SoundList");
        //load audio
        foreach (SoundData sd in sounds)
        {
            OnLoadAudio(sd.SoundID, sd.RoleID, sd.ResName);
        }
    }

    //加载音效
    void OnLoadAudio(SoundID id, int role, string name)
    {
        // The entry appears only when the loader calls back. The key is the enum name followed by
        // the role number: role 2 gives the name plus "2", and the role-less overload gives the
        // name plus "-1". A later load under the same key overwrites the earlier clip.
        AudioAssetManager.Instance.GetAsset(name, (obj) =>
        {
            _audioDict[id.ToString() + role] = obj as AudioClip;
        }, false);
    }

    //播放音效
    public void Play(SoundID id, int roleID, bool loop = false, int AudioType = 1)
    {
        AudioSource audio = BackgroundAS;
        // Checks run top to bottom and the first match wins. A name containing Background, or
        // AudioType 1 (the default), selects BackgroundAS. Otherwise a name containing UI_ selects
        // UIAudio even when AudioType is 3 to 6. An AudioType outside 1 to 6 falls back to
        // BackgroundAS.
        if (id.ToString().Contains("Background") || AudioType == 1)
        {
            audio = BackgroundAS;
        }
        else if (id.ToString().Contains("UI_") || AudioType == 2)
        {
            audio = UIAudio;
        }
        else if (AudioType == 3)
        {
            audio = this.PropertyAS;
        }
        else if (AudioType == 4)
        {
            audio = this.PlayerAS;
        }
        else if (AudioType == 5)
        {
            audio = this.GetAudioSource();
        }
        else if (AudioType == 6)
        {
            audio = this.SetMouseAudioSource();
        }

        //辅助函数
        if (ReplaceRoleID != 0 && roleID != -1) { roleID = ReplaceRoleID; }


        if (audio == BackgroundAS)
        {
            if (IsPlayBackAudio)
            {
                // SoundOff, a null source or a clip not yet loaded returns before the source is
                // touched. Playback starts only when the source is not already playing.
                if (SoundOff || audio == null || !_audioDict.ContainsKey(id.ToString() + roleID)) return;
                audio.clip = _audioDict[id.ToString() + roleID];
                audio.loop = loop;
                if (audio.clip != null && !audio.isPlaying)
                    audio.Play();
            }
            else
            {

            }

        }
        else
        {
            if (IsPlayPlayerAudio)
            {
                // An early return here leaves a pooled source lent by GetAudioSource unplayed, so
                // it goes back to the pool on its first 0.2 s check.
                if (SoundOff || audio == null || !_audioDict.ContainsKey(id.ToString() + roleID)) return;
                audio.clip = _audioDict[id.ToString() + roleID];
                audio.loop = loop;
                // PlayOneShot on a busy source is skipped too; pooled sources stay free because
                // each is lent only until its clip ends.
                if (audio.clip != null && !audio.isPlaying)
                    audio.PlayOneShot(audio.clip);
            }
            else
            {

            }

        }
    }

    //设置默认的Audio
    public void Play(SoundID id, bool loop = false, int AudioType = 1)
    {
        Play(id, -1, loop, AudioType);
    }

    //设置背景音乐
    public void PlayBackground(AudioClip ac)
    {
        // Plays the given clip in a loop on the background source, bypassing both the dictionary
        // and SoundOff.
        if (IsPlayBackAudio)
        {
            BackgroundAS.clip = ac;
            BackgroundAS.loop = true;
            BackgroundAS.Play();
        }
    }

    //停止播放
    public void Stop(int stoppaudio = 1)
    {
        // With SoundOff set or no background source, nothing is stopped, the other sources
        // included. Type 5, the pooled route, stops nothing. Any value outside 1 to 5 stops every
        // source except the background one.
        if (SoundOff || BackgroundAS == null) return;
        switch (stoppaudio)
        {
            case 1:
                BackgroundAS.Stop();
                break;
            case 2:
                if (UIAudio != null)
                    UIAudio.Stop();
                break;
            case 3:
                if (PropertyAS != null)
                    this.PropertyAS.Stop();
                break;
            case 4:
                if (PlayerAS != null)
                    PlayerAS.Stop();
                break;
            case 5:
                break;
            default:
                if (UIAudio != null)
                    UIAudio.Stop();
                if (PropertyAS != null)
                    this.PropertyAS.Stop();
                if (PlayerAS != null)
                    PlayerAS.Stop();
                if (MouseAS != null)
                    this.MouseAS.Stop();
                break;
        }
    }

    //绑定指令音效
    private AudioSource SetMouseAudioSource()
    {
        if (this.MouseASObj == null)
        {
            // Created once and kept for reuse; unlike PropertyASObj it is not marked DontDestroyOnLoad.
            this.MouseASObj = new GameObject("MouseAs");
            this.MouseAS = this.MouseASObj.AddComponent<AudioSource>();
        }
        return this.MouseAS;
    }

    //绑定playeraduio
    public void SetAudioSource(GameObject playerObj)
    {
        if (!BackgroundAS) { BackgroundAS = audio; }
        // Each call adds a new AudioSource to the given object and points PlayerAS at it. The
        // property source is built only once.
        this.PlayerAS = playerObj.AddComponent<AudioSource>();

        //绑定propertyAS
        if (this.PropertyASObj == null)
        {
            this.PropertyASObj = new GameObject("ProPertyAs");
            this.PropertyAS = this.PropertyASObj.AddComponent<AudioSource>();
            GameObject.DontDestroyOnLoad(this.PropertyASObj);
        }

        // The pool is filled only when it is empty at the call, with six inactive sources that
        // persist across scenes and have playOnAwake off.
        if (this.ASPools.Count == 0)
        {
           
            for (int i = 0; i < 6; i++)
            {
                GameObject sourceObj = new GameObject("AS");
                GameObject.DontDestroyOnLoad(sourceObj);
                AudioSource source = sourceObj.AddComponent<AudioSource>();
                source.playOnAwake = false;
                source.gameObject.SetActive(false);
                this.ASPools.Enqueue(source);
            }
        }
    }

    //设置背景音乐的音量
    public void SetBGAudiaoVolume(float vol)
    {
        if (this.BackgroundAS != null)
        {
            this.BackgroundAS.volume = vol;
        }
    }

    //己方动态播放音乐的支持
    public AudioSource GetAudioSource()
    {
        // Lending a source activates it and starts its return timer at once, so the caller must
        // start playback within 0.2 s or the source goes back unplayed.
        if (ASPools.Count > 0)
        {
            AudioSource source = this.ASPools.Dequeue();
            this.RecyclePool(source);
            return source;
        }
        return null;
    }

    //回收as
    private void RecyclePool(AudioSource a)
    {
        a.gameObject.SetActive(true);
        // The source is handed back to the pool once its clip has ended, looked at every 0.2 s.
        CustomerUpdateMono.Instance.SetTimer(0.2f, () =>
        {
            if (a.isPlaying)
            {
                RecyclePool(a);
                return;
            }
            a.gameObject.SetActive(false);
            this.ASPools.Enqueue(a);
        });
    }

    public bool AudioIsPlay()
    {
        return this.audio.isPlaying;
    }

    public bool UIAudioIsPlay()
    {
        // Reads the AudioSource on the UI camera object, and throws if UIAudio was never set.
        return UIAudio.audio.isPlaying;
    }

}
