/*
 * Holds game-wide statics in Global and the ResourceManager singleton. The singleton owns three
 * AssetQuene caches, for sounds, dialogs and scene prefabs, plus a TextQuene for config text.
 * AssetQuene loads from Resources under the ResPath folders and keeps prefabs and textures per
 * instance in dictionaries keyed by name, while audio clips go in one static dictionary. Function
 * is the parameterless callback type shared by the timers and animations.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class Global
{
	public static int catNumber;
	
	public static int rulerHeight = 0;
	
	public static float getScreenWidth() {
		// World width of a view 20 units tall, scaled by aspect ratio: 1920x1080 gives about
		// 35.56.
		return 20f *Screen.width/Screen.height;	
	}
	
	public static float getScreenHeight() {
		return 20;	
	}
	
	public static bool gamePause;
	
	public static bool loadLocalConfig;
}

/**
 * 资源管理，负责关卡资源的预加载
 **/
public class ResourceManager
{
	private static ResourceManager _instance;
	
	private AssetQuene _soundQuene;
	
	private AssetQuene _dialogQuene;
	
	private AssetQuene _sceneQuene;
	
	private TextQuene _configQueue;
		
	
	private ResourceManager ()
	{
		_soundQuene = new AssetQuene ();
		_dialogQuene = new AssetQuene ();
		_configQueue = new TextQuene ();
		_sceneQuene = new AssetQuene();
	}	
	
	
	public static ResourceManager getIns ()
	{
		if (_instance == null) {
			_instance = new ResourceManager ();
		}
		return _instance;
	}
	
	public AssetQuene soundQuene{
		get { return _soundQuene;}
	}
	
	public AssetQuene sceneQuene {
		get { return _sceneQuene;}
	}
	public AssetQuene dialogQuene
	{
		get {return _dialogQuene;}
	}
	
	public TextQuene configQueue
	{
		get { return _configQueue; }
	}
	
}

public class AssetQuene
{
	private Dictionary<string,Object> _prefabs;
	
	private Dictionary<string,Texture> _textures;
	
	private Dictionary<string,Texture2D> _texture2D;
	
	private static Dictionary<string,AudioClip> _audioClips;
	
	public AssetQuene ()
	{
		_prefabs = new Dictionary<string,Object> ();
		_textures = new Dictionary<string,Texture> ();
		_texture2D = new Dictionary<string,Texture2D>();
		// _audioClips is static and shared by every queue, so each new AssetQuene replaces it with
		// an empty dictionary and drops the clips cached earlier.
		_audioClips = new Dictionary<string, AudioClip> ();
	}
	
	public void init ()
	{
		
	}
	
	/// <summary>
	/// Audio clips are not cleared; UnloadUnusedAssets then frees assets that nothing else still
	/// references.
	/// </summary>
	public void destroy ()
	{
		_prefabs.Clear ();
		_textures.Clear ();
		_texture2D.Clear();
		Resources.UnloadUnusedAssets ();
	}

	public GameObject InstantiateObj (string name, string dir, bool isCache =true)
	{
		GameObject r = GetPrefab (name, dir, isCache);
		if (r) {
			return Object.Instantiate (r) as GameObject;
		}
		return null;
	}
	
	/// <summary>
	/// assetUrl is a path below Prefabs, such as Scene2/Mao_yun, and also serves as the cache key.
	/// </summary>
	public GameObject InstantiateObj (string assetUrl, bool isCache =true)
	{
		GameObject r = GetPrefab (assetUrl, isCache);
		if (r) {
			return Object.Instantiate (r) as GameObject;
		}
		return null;
	}
	
	/// <summary>
	/// With isCache false, the prefab is always reloaded and never stored.
	/// </summary>
	private GameObject GetPrefab (string assetUrl, bool isCache)
	{
		if (isCache == false) {
			return LoadPrefab (assetUrl, isCache);
		}
		if (_prefabs.ContainsKey (assetUrl)) {
			return _prefabs[assetUrl] as GameObject;
		}
		return LoadPrefab (assetUrl, isCache);
	}
	
