using System.Collections;
using System.IO;
using System.IO.Compression;
using UnityEngine;

/// <summary>
/// Downloads, caches and loads the files that do not ship with the game: the cross-promotion bundle
/// and JSON, and the levels past 2. One check runs at a time; checkingDone is false while it runs.
/// Kept across scenes, on the object tagged "AssetsController".
/// </summary>
public class AssetsController : MonoBehaviour {

	public static AssetsController Instance;

	[HideInInspector]
	public bool checkingDone = true;

	[HideInInspector]
	public float downloadingProgress, decompressionProgress, loadingProgress;

	private AssetBundle crossPromoBundle, sceneBundle;

	private const int decompressionChunk = 1024;

	void Awake () {
		if (Instance) { DestroyImmediate (gameObject); return; }
		DontDestroyOnLoad (gameObject);
		Instance = this;
	}

	public bool GetCheckingDone () {
		return checkingDone;
	}

	public AssetBundle getAssetBundle () {
		return crossPromoBundle;
	}

	/// <summary>
	/// Downloads the file when it is not cached, or when the server's version is known and differs
	/// from the stored one; a good download is cached and its version stored. downloadingProgress
	/// is exactly 1 when this stage ends, whatever happened. With load, the bundle is then loaded
	/// (a level is decompressed first).
	/// </summary>
	public IEnumerator CheckAsset (bool load, Enums.TypeOfFilesForDownload type, int level = 0) {
		checkingDone = false;
		downloadingProgress = 0;
		decompressionProgress = 0;
		loadingProgress = 0;

		while (!GeneralSettings.versionsFileDownloaded) {
			yield return null;
		}

		string url, versionKey;
		char versionFromNet;
		if (type == Enums.TypeOfFilesForDownload.CROSSPROMO_AB) {
			url = GeneralSettings.assetBundleCrossPromo;
			versionKey = "CurrentCrossPromoVersion";
			versionFromNet = GeneralSettings.crossPromoVersionFromNet;
		} else if (type == Enums.TypeOfFilesForDownload.CROSSPROMO_JSON) {
			url = GeneralSettings.crossPromoJsonURL;
			versionKey = "CurrentCrossPromoJSONVersion";
			versionFromNet = GeneralSettings.crossPromoJSONVersionFromNet;
		} else {
			url = GeneralSettings.levelDownloadURL + level;
			versionKey = "CurrentScenesVersion";
			versionFromNet = GeneralSettings.scenesVersionFromNet;
		}
		string path = CachePath (type, level);

		bool cached = File.Exists (path);
		if (!cached || (versionFromNet != '*' && PlayerPrefs.GetString (versionKey, "0") [0] != versionFromNet)) {
			WWW www = new WWW (url);
			while (!www.isDone) {
				downloadingProgress = www.progress;
				yield return null;
			}
			if (www.error == null) {
				Directory.CreateDirectory (Path.GetDirectoryName (path));
				File.WriteAllBytes (path, www.bytes);
				cached = true;
				if (versionFromNet != '*') {
					PlayerPrefs.SetString (versionKey, versionFromNet.ToString ());
					PlayerPrefs.Save ();
				}
			}
			www.Dispose ();
		}
		downloadingProgress = 1;

		if (type == Enums.TypeOfFilesForDownload.SCENE && !cached) {
			// Decompression never starts, so the loading screen's stall check takes the player back.
			FindObjectOfType<LoadingController> ().TurnOnNetText ();
		} else if (load && type == Enums.TypeOfFilesForDownload.CROSSPROMO_AB && crossPromoBundle == null) {
			crossPromoBundle = AssetBundle.LoadFromFile (path);
		} else if (load && type == Enums.TypeOfFilesForDownload.SCENE) {
			string decompressed = Application.temporaryCachePath + "/ScenesDecompressed/" + Path.GetFileName (path);
			Directory.CreateDirectory (Path.GetDirectoryName (decompressed));
			using (FileStream compressed = File.OpenRead (path))
			using (GZipStream unzip = new GZipStream (compressed, CompressionMode.Decompress))
			using (FileStream output = File.Create (decompressed)) {
				// A gzip file ends with the decompressed size in four bytes.
				byte[] buffer = new byte[decompressionChunk];
				compressed.Seek (-4, SeekOrigin.End);
				compressed.ReadExactly (buffer, 0, 4);
				float size = System.BitConverter.ToUInt32 (buffer, 0);
				compressed.Seek (0, SeekOrigin.Begin);
				int read;
				while ((read = unzip.Read (buffer, 0, buffer.Length)) > 0) {
					output.Write (buffer, 0, read);
					decompressionProgress = 100f * output.Length / size;
					yield return null;
				}
			}
			decompressionProgress = 100;
			yield return null;
			UnloadSceneAssetBundle ();
			sceneBundle = AssetBundle.LoadFromFile (decompressed);
			loadingProgress = 1;
		}
		checkingDone = true;
	}

	/// <summary>
	/// The cross promotion is kept in persistentDataPath; a level in ScenesCompressed, under a name
	/// holding "Level N" as LoadingController.DeleteLevel expects.
	/// </summary>
	private string CachePath (Enums.TypeOfFilesForDownload type, int level) {
		if (type == Enums.TypeOfFilesForDownload.CROSSPROMO_AB) {
			return Application.persistentDataPath + "/" + Path.GetFileName (GeneralSettings.assetBundleCrossPromo);
		} else if (type == Enums.TypeOfFilesForDownload.CROSSPROMO_JSON) {
			return Application.persistentDataPath + "/" + Path.GetFileName (GeneralSettings.crossPromoJsonURL);
		}
		return Application.temporaryCachePath + "/ScenesCompressed/Level " + level;
	}

	/// <summary>
	/// The cached JSON's text, or "false" when there is none.
	/// </summary>
	public string GetJSONFileAsString (Enums.TypeOfFilesForDownload type) {
		string path = CachePath (type, 0);
		return File.Exists (path) ? File.ReadAllText (path) : "false";
	}

	public bool CheckIfCrosspromoCashed () {
		return File.Exists (CachePath (Enums.TypeOfFilesForDownload.CROSSPROMO_AB, 0)) && File.Exists (CachePath (Enums.TypeOfFilesForDownload.CROSSPROMO_JSON, 0));
	}

	public void UnloadSceneAssetBundle () {
		if (sceneBundle != null) {
			sceneBundle.Unload (true);
			sceneBundle = null;
		}
	}
}
