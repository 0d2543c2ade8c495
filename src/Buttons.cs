using UnityEngine;

public class Buttons : MonoBehaviour {

	public GameObject button;
	public GameObject panel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// goCharge and backBtn show and hide the button and panel as a pair.
	/// </summary>
	public void goCharge()
	{
		button.SetActive(true);
		panel.SetActive(true);
	}

	public void goIndianRun()
	{
	  Application.LoadLevel("Menu");
	}
	
	public void backBtn()
	{
		button.SetActive (false);
		panel.SetActive(false);
	}
}
