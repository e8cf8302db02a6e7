/*
 * Pairs a zone identifier string with an ADCVideoZoneType value, both assigned by the constructor.
 */
using UnityEngine;

public class ADCVideoZone
{
	public ADCVideoZoneType zoneType;
	public string zoneId = string.Empty;
	
	public ADCVideoZone(string newZoneId, ADCVideoZoneType newVideoZoneType){
		zoneId = newZoneId;
		zoneType = newVideoZoneType;
	}
}
