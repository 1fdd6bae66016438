/*
 * Chooses which of two objects to show by checking whether the local time is before one minute
 * past midnight on the configured date, and displays that date as text.
 */
using UnityEngine;
using System;

public class VersionControl : MonoBehaviour {
	public int ExpiryYYYY;
	public int ExpiryMM;
	public int ExpiryDD;

	public GameObject ShowIfExpired;
	public GameObject ShowIfUnexpired;

	// Use this for initialization
	void Awake () {
		bool isUnexpired = DateTime.Now < new DateTime(ExpiryYYYY,ExpiryMM,ExpiryDD,0,1,0);

		ShowIfExpired.SetActive(!isUnexpired);
		ShowIfUnexpired.SetActive(	isUnexpired);

		GetComponent<GUIText>().text = "Best if eaten by: " + ExpiryYYYY + "."+ExpiryMM+"."+ExpiryDD;
	}
}
