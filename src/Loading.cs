/*
 * Resets the time scale so the six-second scaled wait runs at normal speed, then loads MainMenu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
	private void Start ()
	{
		Time.timeScale = 1;
		StartCoroutine ("TyreBar");
	}

	IEnumerator TyreBar ()
	{
		AdsManager.Instance.nativeadd ();
		AdsManager.Instance.ShowInterstitial ();
		yield return new WaitForSeconds (6f);
		SceneManager.LoadScene ("MainMenu");
	}
}
