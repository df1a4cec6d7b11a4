using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TottalyTestScript : MonoBehaviour {

	List<Score> l;

	IEnumerator GetScore()
	{
		l = WBGameCenter.GetScoreForTimePeriod ("alltime", 1);

		while (!WBGameCenter.scoreCheck) {
			yield return null;
		}

		Debug.Log (l [0].name);
		Debug.Log (l [0].playerId);
		Debug.Log (l [0].facebookId);
		Debug.Log (l [0].rank);
		Debug.Log (l [0].score);

		Debug.Log (l [1].name);
		Debug.Log (l [1].playerId);
		Debug.Log (l [1].facebookId);
		Debug.Log (l [1].rank);
		Debug.Log (l [1].score);
	}

	void OnMouseDown () {

		WBGameCenter.StartWBGameCenter();

		StartCoroutine (GetScore ());
	}
}
