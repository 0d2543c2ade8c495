using UnityEngine;

public class CalculateAngle: MonoBehaviour {
	/// <summary>
	/// Slope angle of the line from form to to, in degrees; Atan keeps it within -90..90 whatever
	/// the direction.
	/// </summary>
	public static float GetAngle(Vector3 form, Vector3 to){
		Vector3 tempVertex = Vector3.zero;
		tempVertex.x = to.x;
		tempVertex.y = form.y;
		
		float z = to.y - tempVertex.y;
		float x = tempVertex.x - form.x;
		
		float tanAngle = z/x;
		return RadToDegree(Mathf.Atan(tanAngle));
	}
	
	public static float RadToDegree(float radius){
		return radius*180/Mathf.PI;
	}
}
