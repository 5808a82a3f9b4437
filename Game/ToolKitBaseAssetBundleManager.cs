/*
 * Serves assets in five categories (GUI, Gfx, Model, Audio, Texture) from .unity3d bundles under
 * persistentDataPath/HotFix, falling back to Resources. The lazily created singleton scans each
 * category folder once in its constructor, keeping the results in static configs. A category uses
 * bundles only when the HotFix root exists and that folder held at least one bundle. A requested
 * path is matched to a bundle by its file name. The bundle is opened on first request and its main
 * asset cached in that config's pool. Any unmatched name goes to Resources.Load with the full
 * path.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class ToolKitBaseAssetBundleManager
{
	#region 内部类
	/// <summary>
	/// One per category folder. mb_vBundleName holds bundle names without extension, and mb_vPool
	/// caches loaded objects by that name. mb_bSwitch becomes true only when TurnSwitch sees at
	/// least one bundle.
	/// </summary>
	public class AssetBundleConfig
	{
		public bool mb_bSwitch = false;
		public string mb_vPath = null;
		
		public List<string> mb_vBundleName = new List<string> ();
		public Dictionary<string, Object> mb_vPool = new Dictionary<string, Object> ();
		
		public AssetBundleConfig(string vPath)
		{
			mb_vPath = vPath;
		}
		
		public void AddBundle(string vName)
		{
			mb_vBundleName.Add(vName);
		}
		
		public void TurnSwitch()
		{
			mb_bSwitch = (mb_vBundleName.Count > 0);
		}
		
		/// <summary>
		/// Names not listed return null so the caller falls back to Resources. "_base" names are
		/// already pooled by InitAssetBundle, so they return their atlas without reopening the
		/// file. Other names open path + name + ".unity3d" once, and the main asset is then served
		/// from the pool.
		/// </summary>
		public Object GetObject(string vName)
		{
			if (mb_vBundleName.Contains(vName))
			{
				if (mb_vPool.ContainsKey(vName))
				{
					return mb_vPool[vName];
				}
				
				AssetBundle bundle = AssetBundle.CreateFromFile(mb_vPath + vName + mb_vAssetBundleExtension);
				mb_vPool.Add(vName, bundle.mainAsset);
				return bundle.mainAsset;
			}
			
			return null;
		}
	}
	#endregion
	#region 成员变量
	/// <summary>
	/// Set only when the HotFix root folder existed at construction. It gates every category load.
	/// </summary>
	private bool mb_bSwitch = false;
	private string mb_vPath;

	private const string mb_vAssetBundleExtension = ".unity3d";
	private static ToolKitBaseAssetBundleManager instance = null;
	/// <summary>
	/// These stay null for categories whose folder was missing, which every load method checks
	/// before use.
	/// </summary>
	private static AssetBundleConfig GUIConfig = null;
	private static AssetBundleConfig GfxConfig = null;
	private static AssetBundleConfig ModelConfig = null;
	private static AssetBundleConfig AudioConfig = null;
	private static AssetBundleConfig TextureConfig = null;
	#endregion
	#region 内部成员函数
	public ToolKitBaseAssetBundleManager()
	{
		mb_vPath = Application.persistentDataPath + "/HotFix";

		if (Directory.Exists(mb_vPath))
		{
			if (Directory.Exists(mb_vPath + "/GUI/"))
			{
				GUIConfig = new AssetBundleConfig(mb_vPath + "/GUI/");
				InitAssetBundle(GUIConfig);
			}

			if (Directory.Exists(mb_vPath + "/Gfx/"))
			{
				GfxConfig = new AssetBundleConfig(mb_vPath + "/Gfx/");
				InitAssetBundle(GfxConfig);
			}

			if (Directory.Exists(mb_vPath + "/Model/"))
			{
				ModelConfig = new AssetBundleConfig(mb_vPath + "/Model/");
				InitAssetBundle(ModelConfig);
			}

			if (Directory.Exists(mb_vPath + "/Audio/"))
			{
				AudioConfig = new AssetBundleConfig(mb_vPath + "/Audio/");
				InitAssetBundle(AudioConfig);
			}

			if (Directory.Exists(mb_vPath + "/Texture/"))
			{
				TextureConfig = new AssetBundleConfig(mb_vPath + "/Texture/");
				InitAssetBundle(TextureConfig);
			}

			// This is set even if no category folder exists. The per-category null and switch
			// checks still guard each load.
			mb_bSwitch = true;
		}
		else
		{
			mb_bSwitch = false;
		}
	}
	#endregion
	
	#region 外部成员函数
	public static ToolKitBaseAssetBundleManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ToolKitBaseAssetBundleManager();
			}
			return instance;
		}
	}

	/// <summary>
	/// Example: "GUI/Panel/Main" looks for bundle "Main" and otherwise loads "GUI/Panel/Main" from
	/// Resources.
	/// </summary>
	public Object LoadGUI(string vPath)
	{
		if (mb_bSwitch && GUIConfig != null && GUIConfig.mb_bSwitch)
		{
			return Load(GUIConfig, vPath);
		}
		else
		{
			return Resources.Load(vPath);
		}
	}

	/// <summary>
	/// Hot-fix atlases come only from the "_base" bundles preloaded at start-up, not from
	/// GetObject's lazy path.
	/// </summary>
	public UIAtlas LoadAtlas(string vPath)
	{
		if (mb_bSwitch && GUIConfig != null && GUIConfig.mb_bSwitch)
		{
			return _loadAtlas(vPath);
		}
		else
		{
			return Resources.Load<UIAtlas>(vPath);
		}
	}

	public Object LoadGfx(string vPath)
	{
		if (mb_bSwitch && GfxConfig != null && GfxConfig.mb_bSwitch)
		{
			return Load(GfxConfig, vPath);
		}
		else
		{
			return Resources.Load(vPath);
		}
	}

	public Object LoadModel(string vPath)
	{
		if (mb_bSwitch && ModelConfig != null && ModelConfig.mb_bSwitch)
		{
			return Load(ModelConfig, vPath);
		}
		else
		{
			return Resources.Load(vPath);
		}
	}

	public Object LoadAudio(string vPath)
	{
		if (mb_bSwitch && AudioConfig != null && AudioConfig.mb_bSwitch)
		{
			return Load(AudioConfig, vPath);
		}
		else
		{
			return Resources.Load(vPath);
		}
	}

	public Object LoadTexture(string vPath)
	{
		if (mb_bSwitch && TextureConfig != null && TextureConfig.mb_bSwitch)
		{
			return Load(TextureConfig, vPath);
		}
		else
		{
			return Resources.Load(vPath);
		}
	}

	/// <summary>
	/// Animations have no bundle category and always come from Resources.
	/// </summary>
	public Object LoadAnimation(string vPath)
	{
		return Resources.Load (vPath);
	}

	/// <summary>
	/// GetFileName keeps any extension, so "Model/Hero" becomes bundle name "Hero". A null result
	/// falls back to Resources with the original full path.
	/// </summary>
	private static Object Load(AssetBundleConfig vConfig, string vPath)
	{
		string name = Path.GetFileName(vPath);
		Object theObject = vConfig.GetObject (name);
		if (null == theObject)
		{
			return Resources.Load(vPath);
		}
		
		return theObject;
	}

	/// <summary>
	/// Example: "GUI/Atlas/Main" becomes "Main_base", the key InitAssetBundle stored. The "as" cast
	/// yields null for a pooled object that isn't a UIAtlas, which falls back to Resources.
	/// </summary>
	private static UIAtlas _loadAtlas(string vPath)
	{
		string name = Path.GetFileNameWithoutExtension(vPath);
		
		UIAtlas theBaseAtlas = GUIConfig.GetObject(name + "_base") as UIAtlas;
		if (null != theBaseAtlas)
		{
			return theBaseAtlas;
		}

		return Resources.Load<UIAtlas>(vPath);
	}

	private void InitAssetBundle(AssetBundleConfig vConfig)
	{
		// Only .unity3d files directly in the folder are listed, and their names without extension
		// become the lookup names.
		string[] files = Directory.GetFiles (vConfig.mb_vPath, "*.unity3d");

		foreach (string file in files)
		{
			string bundleName = Path.GetFileNameWithoutExtension (file);
			vConfig.AddBundle (bundleName);

			// "_base" bundles are opened now. The atlas asset name is the text before the "_base"
			// suffix, e.g. "Main_base" loads "Main".
			if(bundleName.Contains("_base"))
			{
				AssetBundle bundle = AssetBundle.CreateFromFile (file);
				Object baseAssetObj = bundle.Load (bundleName.Substring (0, bundleName.LastIndexOf ("_base")), typeof(UIAtlas));
				vConfig.mb_vPool.Add(bundleName, baseAssetObj);
			}
		}

		// Called after the scan so the config's switch reflects how many bundles were found.
		vConfig.TurnSwitch ();
	}
	#endregion
}
