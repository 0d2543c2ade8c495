/*
 * Holds a video zone's id string and its ADCVideoZoneType, both set by the constructor.
 */
using UnityEngine;

public class ADCVideoZone
{
    public ADCVideoZoneType zoneType;
    public string zoneId = "";

    public ADCVideoZone(string newZoneId, ADCVideoZoneType newVideoZoneType)
    {
        zoneId = newZoneId;
        zoneType = newVideoZoneType;
    }
}
