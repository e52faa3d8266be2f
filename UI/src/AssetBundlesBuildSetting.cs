/*
 * Holds asset bundle build options as a ScriptableObject. GetSettingInEditor returns the static
 * Instance, which only this class can assign.
 */
using UnityEngine;
using System.IO;


public class AssetBundlesBuildSetting : ScriptableObject
{
	/// <summary>
	/// Project asset path where the settings object is stored.
	/// </summary>
	public const string Path = "Assets/Editor/AssetBundlesBuildSetting.asset";
	public string outputPath;
	public bool forceRebuild;
	public bool clearFiles;
	public bool useChunkBasedCompression;
	public bool useCacheServer;
	public string cacheServerHost;
	public ushort cacheServerPort;
	public bool useBundleInEditor;
	public bool copyToRemoteDir;
	public string remoteDir;

	public static AssetBundlesBuildSetting Instance { get; private set; }

	public static AssetBundlesBuildSetting GetSettingInEditor ()
	{
		return Instance;
	}
}
