/*
 * Thin wrappers over Resources and WWW loading. ResManage is a singleton that instantiates prefabs
 * and fetches audio clips, keeping them in static caches keyed by name. ResPath holds the folder
 * names that ResManage and AssetQuene put in front of resource paths. MathHelper supplies the
 * angle helpers used to place sprites on a circle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Load
{

	public delegate void WWWCallBack(WWW www, string title);

	public static T LoadObjectFromRes<T>(string allPath) where T : Object
	{
		return Resources.Load(allPath, typeof(T)) as T;
	}
	
	public static T[] LoadObjectsFromRes<T>(string allPath) where T : Object
	{
		return Resources.LoadAll(allPath, typeof(T)) as T[];
	}
	
	public static void UnLoadObjectFromRes<T>(T value) where T : Object
	{
		Resources.UnloadAsset(value);
	}
	
	public static void UnLoadGameObjectFromRes(Object obj)
	{
		Resources.UnloadAsset(obj);
	}
	
	/// <summary>
	/// Polls once per fixed update until the request finishes, then passes the WWW and title to
	/// callBack without checking the result. It must run as a coroutine.
	/// </summary>
	public static IEnumerator LoadLocalFileFromAsset (string dir, string fileName, string title, WWWCallBack callBack)
	{	
		WWW www = new  WWW ("file://" + dir + "/" + fileName);
		while (!www.isDone) {
			yield return new WaitForFixedUpdate ();
		}
		callBack (www, title);
	}	
	
	public static IEnumerator LoadFileFromInternet (string url, string title, WWWCallBack callBack)
	{	
		WWW www = new  WWW (url);
		while (!www.isDone) {
			
			yield return new WaitForFixedUpdate ();
		}
		callBack (www, title);
	}

}

// 用于外部访问
public class ResManage  
{
    private static ResManage _inst;
	private ResManage(){
	}

    private static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    private static Dictionary<string, AudioClip> audioClips = new Dictionary<string, AudioClip>();
    
    public static ResManage getIns()
    {
        if (_inst == null)
        {
            _inst = new ResManage();
        }
        return _inst;
    }
    
    /// <summary>
    /// Renames the clone to the prefab name, which drops Unity's "(Clone)" suffix. Returns null
    /// when the prefab can't be loaded.
    /// </summary>
    public GameObject InstantiateObj ( string name , string dir, bool isCache = true) {
		
		GameObject r  = GetPrefab (name, dir, isCache);
		if (r) {
			r = Object.Instantiate (r) as GameObject;
			r.name = name;
			return r;
		}
		return null;
	}
	
	/// <summary>
	/// The cache is keyed by prefab name alone, so the same name in two folders resolves to
	/// whichever one was cached first.
	/// </summary>
	private GameObject GetPrefab (string prefabName, string dir, bool isCache) {
		if (isCache == false) {
			return LoadPrefab (prefabName, dir,isCache);
		}
		if (prefabs.ContainsKey (prefabName)) {
			return prefabs[prefabName];
		}
		return LoadPrefab (prefabName, dir, isCache);
	}
	
	/// <summary>
	/// This is reached only on a cache miss or when isCache is false, so Add never sees a key that
	/// is already present.
	/// </summary>
	private GameObject LoadPrefab (string prefabName, string dir, bool isCache) {
		GameObject prefab = Load.LoadObjectFromRes<GameObject> (ResPath.DIR_PREFABS + "/" + dir + "/" + prefabName);
		if (prefab != null) {
			if (isCache) {
				prefabs.Add (prefabName, prefab);
			}
			return prefab;
		}
		Debug.LogError (" unLoad " + ResPath.DIR_PREFABS + "/" + dir + "/"+ prefabName + " (type: GameObject)"); 
		return null;
	}
	
	private AudioClip LoadAudioClip (string clipName, string dir, bool isCache) {
		// A null dir stays null, and string concatenation treats it as empty, giving
		// Sounds/<clipName>.
		if (dir != null) {
			dir = dir + "/";
		}
		AudioClip clip = Load.LoadObjectFromRes<AudioClip> (ResPath.DIR_SOUNDS + "/" + dir + clipName);
		if (clip != null) {
			return clip;
		}		
		Debug.LogError (" unLoad " + clipName + " (type: AudioClip)");
		return null;
	}
	
	/// <summary>
	/// Checks the cache even when isCache is false; isCache only decides whether a fresh load gets
	/// stored.
	/// </summary>
	public AudioClip GetAudioClip (string clipName, string dir, bool isCache ) {
		if (audioClips.ContainsKey (clipName)) {
			return audioClips[clipName];
		}
		AudioClip clip = LoadAudioClip (clipName, dir, isCache);
		if (clip != null && isCache) {
			audioClips.Add (clipName, clip);
		}
		return clip;
	}
}

/// <summary>
/// Root folder names under Resources on which load paths are built.
/// </summary>
public class ResPath
{

	public const string DIR_PREFABS = "Prefabs";
	
	public const string DIR_SOUNDS = "Sounds";
	
	public const string DIR_MATERIAL = "Materials";
	
	public const string DIR_TEXTURES = "Textures";
}

public class MathHelper
{
	
	
	/**返回两点之间的旋转角度**/
	public static float getRotation (Vector3 p0, Vector3 p1)
	{
		// Atan2 gets the y difference first, so 0 degrees points along +x.
		float dx = p1.x - p0.x;
		float dy = p1.y - p0.y;
		float r = Mathf.Atan2 (dy, dx);
		// The result is in degrees from -180 to 180; for example p0 (0,0) and p1 (0,-1) give -90,
		// straight down.
		float degrees = r*180/Mathf.PI;
		return degrees;
	}
	
	
	
	/**返回以某点为圆心、按半径和角度计算出的位置**/
	public static Vector3 getRotationPositionByDegree (Vector3 p0, float r, float degrees, float cz)
	{		
		// Subtracting places the point opposite the angle's direction, which reverses getRotation
		// measured from the sprite to the centre: p0 (0,0), r 1.6 and -90 degrees give (0, 1.6),
		// directly above.
		float cx = p0.x - r * Mathf.Cos (degrees * Mathf.PI / 180);
		float cy = p0.y - r * Mathf.Sin (degrees * Mathf.PI / 180);
		return new Vector3 (cx, cy, cz);
	}

}