	private GameObject LoadPrefab (string assetUrl, bool isCache)
	{
		Object prefab = Load.LoadObjectFromRes<Object> (ResPath.DIR_PREFABS + "/" + assetUrl);
		if (prefab != null) {
			if (isCache) {
				_prefabs.Add (assetUrl, prefab);
			}
			return prefab as GameObject;
		}
		Debug.LogError (" unLoad " + ResPath.DIR_PREFABS + "/" + assetUrl + " (type: GameObject)"); 
		return null;
	}

	public AudioClip GetAudioClip (string clipName, string dir, bool isCache)
	{
		if (_audioClips.ContainsKey (clipName)) {
			return _audioClips[clipName];
		}
		AudioClip clip = LoadAudioClip (clipName, dir,isCache);
		if (clip != null && isCache) {
			_audioClips.Add (clipName, clip);
		}
		return clip;
	}
	
	
	public Texture getTexture ( string name,string dir = "") {
		if (_textures.ContainsKey (name)) {
			return _textures [name];
		}		
		// dir is put in front with no separator, so a non-empty dir must end with a slash. The
		// cache key is name alone.
		Texture texture = Load.LoadObjectFromRes<Texture> (ResPath.DIR_TEXTURES + "/" + dir + name);
		if (texture != null) {
			_textures [name] = texture;
			return _textures [name];
		}
		Debug.LogError ("unload " + ResPath.DIR_TEXTURES + "/"+dir + name + " type:texture");
		return null;
	}
	
		public Texture2D getTexture2D ( string name,string dir) {
		if (_texture2D.ContainsKey (name)) {
			return _texture2D [name];
		}		
		Texture2D texture = Load.LoadObjectFromRes<Texture2D> (ResPath.DIR_TEXTURES + "/" + dir + name);
		if (texture != null) {
			_texture2D [name] = texture;
			return _texture2D [name];
		}
		Debug.LogError ("unload " + ResPath.DIR_TEXTURES + "/"+dir + name + " type:texture");
		return null;
	}

	private AudioClip LoadAudioClip (string clipName, string dir, bool isCache)
	{
		if (dir != null) {
			// A null dir stays null and concatenates as empty.
			dir = dir + "/";
		}
		AudioClip clip = Load.LoadObjectFromRes<AudioClip> (ResPath.DIR_SOUNDS + "/" + dir + clipName);
		if (clip != null) {
			return clip;
		}		
		Debug.LogError (" unLoad " + ResPath.DIR_SOUNDS + "/" + dir + clipName + " (type: AudioClip)");
		return null;
	}
	
	/// <summary>
	/// Keyed by prefab name without dir, sharing _prefabs with the overload keyed by path.
	/// </summary>
	private GameObject GetPrefab (string prefabName, string dir, bool isCache)
	{
		if (isCache == false) {
			return LoadPrefab (prefabName, dir, isCache);
		}
		if (_prefabs.ContainsKey (prefabName)) {
			return _prefabs[prefabName] as GameObject;
		}
		return LoadPrefab (prefabName, dir, isCache);
	}
	
	private GameObject LoadPrefab (string prefabName, string dir, bool isCache)
	{
		Object prefab = Load.LoadObjectFromRes<Object> (ResPath.DIR_PREFABS + "/" + dir + "/" + prefabName);
		if (prefab != null) {
			if (isCache) {
				_prefabs.Add (prefabName, prefab);
			}
			return prefab as GameObject;
		}
		Debug.LogError (" unLoad " + ResPath.DIR_PREFABS + "/" + dir + "/" + prefabName + " (type: GameObject)"); 
		return null;
	}
	
	public void loadAssetPrefab(string prefabName , string dir)
	{
		Object prefab = Load.LoadObjectFromRes<Object> (ResPath.DIR_PREFABS + "/"+dir+"/"+prefabName);
		if (prefab != null) {
			// The indexer overwrites an existing entry instead of throwing, so preloading the same
			// name twice keeps the latest load.
			_prefabs [prefabName] = prefab;
		}
	}
	
	public IEnumerator LoadAllPrefabs (Function callback)
	{
		// Loads everything under Resources/Prefabs synchronously. The array is yielded but not
		// stored in _prefabs, and callback runs when the coroutine resumes.
		Object[] objets = Resources.LoadAll("Prefabs",typeof(Object));
		yield return objets;
		
		callback();
	}

}

/// <summary>
/// Parameterless callback used by SecondClock, TimerManager.onTick and animation completion.
/// </summary>
public delegate void Function ();
