/*
 * Owns five sound-effect channels and a single background-music AudioSource, reached through a
 * lazily created singleton. Init must run before other calls. It builds the channels, creates the
 * BGM source under the scene's "AudioNode" object (only in play mode), and reads the music and
 * sound switches from PlayerPrefs. BGM clips are taken from ToolKitBasePrefabPoolManager and
 * handed back by CleanBGMSource before a new clip is set. Effect calls go through
 * GetChannelByType, which yields null while effects are off, so Play and Stop do nothing then.
 * Update forwards the current time to all five channels.
 */
using UnityEngine;

public class ToolKitBaseAudioManager
{
	public enum AudioChannelType
	{
		ACT_DEFAULT = 0,
		ACT_SKILL_LOW,
		ACT_SKILL_HIGH,
		ACT_PLAYER_BEATTACK,
		ACT_TUTORIAL,
	}

	protected ToolKitBaseAudioChannel mb_vChannel_Default;
	protected ToolKitBaseAudioChannel mb_vChannel_SkillLow;
	protected ToolKitBaseAudioChannel mb_vChannel_SkillHigh;
	protected ToolKitBaseAudioChannel mb_vChannel_PlayerBeAttack;
	protected ToolKitBaseAudioChannel mb_vChannel_Tutoial;
	
	protected AudioSource mb_vBGM_Source;
	protected float mb_fLastChangeBGMTime = 0f;
	protected int mb_iCurrentBGMSourceID;

	/// <summary>
	/// Both switches start false and are overwritten by InitDefaultSetting at the end of Init.
	/// </summary>
	bool mb_bBGMEnable = false;
	bool mb_bEffectAudioEnable = false;
	public GameObject mb_vAudioNode = null;
	private static ToolKitBaseAudioManager instance = null;

	/// <summary>
	/// Private, so Instance is the only way to obtain the manager.
	/// </summary>
	private ToolKitBaseAudioManager() {}

