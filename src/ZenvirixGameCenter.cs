/*
 * Talks to a score server over HTTP GET: request URLs are built from serverBaseUrl and
 * bundleIdentifier, and the XML replies are read into the message classes here. WBGameCenter keeps
 * identity in static fields mirrored in PlayerPrefs. StartWBGameCenter must run first to load
 * them, and registration must succeed before score requests or posts do anything. Its coroutines
 * run on the persistent singleton instance and share one retry counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

//corresponding classes
public class Score {

	/// <summary>
	/// Each field is read from an attribute, so score and rank arrive as text.
	/// </summary>
	[XmlAttribute("name")]
	public string name;
	[XmlAttribute("score")]
	public string score;
	[XmlAttribute("rank")]
	public string rank;
	[XmlAttribute("facebookId")]
	public string facebookId;
	[XmlAttribute("pid")]
	public string playerId;
}

/// <summary>
/// Reply shape: a status attribute, one scoreUser element for the player, and any number of score
/// elements collected into scores.
/// </summary>
[XmlRoot("message")]
public class ScoreContainer {

	[XmlAttribute("status")]
	public string status;
	[XmlElement("scoreUser")]
	public Score userScore;
	[XmlElement("score")]
	public List<Score> scores;

	public void Save(string path) {
		var serializer = new XmlSerializer (typeof(ScoreContainer));
		using (var stream = new FileStream (path, FileMode.Create)) {
			serializer.Serialize (stream, this);
		}
	}

	public static ScoreContainer Load (string fileName) {
		var serializer = new XmlSerializer (typeof(ScoreContainer));
		TextAsset _xml = Resources.Load (fileName) as TextAsset;
		using (var stream = new StringReader (_xml.text)) {
			return serializer.Deserialize (stream) as ScoreContainer;
		}
	}

	public static ScoreContainer LoadFromText (string text) {
		var serializer = new XmlSerializer (typeof(ScoreContainer));
		var reader = new XmlTextReader (new StringReader (text));
		// With no resolver, external DTDs and entities in the reply are not fetched.
		reader.XmlResolver = null;
		try {
			return serializer.Deserialize (reader) as ScoreContainer;
		} catch (System.InvalidOperationException) {
			return new ScoreContainer ();
		}
	}

}

public class RegisteredUser {

	[XmlAttribute ("id")]
	public string id;
	[XmlAttribute ("name")]
	public string name;
}

[XmlRoot("message")]
public class RegisterInfo {

	[XmlAttribute("status")]
	public string status;
	[XmlElement("user")]
	public RegisteredUser registeredUser;

	public static RegisterInfo LoadFromText (string text) {
		var serializer = new XmlSerializer (typeof(RegisterInfo));
		Debug.Log(text);
		var reader = new XmlTextReader (new StringReader (text));
		reader.XmlResolver = null;
		try {
			return serializer.Deserialize (reader) as RegisterInfo;
		} catch (System.InvalidOperationException) {
			return new RegisterInfo ();
		}
	}
}

[XmlRoot("message")]
public class RecievedMessage {

	[XmlAttribute("status")]
	public string status;

	public static RecievedMessage LoadFromText (string text) {
		var serializer = new XmlSerializer (typeof(RecievedMessage));
		var reader = new XmlTextReader (new StringReader (text));
		reader.XmlResolver = null;
		try {
			return serializer.Deserialize (reader) as RecievedMessage;
		} catch (System.InvalidOperationException) {
			return new RecievedMessage ();
		}
	}
}

public class WBGameCenter : MonoBehaviour {

	// Network connnection variables
	private static string _userId;
	/// <summary>
	/// Together with _userId, these hold "none" when no value is stored; that sentinel decides what
	/// RegisterGuest and RegisterFacebok do.
	/// </summary>
	private static string _faceId;
	private static string _username;

	/// <summary>
	/// Static methods start their coroutines on this instance, so one WBGameCenter must exist in
	/// the scene before they are called.
	/// </summary>
	public static WBGameCenter gameCenterSingleton;

	public static string _link;
	/// <summary>
	/// The coroutines declare a local WWW of the same name, so they do not set this field.
	/// </summary>
	public static WWW wwwObject;

	void Awake()
	{
		if (gameCenterSingleton == null)
		{
			DontDestroyOnLoad(gameObject);
			gameCenterSingleton = this;
		}
		else if (gameCenterSingleton != this)
		{
			Destroy (gameObject);
		}
	}


	//This Variable must be changed for each new service connection
	private static string serverBaseUrl = System.Environment.GetEnvironmentVariable("WBGC_SERVER_URL") ?? "http://192.168.0.188/GameCenter";


	private static bool _registeredOnServer = false;
	/// <summary>
	/// Shared by registration, fetching and posting: success resets it to 0, each failure adds 1,
	/// and retries stop once it reaches 4. Starting from 0, that allows one attempt plus four
	/// retries.
	/// </summary>
	private static int _retryCount = 0;

	public static string bundleIdentifier = "car.game";

	public static List<Score> scoresFromServer = new List<Score>();

	/// <summary>
	/// Set true after a successful fetch; this class never sets it back to false.
	/// </summary>
	public static bool scoreCheck = false;

	/// <summary>
	/// Loads identity from PlayerPrefs, writing "none" (or 0 for the logged-in flag) for keys never
	/// saved; a stored flag of 1 counts as registered.
	/// </summary>
	public static void StartWBGameCenter () {

		Debug.Log ("Starting WBGC!");

		// Load Registered Player, otherwise register a new player
		if(PlayerPrefs.GetInt ("WBGCLoggedIn") == 1)
		{
			_registeredOnServer = true;
		}
		else
		{
			_registeredOnServer = false;
			PlayerPrefs.SetInt ("WBGCLoggedIn", 0);
		}

		if(PlayerPrefs.HasKey("WBGCUserId"))
		{
			_userId = PlayerPrefs.GetString("WBGCUserId");
		}
		else
		{
			_userId = "none";
			PlayerPrefs.SetString("WBGCUserId", "none");
		}
		
		if(PlayerPrefs.HasKey("WBGCFbId"))
		{
			_faceId = PlayerPrefs.GetString("WBGCFbId");
		}
		else
		{
			_faceId = "none";
			PlayerPrefs.SetString("WBGCFbId", "none");
		}

		if(PlayerPrefs.HasKey ("WBGCUserName"))
		{
			_username = PlayerPrefs.GetString ("WBGCUserName");
		}
		else
		{
			_username = "none";
			PlayerPrefs.SetString ("WBGCUserName", "none");
		}

		Debug.Log ("Finished loading WBGC!");
		return;
	}

	/// <summary>
	/// Registers only when no username is stored yet, sending player ID "0" and an empty name and
	/// face ID.
	/// </summary>
	public static void RegisterGuest()
	{
		if(_username == "none")
		{
			gameCenterSingleton.StartCoroutine(WBGameCenter.RegisterPlayerWithId("0", string.Empty, string.Empty));
		}
	}

	public static void RegisterFacebok(string faceID, string username)
	{
		// The face ID is saved before the request, so later calls send nothing whatever the reply;
		// a known user ID is sent in place of "0".
		if(_faceId == "none")
		{
			_faceId = faceID;
			PlayerPrefs.SetString("WBGCFbId", _faceId);

			if(_userId != "none")
			{
				gameCenterSingleton.StartCoroutine(WBGameCenter.RegisterPlayerWithId(_userId, faceID, username));
			}
			else
			{
				gameCenterSingleton.StartCoroutine(WBGameCenter.RegisterPlayerWithId("0", faceID, username));
			}
		}
	}

	public static IEnumerator RegisterPlayerWithId(string playerID, string faceID, string username)
	{
		_link = serverBaseUrl + "/register2.php?identityID=" + bundleIdentifier + "&userName=" + WWW.EscapeURL(username) + "&faceID=" + faceID + "&playerID=" + playerID;
		WWW wwwObject = new WWW(_link);
		yield return wwwObject;

		RegisterInfo registerInfo = RegisterInfo.LoadFromText(wwwObject.text);

		// On success the server-assigned ID and name replace the stored ones in both the statics
		// and PlayerPrefs.
		if(registerInfo.status == "YES")
		{
			_retryCount = 0;
			_registeredOnServer = true;

			PlayerPrefs.SetInt ("WBGCLoggedIn", 1);

			_userId = registerInfo.registeredUser.id;
			PlayerPrefs.SetString("WBGCUserId", _userId);
			_username = registerInfo.registeredUser.name;
			PlayerPrefs.SetString("WBGCUserName", _username);

			Debug.Log ("Player Successfully Registered!  UserID: " + _userId + "Username: " + _username);
		}
		else if(_retryCount < 4)
		{
			_retryCount ++;
			Debug.Log("Failed to register player, attempt: " + _retryCount);
			// Retries with the same arguments as a new coroutine.
			WBGameCenter.gameCenterSingleton.StartCoroutine(WBGameCenter.RegisterPlayerWithId(playerID, faceID, username));
		}
	}

	public static IEnumerator WaitToGetScores(string timePeriod, int discipline) {
		_link = WBGameCenter.serverBaseUrl + "/getScore2.php?identityID=" + WBGameCenter.bundleIdentifier + "&disciplineID=" + discipline + "&playerID=" + WBGameCenter._userId + "&period=" + timePeriod;
		
		WWW wwwObject = new WWW(WBGameCenter._link);
		yield return wwwObject;
		
		ScoreContainer scoreCollection = ScoreContainer.LoadFromText (wwwObject.text);
		
		if (scoreCollection.status == "YES") {
			WBGameCenter._retryCount = 0;

			if (scoresFromServer == null) {
				scoresFromServer = new List<Score>();
			}

			// Refilled in place, so a list reference handed out earlier by GetScoreForTimePeriod
			// sees the new entries; for example, a reply with scoreUser and 10 score elements
			// gives 11 entries, the player's first.
			scoresFromServer.Clear();
			
			scoresFromServer.Add(scoreCollection.userScore);
			
			scoresFromServer.AddRange(scoreCollection.scores);
			
			Debug.Log ("Scores successfully returned!");
			scoreCheck = true;
		}
		else if(_retryCount < 4)
		{
			_retryCount ++;
			Debug.Log("Failed to return score, attempt: " + WBGameCenter._retryCount);
			// Starts a fresh fetch, then drops the list; the new coroutine is still downloading,
			// so it recreates the list if it succeeds.
			WBGameCenter.GetScoreForTimePeriod(timePeriod, discipline);
			scoresFromServer = null;
		}
		else
		{
			scoresFromServer = null;
		}
	}

	/// <summary>
	/// Returns before the download finishes: the caller gets the current list, filled later, or
	/// null when not registered.
	/// </summary>
	public static List<Score> GetScoreForTimePeriod(string timePeriod, int discipline) {


		if(_registeredOnServer)
		{
			_link = serverBaseUrl + "/getScore2.php?identityID=" + bundleIdentifier + "&disciplineID=" + discipline + "&playerID=" + _userId + "&period=" + timePeriod;
			gameCenterSingleton.StartCoroutine(WaitToGetScores(timePeriod, discipline));
			return scoresFromServer;
		}
		else
		{
			return null;
		}
	}

	public static IEnumerator PostScore(int score, int disciplineId, bool setCurrentAsHighest)
	{
		if(_registeredOnServer)
		{
			string setAsHighestConversion;
			if (setCurrentAsHighest) 
			{
				setAsHighestConversion = "YES";
			}
			else
			{
				setAsHighestConversion = "NO";
			}
			_link = serverBaseUrl + "/submit2.php?identityID=" + bundleIdentifier + "&disciplineID=" + disciplineId + "&playerID=" + _userId + "&score=" + score + "&save=" + setAsHighestConversion;
			Debug.Log (_link);
			WWW wwwObject = new WWW (_link);
			yield return wwwObject;
			Debug.Log (wwwObject.text);
			RecievedMessage rm = RecievedMessage.LoadFromText (wwwObject.text);
			if (rm.status == "YES") {
				_retryCount = 0;
				Debug.Log ("Score successfully posted!");
			} else if (_retryCount < 4) {
				_retryCount ++;
				Debug.Log("Failed to post score, attempt: " + _retryCount);
				gameCenterSingleton.StartCoroutine (PostScore (score, disciplineId, setCurrentAsHighest));
			}
		}
	}

	public static string GetUsername()
	{
		return _username;
	}

	/// <summary>
	/// Writes the same values StartWBGameCenter uses for a missing identity, so the next start
	/// loads a logged-out state.
	/// </summary>
	public static void LogOut()
	{
		_userId = "none";
		PlayerPrefs.SetString ("WBGCUserId", "none");

		_faceId = "none";
		PlayerPrefs.SetString ("WBGCFbId", "none");

		_username = "none";
		PlayerPrefs.SetString ("WBGCUserName", "none");

		_registeredOnServer = false;
		PlayerPrefs.SetInt ("WBGCLoggedIn", 0);
	}
}
