// Stand-in for the ad SDK's zone-type enum: no ad service runs here, so it only names the kinds of video zone.
public enum ADCVideoZoneType
{
	Interstitial,
	Rewarded
}
