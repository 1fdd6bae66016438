/*
 * Static device queries read from Unity's SystemInfo and Application.platform.
 */
using UnityEngine;

using System;

static public class OSUtil
{

	static public bool IsLowMemory{
		get{
			return false;
		}
	}

	static public bool IsLowProcessor{
		get{
			// Only one exact device model string counts as low-processor, and the comparison is
			// case-sensitive.
			if(SystemInfo.deviceModel == "samsung GT-P5113"){
				return true;
			}else{
				return false;
			}
		}
	}
	
	static public bool IsSmallScreen{
		get{
			String deviceModel = SystemInfo.deviceModel;
			
			// IPad Simulator / Type String or IPhone Type String
			if (deviceModel.StartsWith("iPhone") || deviceModel.StartsWith("iPod")){
				return true;
			}
			if(Application.platform == RuntimePlatform.Android){
				return true;
			}else{
				return false;
			}
		}
	}

	static public string DeviceID {
		get{
			return SystemInfo.deviceUniqueIdentifier;
		}
	}

	static public string DeviceOS {
		get{
			return SystemInfo.operatingSystem;
		}
	}

	static public string DeviceModel {
		get{
			return SystemInfo.deviceModel;
		}
	}
}
