/*
 * Records an ordered list of points, where each AddPoint call appends a new point and makes it the
 * current one.
 */
using UnityEngine;
using System.Collections.Generic;

public class qb_Stroke
{
	List<qb_Point> points;
	/// <summary>
	/// Stays null until the first AddPoint call.
	/// </summary>
	qb_Point curPoint;
	
	public qb_Stroke()
	{
		points = new List<qb_Point>();
	}
	
	public qb_Point AddPoint(Vector3 position, Vector3 upVector, Vector3 dirVector)
	{
		qb_Point newPoint = new qb_Point(position, upVector, dirVector);
		points.Add(newPoint);
		curPoint = newPoint;
		return curPoint;
	}
	
	public List<qb_Point> GetPoints()
	{
		// Returns the stroke's own list, so changes made by callers affect this stroke.
		return points;
	}
	
	public qb_Point GetCurPoint()
	{
		return curPoint;
	}
}
