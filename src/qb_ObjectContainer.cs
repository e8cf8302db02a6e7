/*
 * Empty MonoBehaviour component, declaring no members beyond what MonoBehaviour provides.
 */
using UnityEngine;
using UnityEngine.UI;

public class qb_ObjectContainer : MonoBehaviour 
{

}
