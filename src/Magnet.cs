/*
 * Inactive from Start until enabled elsewhere; each Coin item entering it that is not already
 * absorbing starts UseAbsorb toward this object.
 */
using UnityEngine;

public class Magnet : MonoBehaviour {
	// Use this for initialization
	void Start () {
		gameObject.SetActive (false);
	}
	
	void OnTriggerEnter2D(Collider2D col) {
		
		if (col.tag == "Item" && col.GetComponent<Item>().typeItem == Item.TypeItem.Coin && !col.GetComponent<Item>().useAbsorb) {
			col.GetComponent<Item>().StartCoroutine(col.GetComponent<Item>().UseAbsorb(gameObject));
		}
	}
}