	public static ToolKitBaseAudioManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ToolKitBaseAudioManager();
			}
			return instance;
		}
	}

	public void Init()
	{
		mb_vChannel_Default = new ToolKitBaseAudioChannel(10, AudioChannelType.ACT_DEFAULT);
		mb_vChannel_SkillLow = new ToolKitBaseAudioChannel(30, AudioChannelType.ACT_SKILL_LOW);
		mb_vChannel_SkillHigh = new ToolKitBaseAudioChannel(40, AudioChannelType.ACT_SKILL_HIGH);
		mb_vChannel_PlayerBeAttack = new ToolKitBaseAudioChannel(5, AudioChannelType.ACT_PLAYER_BEATTACK);
		mb_vChannel_Tutoial = new ToolKitBaseAudioChannel(1, AudioChannelType.ACT_TUTORIAL);

		// Every BGM method reads mb_vBGM_Source, which is only created here, so those methods need
		// Init to have run in play mode.
		if (Application.isPlaying)
		{
			// The scene must contain an active object named "AudioNode" to parent the BGM source.
			mb_vAudioNode = GameObject.Find ("AudioNode");
			
			GameObject vObjSource = new GameObject();
			vObjSource.name = "BGM_Source";
			vObjSource.transform.parent = mb_vAudioNode.transform;
			this.mb_vBGM_Source = vObjSource.AddComponent<AudioSource>();
			this.mb_vBGM_Source.volume = 0.45f;
			this.mb_vBGM_Source.playOnAwake = false;
			this.mb_vBGM_Source.loop = true;
		}
		
		InitDefaultSetting();
	}
	
	/// <summary>
	/// Cleaning first returns the previous clip to the pool before replacing it. The clip is
	/// assigned even while music is off, so a later ChangeBGMStatus(true) can start it.
	/// </summary>
	public void PlayBGM(string vBGM)
	{
		CleanBGMSource();
		
		AudioClip clipBGM = ToolKitBasePrefabPoolManager.Instance.Alloc(ToolKitBasePrefabPoolManager.PrefabType.PT_AUDIO, vBGM) as AudioClip;
		this.mb_vBGM_Source.clip = clipBGM;
		
		if (this.mb_bBGMEnable)
		{
			StartBGMSource();
		}
	}
	
	/// <summary>
	/// Returns the new clip's length in seconds, or 0 when no clip was set. The clip is loaded even
	/// while music is off.
	/// </summary>
	public float LoadLogicData(int iSceneResID,ToolKitBaseHelper.BGMType eType)
	{
		CleanBGMSource();
		
		float vReturn = RenewBGMSource(iSceneResID,eType);

		if (this.mb_bBGMEnable)
		{
			StartBGMSource();
		}

		return vReturn;
	}

	public void Update(float fCurrentTime)
	{
		mb_vChannel_Default.Update(fCurrentTime);
		mb_vChannel_SkillLow.Update(fCurrentTime);
		mb_vChannel_SkillHigh.Update(fCurrentTime);
		mb_vChannel_PlayerBeAttack.Update(fCurrentTime);
		mb_vChannel_Tutoial.Update(fCurrentTime);
	}

	/// <summary>
	/// Returns the channel's result, or 0 when effects are disabled and no channel is given.
	/// </summary>
	public float Play(AudioChannelType eChannelType, string resName, float volume = 1f, int loop = 1, GameObject ob = null)
	{
		ToolKitBaseAudioChannel vChannel = GetChannelByType(eChannelType);
		
		if (null != vChannel)
			return vChannel.Play(resName, volume, loop, ob);
		else
			return 0f;
	}

	/// <summary>
	/// Uses the field directly, so this plays even while the effect switch is off.
	/// </summary>
	public void ForcePlayDefaultChannel(string resName, float volume, int loop)
	{
		mb_vChannel_Default.Play(resName, volume, loop);
	}

	public void Stop(AudioChannelType eChannelType)
	{
		ToolKitBaseAudioChannel vChannel = GetChannelByType(eChannelType);
		
		if (null != vChannel)
			vChannel.Stop();
	}

	public void Exit()
	{
		StopBGM();
		StopAll();
	}
	
	public void StopBGM()
	{
		if (null != this.mb_vBGM_Source.clip)
		{
			mb_vBGM_Source.Stop();
		}
	}

	public void StopAll()
	{
		if (mb_vChannel_Default != null)
			mb_vChannel_Default.Stop();
		if (mb_vChannel_SkillLow != null)
			mb_vChannel_SkillLow.Stop();
		if (mb_vChannel_SkillHigh != null)
			mb_vChannel_SkillHigh.Stop();
		if (mb_vChannel_PlayerBeAttack != null)
			mb_vChannel_PlayerBeAttack.Stop ();
		if (mb_vChannel_Tutoial != null)
			mb_vChannel_Tutoial.Stop ();
	}

	/// <summary>
	/// With effects disabled, every type yields null. An unlisted type yields null as well.
	/// </summary>
	public ToolKitBaseAudioChannel GetChannelByType(AudioChannelType eChannelType)
	{
		if (mb_bEffectAudioEnable)
		{
			switch (eChannelType)
			{
			case AudioChannelType.ACT_DEFAULT:
				return mb_vChannel_Default;
			case AudioChannelType.ACT_SKILL_LOW:
				return mb_vChannel_SkillLow;
			case AudioChannelType.ACT_SKILL_HIGH:
				return mb_vChannel_SkillHigh;
			case AudioChannelType.ACT_PLAYER_BEATTACK:
				return mb_vChannel_PlayerBeAttack;
			case AudioChannelType.ACT_TUTORIAL:
				return mb_vChannel_Tutoial;
			default:
				return null;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// The new value is kept only in memory here. InitDefaultSetting reads the stored one from
	/// PlayerPrefs on the next Init.
	/// </summary>
	public void ChangeBGMStatus(bool bEnable)
	{
		mb_bBGMEnable = bEnable;
		
		if(!bEnable)
		{
			StopBGMSource();
		}
		else
		{
			StartBGMSource();
		}
	}
	
	/// <summary>
	/// Turning effects back on restarts nothing. Sounds resume with the next Play call.
	/// </summary>
	public void ChangeEffectAudioStatus(bool bEnable)
	{
		mb_bEffectAudioEnable = bEnable;
		
		if(!bEnable)
		{
			StopAll();
		}
	}

	/// <summary>
	/// Stopping first leaves only the new clip on the tutorial channel.
	/// </summary>
	public void PlayTutorialAudio(string resName, float volume, int loop)
	{
		Stop(AudioChannelType.ACT_TUTORIAL);
		Play (AudioChannelType.ACT_TUTORIAL, resName, volume, loop);
	}

	/// <summary>
	/// A missing key means on. A stored 0 means off, and any other value means on.
	/// </summary>
	protected void InitDefaultSetting()
	{
		if (PlayerPrefs.HasKey("MusicSwitch"))
		{
			mb_bBGMEnable = (0 == PlayerPrefs.GetInt("MusicSwitch", 0)) ? false : true;
		}
		else
		{
			mb_bBGMEnable = true;
		}
		
		if (PlayerPrefs.HasKey("SoundSwitch"))
		{
			mb_bEffectAudioEnable = (0 == PlayerPrefs.GetInt("SoundSwitch", 0)) ? false : true;
		}
		else
		{
			mb_bEffectAudioEnable = true;
		}
	}
	
	protected void StopBGMSource()
	{
		if (null != this.mb_vBGM_Source.clip)
		{
			this.mb_vBGM_Source.Stop();
		}
	}
	
	protected void StartBGMSource()
	{
		if (null != this.mb_vBGM_Source.clip)
		{
			this.mb_vBGM_Source.Play();
		}
	}
	
	/// <summary>
	/// Stops playback, returns the clip to the prefab pool, and clears it. Start and Stop then do
	/// nothing until a new clip is assigned.
	/// </summary>
	public void CleanBGMSource()
	{
		if (null != this.mb_vBGM_Source.clip)
		{
			this.mb_vBGM_Source.Stop();
			ToolKitBasePrefabPoolManager.Instance.Dealloc(ToolKitBasePrefabPoolManager.PrefabType.PT_AUDIO, this.mb_vBGM_Source.clip);
			this.mb_vBGM_Source.clip = null;
		}
	}

	/// <summary>
	/// Returns null while effects are disabled. Otherwise it builds a new ToolKitBaseAudio tagged
	/// with the skill-high channel type.
	/// </summary>
	public ToolKitBaseAudio CreateEffectAudio(string vAudioName)
	{
		if (mb_bEffectAudioEnable)
			return new ToolKitBaseAudio(vAudioName, 1.0f, 999, AudioChannelType.ACT_SKILL_HIGH, null);
		else
			return null;
	}

	/// <summary>
	/// Picks the scene entry's field by type: normal uses mb_vBGM and loops, while 60s, add-time
	/// and loading each use their own field without looping. When mb_vBGM is the literal "xx", no
	/// type gets a clip. If the pool returns no clip, the source keeps the null clip set by
	/// CleanBGMSource and 0 is returned.
	/// </summary>
	protected float RenewBGMSource(int iSceneResID, ToolKitBaseHelper.BGMType eType)
	{
		bool vIsLoop = true;

		ConfigSceneList.DataEntry vEntry = ToolKitBaseDBManager.Instance.ConfigInfoSceneList.GetEntryPtr(iSceneResID);

		if (vEntry.mb_vBGM != "xx")
		{
			AudioClip clipBGM = null;
			if (eType == ToolKitBaseHelper.BGMType.BGMT_NORMAL)
			{
				clipBGM = ToolKitBasePrefabPoolManager.Instance.Alloc(ToolKitBasePrefabPoolManager.PrefabType.PT_AUDIO, vEntry.mb_vBGM) as AudioClip;
				vIsLoop = true;
			}
			else if(eType == ToolKitBaseHelper.BGMType.BGMT_60s)
			{
				clipBGM = ToolKitBasePrefabPoolManager.Instance.Alloc(ToolKitBasePrefabPoolManager.PrefabType.PT_AUDIO, vEntry.mb_v60) as AudioClip;
				vIsLoop = false;
			}
			else if (eType == ToolKitBaseHelper.BGMType.BGMT_ADD)
			{
				clipBGM = ToolKitBasePrefabPoolManager.Instance.Alloc(ToolKitBasePrefabPoolManager.PrefabType.PT_AUDIO, vEntry.mb_vAddTime) as AudioClip;
				vIsLoop = false;
			}
			else if (eType == ToolKitBaseHelper.BGMType.BGMT_LOADING)
			{
				clipBGM = ToolKitBasePrefabPoolManager.Instance.Alloc(ToolKitBasePrefabPoolManager.PrefabType.PT_AUDIO, vEntry.mb_vLoading) as AudioClip;
				vIsLoop = false;
			}

			if (null != clipBGM)
			{
				this.mb_vBGM_Source.clip = clipBGM;
				this.mb_vBGM_Source.loop = vIsLoop;
				return clipBGM.length;
			}
		}
		
		return 0f;
	}
}
