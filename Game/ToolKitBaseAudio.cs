/*
 * Wraps one playing sound and the channels that limit how many sounds play at once. A channel's
 * Play builds a ToolKitBaseAudio, which gets an AudioSource either on a caller's object or on a
 * new object of its own, takes its clip from the prefab pool and works out when it should end. The
 * channel's Update must be called regularly with the same clock used when sounds start. It stops
 * any sound whose end time has passed, and stopping returns the clip to the pool and removes the
 * source.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One sound instance. It must be played once and stopped once so that the pooled clip is handed
/// back.
/// </summary>
public class ToolKitBaseAudio
{
    private AudioSource mb_vSource = null;
    private AudioClip mb_vClip = null;
    private float mb_fStartTime;
    private float mb_fEndTime;
    private string mb_vAudioResName = string.Empty;
    private int mb_iLoopCount = 1;
    /// <summary>
    /// True when this instance created its own GameObject and so must destroy it. False when the
    /// source was added to a caller's object.
    /// </summary>
    private bool mb_bNeedDestroyOb = true;
    public ToolKitBaseAudio(string audioName, float volume, int loop, ToolKitBaseAudioManager.AudioChannelType eChannelType, UnityEngine.GameObject ob = null)
    {
        mb_vAudioResName = audioName;
        // A loop count below 1 becomes 1, so EndTime always covers at least one full play of the
        // clip.
        mb_iLoopCount = Mathf.Max(1, loop);
        // create gameobject
        if (ob != null && (eChannelType == ToolKitBaseAudioManager.AudioChannelType.ACT_SKILL_HIGH
            || eChannelType == ToolKitBaseAudioManager.AudioChannelType.ACT_SKILL_LOW
            || eChannelType == ToolKitBaseAudioManager.AudioChannelType.ACT_PLAYER_BEATTACK))
        {
            // Only these three channel types use the caller's object. They get a 3D source with
            // linear falloff between 5 and 20 units, and every other case gets a new object named
            // after the sound.
            mb_vSource = ob.AddComponent<AudioSource>();
            if (mb_vSource != null)
            {
                mb_vSource.volume = Mathf.Max(0.0f, Mathf.Min(1.0f, volume));
                mb_vSource.loop = (loop > 1);
                mb_vSource.minDistance = 5.0f;
                mb_vSource.maxDistance = 20.0f;
                mb_vSource.rolloffMode = AudioRolloffMode.Linear;
                mb_bNeedDestroyOb = false;
            }
            
        }
        else
        {
            GameObject obAudio = new GameObject(audioName);
            mb_vSource = obAudio.AddComponent<AudioSource>();
            if (mb_vSource != null)
            {
                mb_vSource.volume = Mathf.Max(0.0f, Mathf.Min(1.0f, volume));
                mb_vSource.loop = (loop > 1);
            }
        }
    }
    public void Play(float currentTime)
    {
        mb_fStartTime = currentTime;
		// End time starts equal to start time, so a sound whose clip could not be loaded ends on
		// the next channel Update after this moment.
		mb_fEndTime = currentTime;
		Transform ts = null;
		if (ToolKitBaseAudioManager.Instance.mb_vAudioNode != null)
		{
			ts = ToolKitBaseAudioManager.Instance.mb_vAudioNode.transform;
		}
		if (mb_vAudioResName != ToolKitBaseHelper.INVALID_AUDIO_NAME)
		{
            mb_vClip = ToolKitBasePrefabPoolManager.Instance.Alloc(ToolKitBasePrefabPoolManager.PrefabType.PT_AUDIO, mb_vAudioResName, ts) as AudioClip;
		}
        // Only an object this instance created is parented under the audio node; a caller's object
        // keeps its own parent.
        if (mb_bNeedDestroyOb)
        {
            ((Component)mb_vSource).gameObject.transform.parent = ts;
        }
        if (mb_vClip != null)
        {
            // With loop 3 and a 2-second clip started at time 10, EndTime is 16. The source loops
            // when the count is above 1, and the channel stops it at that time.
            mb_fEndTime = mb_fStartTime + (mb_iLoopCount * mb_vClip.length);
            mb_vSource.clip = mb_vClip;
            mb_vSource.Play();
        }
    }
    public void Stop()
    {
        if (mb_vClip != null)
        {
            ToolKitBasePrefabPoolManager.Instance.Dealloc(ToolKitBasePrefabPoolManager.PrefabType.PT_AUDIO, mb_vClip);
            mb_vClip = null;
        }
        if (mb_vSource != null)
        {
            mb_vSource.Stop();
            // Its own object is destroyed outright, while on a caller's object only the added
            // AudioSource component is removed.
            if (mb_bNeedDestroyOb)
            {
                UnityEngine.Object.DestroyImmediate(((Component)mb_vSource).gameObject);
            }
            else
            {
                UnityEngine.Object.Destroy(mb_vSource);
            }
            mb_vSource = null;
        }
    }
    public string AudioResName
    {
        get { return mb_vAudioResName; }
    }
    public AudioClip Clip
    {
        get { return mb_vClip; }
    }
    public float EndTime
    {
        get { return mb_fEndTime; }
    }
}

/// <summary>
/// Holds the sounds of one channel type, up to a fixed capacity.
/// </summary>
public class ToolKitBaseAudioChannel
{
    private ToolKitBaseAudioManager.AudioChannelType mb_eChannelType;
    /// <summary>
    /// When the channel is full, true lets a new sound replace an existing one; false makes Play
    /// ignore the request.
    /// </summary>
    private bool mb_bInterruptible = false;
    private int mb_iCapacity = 1;
    private List<ToolKitBaseAudio> mb_vAudioList = new List<ToolKitBaseAudio>();
    /// <summary>
    /// Scratch list reused by Update, so that sounds are not removed from the live list while it is
    /// being read.
    /// </summary>
    private List<ToolKitBaseAudio> mb_vAudioTempList = new List<ToolKitBaseAudio>();

    public ToolKitBaseAudioChannel(int capacity, ToolKitBaseAudioManager.AudioChannelType eChannelType)
    {
        this.mb_iCapacity = Mathf.Max(1, capacity);
        this.mb_eChannelType = eChannelType;
    }
    public ToolKitBaseAudioChannel(int capacity, ToolKitBaseAudioManager.AudioChannelType eChannelType , bool interruptible)
        : this(capacity, eChannelType)
    {
        this.mb_bInterruptible = interruptible;
    }

    /// <summary>
    /// Keeps only the sounds whose EndTime is not yet earlier than fCurrentTime, and stops the
    /// rest.
    /// </summary>
    public void Update(float fCurrentTime)
    {
        mb_vAudioTempList.Clear();
        for (int l_index = mb_vAudioList.Count - 1; l_index >= 0; --l_index)
        {
            ToolKitBaseAudio l_tempAudio = mb_vAudioList[l_index];
            if (l_tempAudio.EndTime < fCurrentTime)
            {
                l_tempAudio.Stop();
            }
            else
            {
                mb_vAudioTempList.Add(l_tempAudio);
            }
        }
        mb_vAudioList.Clear();
        foreach (ToolKitBaseAudio l_tempAudio in mb_vAudioTempList)
        {
            mb_vAudioList.Add(l_tempAudio);
        }
    }

    /// <summary>
    /// Returns the length of one pass of the clip, not multiplied by loop. It returns 0 for an
    /// empty name, a clip that failed to load, or a full channel that cannot be interrupted.
    /// </summary>
    public float Play(string audioName, float volume, int loop, GameObject ob = null)
    {
        if (string.IsNullOrEmpty(audioName))
        {
            return 0.0f;
        }
        float length = 0.0f;
        if (mb_vAudioList.Count < mb_iCapacity)
        {
            length = this._createAudio(audioName, volume, loop, mb_eChannelType, ob);
        }
        else if (mb_bInterruptible)
        {
            // A full interruptible channel stops and drops the entry at index 0 to make room.
            ToolKitBaseAudio l_oldestAudio = mb_vAudioList[0];
            l_oldestAudio.Stop();
            mb_vAudioList.Remove(l_oldestAudio);
            length = this._createAudio(audioName, volume, loop, mb_eChannelType, ob);
        }
        return length;
    }

    public void Stop()
    {
        for (int l_index = 0; l_index < mb_vAudioList.Count; ++l_index)
        {
            ToolKitBaseAudio l_tempAudio = mb_vAudioList[l_index];
            l_tempAudio.Stop();
        }
        mb_vAudioList.Clear();
    }

    private float _createAudio(string audioName, float volume, int loop, ToolKitBaseAudioManager.AudioChannelType eChannelType, UnityEngine.GameObject ob = null)
    {
        ToolKitBaseAudio l_newAudio = new ToolKitBaseAudio(audioName, volume, loop, eChannelType, ob);
        mb_vAudioList.Add(l_newAudio);
        // Start time comes from the time manager's system time, so Update must be given values
        // from the same clock.
        l_newAudio.Play(ToolKitBaseTimeManager.Instance.GetSystemTime());
        return (l_newAudio.Clip != null) ? l_newAudio.Clip.length : 0.0f;
    }
}
