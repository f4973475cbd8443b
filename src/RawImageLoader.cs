using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Shows a remote image in a RawImage, looking in three places in turn: an in-memory dictionary
/// shared by every instance, then a PNG file in persistentDataPath named from the URL, then a WWW
/// download. Update polls the download. On success it writes the texture to both caches and
/// displays it. The processing object is shown while loading and hidden once a texture is applied.
/// </summary>
[RequireComponent(typeof(RawImage))]
public class RawImageLoader : MonoBehaviour {
	private const string CACHE_FILENAME_PREFIX = "raw-image-loader-";
	public bool setNativeSizeAfterLoading;
	private WWW imageRequest;
	/// <summary>
	/// Static, so a URL downloaded by one loader is reused by every other loader in the process.
	/// </summary>
	private static Dictionary<string, Texture2D> cache = new Dictionary<string, Texture2D>();
	private float requestTime = 0;
	public GameObject processing;
	private RawImage image;
	
	void Awake() {
		image = GetComponent("RawImage") as RawImage;
	}

	// Hash url string to file name
	static string hashMD5(string str) { 
		// The 16-byte MD5 digest becomes 32 uppercase hex characters, which gives a fixed-length
		// file name for any URL.
		System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
		byte[] bytes = System.Text.Encoding.ASCII.GetBytes(str);  
		byte[] hash = md5.ComputeHash(bytes);  
		System.Text.StringBuilder sb = new System.Text.StringBuilder();  
		for (int i = 0; i < hash.Length; i++) { 
			sb.Append(hash[i].ToString("X2"));  
		}  
		return sb.ToString();  
	}  

	static string GetFileNameFromUrl(string url) {
		return CACHE_FILENAME_PREFIX + hashMD5(url);
	}

	// Clear all files in device with CACHE_FILENAME_PREFIX
	// Warning: This function access persistance data path in local directory so it might be slow if
	// there are several files in the disk.
	public static void ClearCache() {
		cache.Clear();

		string dirPath = UnityEngine.Application.persistentDataPath;
		if (!string.IsNullOrEmpty(dirPath)) {
			string[] files = System.IO.Directory.GetFiles(dirPath);

			foreach (string file in files) {
				// Only files carrying the prefix are deleted, so other data in persistentDataPath
				// is kept. A failed delete is logged and the loop goes on with the rest.
				if (System.IO.Path.GetFileName(file).StartsWith(CACHE_FILENAME_PREFIX)) {
					try { System.IO.File.Delete(file); }
					catch (System.Exception e) {
						UnityEngine.Debug.LogError("Exception deleting file " + file + ": " + e.ToString());
					}
				}
			}
		}
	}

	static void WriteToFileCache(Texture2D texture, string url) {
		string dirPath = UnityEngine.Application.persistentDataPath;
		if (!string.IsNullOrEmpty(dirPath)) {
			string fileName = GetFileNameFromUrl(url);
			dirPath = System.IO.Path.Combine(dirPath, fileName);
			// An existing file is never overwritten, so the first copy written for a URL is the
			// one kept.
			if (!System.IO.File.Exists(dirPath)) {
				byte[] bytes = texture.EncodeToPNG();
				System.IO.File.WriteAllBytes (dirPath, bytes);
			}
		}
	}

	static Texture2D LoadFromFileCache(string url) {
		string dirPath = UnityEngine.Application.persistentDataPath;
		if (!string.IsNullOrEmpty(dirPath)) {
			string fileName = GetFileNameFromUrl(url);
			dirPath = System.IO.Path.Combine(dirPath, fileName);
			if (System.IO.File.Exists(dirPath)) {
				byte[] bytes = System.IO.File.ReadAllBytes(dirPath);
				Texture2D texture = new Texture2D(4, 4); // width and height will be overriden after loading
				texture.LoadImage(bytes);
				return texture;
			}
		}
		return null;
	}

	public void LoadFromUrl(string url) {
		requestTime = 0;
		processing.SetActive(true);
		// Disposing any pending request first means only the latest URL can finish and replace the
		// image.
		if (imageRequest != null) {
			imageRequest.Dispose();
			imageRequest = null;
		}
		if (cache.ContainsKey(url)) {
			UpdateImage(cache[url]);
		} else {
			// If there's no texture in memory cache, then tries to load from file system
			Texture2D texture = LoadFromFileCache(url);
			if (texture) {
				UpdateImage(texture);
			} else {
				// Only a miss in both caches starts a network request. Update then picks up the
				// result.
				imageRequest = new WWW(url);
			}
		}
	}

	private void UpdateImage(Texture2D tex) {
		// Nothing is applied if Awake found no RawImage, and in that case the processing object
		// stays visible.
		if (image) {
			image.texture = tex;
			processing.SetActive(false);
			
			if (setNativeSizeAfterLoading) {
				image.SetNativeSize();
			}
		}
	}

	public void Update() {
		requestTime += Time.unscaledDeltaTime;
		
		// A finished request is always disposed and cleared, whether it succeeded or failed, so it
		// is handled only once. On error nothing is cached and the current image stays.
		if (imageRequest != null && imageRequest.isDone) {
			if (string.IsNullOrEmpty(imageRequest.error)) {
				Texture2D texture = imageRequest.texture;
				if (texture) {
					// Write to file cache
					WriteToFileCache(texture, imageRequest.url);
					// Keep in memory cache
					cache[imageRequest.url] = texture;
					UpdateImage(texture);
				}
			} else {
				Debug.LogError("Image download from " + imageRequest.url + " failed with error: " + imageRequest.error);
			}
			imageRequest.Dispose();
			imageRequest = null;
		}
	}
}
