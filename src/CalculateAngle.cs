using UnityEngine;

public class CalculateAngle: MonoBehaviour {
	/// <summary>
	/// Slope angle of the line from "from" to "to", in degrees; Atan keeps it within -90..90 whatever
	/// the direction.
	/// </summary>
	public static float GetAngle(Vector3 from, Vector3 to){
		float y = to.y - from.y;
		float x = to.x - from.x;
		
		float tanAngle = y/x;
		return RadToDegree(Mathf.Atan(tanAngle));
	}
	
	public static float RadToDegree(float radians){
		return radians*180/Mathf.PI;
	}
}
