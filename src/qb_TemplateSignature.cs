/*
 * Plain holder for a name string and a directory string.
 */
using UnityEngine;

public class qb_TemplateSignature
{
	public string name;
	public string directory;
}
