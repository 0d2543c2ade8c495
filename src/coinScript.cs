/*
 * Shows the current coin count, truncated to a whole number, in this object's GUIText.
 */
using UnityEngine;
 
public class coinScript : MonoBehaviour {
 
	void OnGUI () {
		GetComponent<GUIText>().text =string.Empty +  (int)GameAttribute.instance.coin; 
    }
}
