/*
 * Caches Facebook friend names and profile pictures. Names come from one friends-list Graph API
 * request; pictures are downloaded per user and size, kept as jpg files and read back from disk
 * later. Per-user records are saved as JSON, while a parallel in-memory dictionary tracks each
 * picture's request state, error count and texture. Getters return "..." or null until the
 * asynchronous work completes, so callers poll on later frames.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System;
using JsonFx.Json;
using Facebook;

public class FacebookCache : LazilyCreatedSceneSingleton<FacebookCache>
{
	/// <summary>
	/// Persisted per-user record; _ProfilePictures maps a "WxH" size key to whether that size's
	/// picture file was written successfully.
	/// </summary>
	[System.Serializable]
	private class ProfileInfo
	{
		public DateTime _TimeOfLastReference;
		public string _FirstName; 
		public string _LastName; 
		public bool _NameValid;
		public Dictionary<string, bool> _ProfilePictures;
		
		public ProfileInfo()
		{
			_TimeOfLastReference = DateTime.UtcNow;
			_NameValid = false;
			_ProfilePictures = new Dictionary<string, bool>();
		}
	}
	
	private enum eNameType
	{
		FIRST_NAME,
		LAST_NAME,
		FULL_NAME
	}
	
	private enum eRequestStatus
	{
		NOT_REQUESTED,
		REQUESTED,
		RECEIVED,
		RECEIVED_LOADING
	}
	
	private class ImageInfo
	{
		public eRequestStatus _Status;
		public int _Width;
		public int _Height;
		public int _ErrorCount;
		public Texture2D _Texture;
		
		public ImageInfo()
		{
			_Status = eRequestStatus.NOT_REQUESTED;
			_Width = 0;
			_Height = 0;
			_ErrorCount = 0;
			_Texture = null;
		}
	}
	
	/// <summary>
	/// A failed picture is re-armed only while its error count is at most this, so after the sixth
	/// failure it is not tried again this session.
	/// </summary>
	const int PICTURE_LOAD_RETRY_COUNT = 5;
	/// <summary>
	/// Compared with TimeSpan.Days, which counts whole days, so a record is refreshed only once it
	/// is at least eight days old.
	/// </summary>
	const int MAX_STORAGE_DURATION = 7; // days
	
	// name request data
	eRequestStatus _nameRequestStatus = eRequestStatus.NOT_REQUESTED;
	
	private Dictionary<string, ProfileInfo> _infoDict;
	private Dictionary<string, Dictionary<string, ImageInfo>> _imageStatusDict;

	private string InfoFileName
	{
		get
		{
			return string.Format("{0}/FacebookCache", Application.persistentDataPath);
		}
	}
	
	private string ImagesDirectory
	{
		get
		{
			return string.Format("{0}/FacebookImages", Application.persistentDataPath);
		}
	}
	
	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(this.gameObject);
			LoadProfileInfo();
		}
		else
		{
			UnityEngine.Object.Destroy(this.gameObject);
			return;
		}
	}
	
	/// <summary>
	/// Rebuilds both dictionaries from the saved JSON, or leaves them empty when there is no file
	/// or it fails to parse; the images directory is created first so later file writes have a
	/// target.
	/// </summary>
	void LoadProfileInfo()
	{
		if (!Directory.Exists(ImagesDirectory))
		{
			Directory.CreateDirectory(ImagesDirectory);	
		}
			
		_infoDict = new Dictionary<string, ProfileInfo>();
		_imageStatusDict = new Dictionary<string, Dictionary<string, ImageInfo>>();
		
		// Expired users are refreshed after the loop because RefreshProfileInfo removes entries
		// from _infoDict, which cannot change while being enumerated.
		List<string> refreshUsers = new List<string>();
		
		if (File.Exists(InfoFileName))
		{
			TextReader reader = new StreamReader(InfoFileName);
			string json = reader.ReadToEnd();
			reader.Close();
			
			JsonReaderSettings settings = new JsonReaderSettings();
			JsonReader jsonReader = new JsonReader(json, settings);
			_infoDict = jsonReader.Deserialize(typeof(Dictionary<string, ProfileInfo>)) as Dictionary<string, ProfileInfo>;
			
			if (_infoDict != null)
			{
				foreach (KeyValuePair<string, ProfileInfo> kvPair in _infoDict)
				{
					string key = kvPair.Key;
					ProfileInfo info = kvPair.Value;
					
					TimeSpan storedFor = DateTime.UtcNow - info._TimeOfLastReference;
					// For example, a record last referenced nine days ago has Days 9, which
					// exceeds 7, so it is refreshed.
					bool shouldRefresh = storedFor.Days > MAX_STORAGE_DURATION;
					if (shouldRefresh)
					{
						refreshUsers.Add(key);
					}
					
					Dictionary<string, ImageInfo> imageInfo = new Dictionary<string, ImageInfo>();
					foreach (KeyValuePair<string, bool> imageStatusPair in info._ProfilePictures)
					{
						ImageInfo i = new ImageInfo();
						// Sizes saved on disk become RECEIVED so the next GetProfilePicture loads
						// the file instead of downloading; failed sizes are fetched again.
						i._Status = imageStatusPair.Value ? eRequestStatus.RECEIVED : eRequestStatus.NOT_REQUESTED;
						i._Texture = null;
						imageInfo[imageStatusPair.Key] = i;
					}
					
					_imageStatusDict[key] = imageInfo;
				}
			}
			else
			{
				Debug.Log("Couldn't deserialise facebook cache info! ");
				_infoDict = new Dictionary<string, ProfileInfo>();
			}
		}
		
		foreach (string refreshUser in refreshUsers)
		{
			RefreshProfileInfo(refreshUser);
		}
	}

	void OnApplicationPause(bool zPaused)
	{
		if (zPaused)
		{
			Save();
		}
	}
	
	/// <summary>
	/// Once the friends list is known, drops every saved user who is not a friend, then overwrites
	/// InfoFileName with the whole of _infoDict as compact JSON.
	/// </summary>
	void Save()
	{
		// remove any dead friends from the saved out profile infos
		if (FriendService.HasFetchedFriends)
		{
			// assume all saved users are not our friend, remove those that are
			List<string> findFriends = new List<string>(_infoDict.Keys);
			
			List<Friend> friends = FriendService.Friends;
			foreach (Friend friend in friends)
			{
				if (findFriends.Contains(friend.facebookId))
				{
					findFriends.Remove(friend.facebookId);
				}
			}
			
			foreach (string notFriend in findFriends)
			{
				RefreshProfileInfo(notFriend);
			}
		}
		
		StringBuilder sb = new StringBuilder();
		JsonWriterSettings settings = new JsonWriterSettings();
		settings.PrettyPrint = false;
		settings.AddTypeConverter(new VectorConverter());
		settings.AddTypeConverter(new ObscuredConverter());
		JsonWriter jsonWriter = new JsonWriter(sb, settings);
		jsonWriter.Write(_infoDict);
		TextWriter writer = new StreamWriter(InfoFileName);
		writer.Write(sb.ToString());
		writer.Close();		
	}

	/// <summary>
	/// Gives a name only after this session's friends request succeeded and the user has a record;
	/// otherwise starts the request when needed and returns the placeholder "...".
	/// </summary>
	public string GetFirstName(string zUserId)
	{
		ProfileInfo info;
		if (_nameRequestStatus == eRequestStatus.RECEIVED && _infoDict.TryGetValue(zUserId, out info))
		{
			return info._FirstName;
		}

		FetchUserNamesIfNeedBe();
		return "...";
	}
	
	/// <summary>
	/// Same gating as GetFirstName; joins first and last name with a single space.
	/// </summary>
	public string GetFullName(string zUserId)
	{
		ProfileInfo info;
		if (_nameRequestStatus == eRequestStatus.RECEIVED && _infoDict.TryGetValue(zUserId, out info))
		{
			return info._FirstName + " " + info._LastName;
		}
		
		FetchUserNamesIfNeedBe();
		return "...";
	}
			
	/// <summary>
	/// Sends the request at most once; the callback resets the status on a malformed reply so a
	/// later getter retries, but leaves it REQUESTED on an error result.
	/// </summary>
	void FetchUserNamesIfNeedBe()
	{
		// only request once
		if (_nameRequestStatus != eRequestStatus.NOT_REQUESTED)
		{
		     return;
		}
		 
		Debug.Log("Fetching Facebook Friend Info");
		FB.API("me/friends?fields=first_name,last_name&limit=2000", Facebook.HttpMethod.GET, FriendInfoCallback);
		_nameRequestStatus = eRequestStatus.REQUESTED;
	}
	
	void FriendInfoCallback(FBResult result)
	{
		if (!string.IsNullOrEmpty(result.Error))
		{
			Debug.LogError("Error getting facebook friend info: " + result.Error);
			return;
		}
				
		Debug.Log("Got Facebook friend info\n" + result.Text);

		// Each failed shape check below resets the status so the next getter call requests again.
		Dictionary<string, object> dict = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
		if (dict == null)
		{
			Debug.Log("Error getting Facebook friend info: deserialized data was not a dictionary");
			_nameRequestStatus = eRequestStatus.NOT_REQUESTED;
			return;
		}
		
		object data;
		if (!dict.TryGetValue("data", out data))
		{
			Debug.Log("Error getting Facebook friend info: deserialized data field 'data' was not found");
			_nameRequestStatus = eRequestStatus.NOT_REQUESTED;
			return;			
		}

		List<object> friends = data as List<object>;
		if (friends == null)
		{
			Debug.Log("Error getting Facebook friend info: deserialized data field 'data' was not a list");
			_nameRequestStatus = eRequestStatus.NOT_REQUESTED;
			return;
		}

		// Entries without a string id are skipped; unknown ids get a new record before their names
		// are stored.
		foreach (Dictionary<string, object> friend in friends)
		{
			// get all the known information
			string uid = friend["id"] as string;
			if (uid == null)
			{
				continue;
			}
			
			ProfileInfo profileInfo;
			if (!_infoDict.TryGetValue(uid, out profileInfo))
			{
				profileInfo = new ProfileInfo();
				_infoDict.Add(uid, profileInfo);
			}
			
			profileInfo._NameValid = true;
			profileInfo._FirstName = (string)friend["first_name"];
			profileInfo._LastName = (string)friend["last_name"];
			Debug.Log("Name received for user : " + uid + " : " + profileInfo._FirstName + " " + profileInfo._LastName);
		}
	
		Debug.Log("Succesfully read complete friends list");
		_nameRequestStatus = eRequestStatus.RECEIVED;
	}
	
	/// <summary>
	/// For example, user "42" at "64x64" maps to ImagesDirectory/42_64x64.jpg.
	/// </summary>
	string GetPictureFilename(string zUserId, string zDimensions)
	{
		return string.Format("{0}/{1}_{2}.jpg", ImagesDirectory, zUserId, zDimensions);
	}
	
	/// <summary>
	/// Ensures record and status entries exist for this size, then acts on its status; it returns a
	/// texture only for a RECEIVED size already in memory, else null.
	/// </summary>
	public Texture2D GetProfilePicture(string zUserId, int zWidth = 64, int zHeight = 64)
	{
		if (!_infoDict.ContainsKey(zUserId))
		{
			ProfileInfo newPI = new ProfileInfo();
			_infoDict[zUserId] = newPI;
		}
		
		if (!_imageStatusDict.ContainsKey(zUserId))
		{
			_imageStatusDict[zUserId] = new Dictionary<string, ImageInfo>();
		}
	
		string dimensions = string.Format("{0}x{1}", zWidth, zHeight);
		if (!_infoDict[zUserId]._ProfilePictures.ContainsKey(dimensions))
		{
			_infoDict[zUserId]._ProfilePictures[dimensions] = false;
			ImageInfo i = new ImageInfo();
			_imageStatusDict[zUserId][dimensions] = i;
		}
		
		string imageURL = string.Empty;
		Texture2D texture = null;
		
		switch (_imageStatusDict[zUserId][dimensions]._Status)
		{
		// New sizes, and sizes reset after a failure, are downloaded from the Graph picture URL
		// and saved to disk.
		case eRequestStatus.NOT_REQUESTED:
		default:
			Debug.Log("Requesting " + dimensions + " profile picture for user : " + zUserId);
			
			_imageStatusDict[zUserId][dimensions]._Status = eRequestStatus.REQUESTED;
			imageURL = string.Format("http://graph.facebook.com/{0}/picture?width={1}&height={2}", zUserId, zWidth, zHeight);
			StartCoroutine(FetchImageFromURL(imageURL, zUserId, zWidth, zHeight, true));
			break;
		case eRequestStatus.REQUESTED:
			break;
		case eRequestStatus.RECEIVED:
			_infoDict[zUserId]._TimeOfLastReference = DateTime.UtcNow;
			
			texture = _imageStatusDict[zUserId][dimensions]._Texture;
			// No texture means the file exists but has not been read this session or was purged,
			// so it is loaded from disk without being saved again; this call still returns null.
			if (texture == null)
			{
				_imageStatusDict[zUserId][dimensions]._Status = eRequestStatus.RECEIVED_LOADING;
				imageURL = string.Format("file://{0}", GetPictureFilename(zUserId, dimensions));
				StartCoroutine(FetchImageFromURL(imageURL, zUserId, zWidth, zHeight, false));
			}
			
			break;
		case eRequestStatus.RECEIVED_LOADING:
			break;
		}
		
		return texture;
	}
	
	/// <summary>
	/// Shared by downloads and disk reads: a failure marks the size as not on disk and may re-arm
	/// it, while success stores the texture as RECEIVED.
	/// </summary>
	IEnumerator FetchImageFromURL(string zURL, string zUserId, int zWidth, int zHeight, bool zSaveFile)
	{
		WWW imageRequest = new WWW(zURL);
		yield return imageRequest;
		
		string dimensions = string.Format("{0}x{1}", zWidth, zHeight);
		
		if (!string.IsNullOrEmpty(imageRequest.error))
		{
			Debug.LogError("Failed to get facebook profile picture for id : " + zUserId + " - " + imageRequest.error);
			// The user may have been removed by RefreshProfileInfo while the request was pending;
			// a failure for such a user is then ignored.
			if (_infoDict.ContainsKey(zUserId))
			{
				_infoDict[zUserId]._ProfilePictures[dimensions] = false;
				_imageStatusDict[zUserId][dimensions]._ErrorCount++;
				if (_imageStatusDict[zUserId][dimensions]._ErrorCount <= PICTURE_LOAD_RETRY_COUNT)
				{
					_imageStatusDict[zUserId][dimensions]._Status = eRequestStatus.NOT_REQUESTED;
				}
			}
			
			yield break;
		}

		// The same holds for a picture that arrived.
		if (!_infoDict.ContainsKey(zUserId))
		{
			yield break;
		}

		Texture2D texture = imageRequest.textureNonReadable;
		texture.wrapMode = TextureWrapMode.Clamp;
		// Rejected only when both sides are smaller than asked; for 64x64, a 50x80 picture is
		// accepted, but 50x50 counts as a failure.
		if (texture.width < zWidth && texture.height < zHeight)
		{
			Debug.LogError("Wrong dimensions for profile picture for id : " + zUserId + " - Wanted " + dimensions + ", Got " + texture.width + "x" + texture.height);
			_infoDict[zUserId]._ProfilePictures[dimensions] = false;
			_imageStatusDict[zUserId][dimensions]._ErrorCount++;
			if (_imageStatusDict[zUserId][dimensions]._ErrorCount <= PICTURE_LOAD_RETRY_COUNT)
			{
				_imageStatusDict[zUserId][dimensions]._Status = eRequestStatus.NOT_REQUESTED;
			}

			yield break;
		}

		// successfully loaded the texture!
		_infoDict[zUserId]._ProfilePictures[dimensions] = true;		
		_imageStatusDict[zUserId][dimensions]._Status = eRequestStatus.RECEIVED;
		_imageStatusDict[zUserId][dimensions]._Width = zWidth;
		_imageStatusDict[zUserId][dimensions]._Height = zHeight;
		_imageStatusDict[zUserId][dimensions]._Texture = texture;
		
		if (zSaveFile)
		{
			string filename = GetPictureFilename(zUserId, dimensions);
			File.WriteAllBytes(filename, imageRequest.bytes);
		}
	}
	
	/// <summary>
	/// Saves, then destroys every loaded texture; destroyed Unity objects compare equal to null, so
	/// RECEIVED sizes later reload from their files.
	/// </summary>
	public void SaveAndPurgeCachedTextures()
	{
		Save();

		foreach (KeyValuePair<string, Dictionary<string, ImageInfo>> imageDictPair in _imageStatusDict)
		{
			foreach (KeyValuePair<string, ImageInfo> imageInfoPair in imageDictPair.Value)
			{
				if (imageInfoPair.Value._Texture != null)
				{
					Texture2D.Destroy(imageInfoPair.Value._Texture);
				}
			}
		}
	}
	
	/// <summary>
	/// Deletes the user's picture files, record, loaded textures and status entries, so the next
	/// request starts from scratch; unknown ids are ignored.
	/// </summary>
	public void RefreshProfileInfo(string zUserId)
	{
		if (!_infoDict.ContainsKey(zUserId))
		{
			return;
		}
		
		ProfileInfo profileInfo = _infoDict[zUserId];
		foreach (KeyValuePair<string, bool> pair in profileInfo._ProfilePictures)
		{
			string filename = GetPictureFilename(zUserId, pair.Key);
			File.Delete(filename);
		}
		
		_infoDict.Remove(zUserId);
		
		if (!_imageStatusDict.ContainsKey(zUserId))
		{
			return;
		}

		// delete the images out of memory and destroy them all
		foreach (KeyValuePair<string, ImageInfo> imageInfoPair in _imageStatusDict[zUserId])
		{
			if (imageInfoPair.Value._Texture != null)
			{
				Texture2D.Destroy(imageInfoPair.Value._Texture);
			}
		}
		_imageStatusDict.Remove(zUserId);
	}
}
