using UnityEngine;

public class ADintro : MonoBehaviour {

	// Use this for initialization
	void Start () {
      // Shows an Appnext popup once, when this object starts.
      appnextAndroid.showPopupInActivity("YOUR_INTRO_PLACEMENT_ID");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
