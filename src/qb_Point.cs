/*
 * Stores a position with up and direction vectors; both constructors go through UpdatePoint, which
 * sets those three but never touches rotation, leaving it at its default value.
 */
using UnityEngine;
using UnityEngine.UI;

public class qb_Point
{
	public Vector3 position;
	public Vector3 upVector;
	public Vector3 dirVector;
	public Quaternion rotation;
	
	public qb_Point()
	{
		// Parameterless construction yields all-zero vectors.
		UpdatePoint(Vector3.zero, Vector3.zero, Vector3.zero);
	}
	
	public qb_Point(Vector3 incomingPos, Vector3 incomingUpVector, Vector3 incomingDirVector)
	{
		UpdatePoint(incomingPos, incomingUpVector, incomingDirVector);
	}
	
	public void UpdatePoint(Vector3 incomingPos, Vector3 incomingUpVector, Vector3 incomingDirVector)
	{
		position = incomingPos;
		upVector = incomingUpVector;
		dirVector = incomingDirVector;
	}
}
