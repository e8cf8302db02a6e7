/*
 * Parents added objects under this component's transform, tracks visible and frozen flags set by
 * its methods, and can destroy its whole game object immediately.
 */
using UnityEngine;
using UnityEngine.UI;

public class qb_Group : MonoBehaviour 
{
	public string groupName;
	bool visible;
	bool frozen;
	
	public void AddObject(GameObject newObject)
	{
		newObject.transform.parent = transform;
	}
	
	public void Hide()
	{
		visible = false;
	}
	
	public void Show()
	{
		visible = true;
	}
	
	public void Freeze()
	{
		frozen = true;
	}
	
	public void UnFreeze()
	{
		frozen = false;
	}
	
	public void CleanUp()
	{
		DestroyImmediate(gameObject);
	}
	
}
