/*
 * On a click, loads the game-center identity, requests the all-time scores for discipline 1 and,
 * once WBGameCenter reports a successful fetch, logs the fields of the first two entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TottalyTestScript : MonoBehaviour {

	List<Score> scores;

	IEnumerator GetScore()
	{
		// The returned list is filled in place later.
		scores = WBGameCenter.GetScoreForTimePeriod ("alltime", 1);

		while (!WBGameCenter.scoreCheck) {
			yield return null;
		}

		Debug.Log (scores [0].name);
		Debug.Log (scores [0].playerId);
		Debug.Log (scores [0].facebookId);
		Debug.Log (scores [0].rank);
		Debug.Log (scores [0].score);

		Debug.Log (scores [1].name);
		Debug.Log (scores [1].playerId);
		Debug.Log (scores [1].facebookId);
		Debug.Log (scores [1].rank);
		Debug.Log (scores [1].score);
	}

	void OnMouseDown () {

		WBGameCenter.StartWBGameCenter();

		StartCoroutine (GetScore ());
	}
}
