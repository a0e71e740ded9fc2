/*
 * Returns one network interface's physical address as a string, and logs each interface
 * description and the final result.
 */
using UnityEngine;

//查询设备Mac地址
using System.Net.NetworkInformation;

public class NetWorkInfo{
	public NetWorkInfo(){}

	
	public static string GetMacAddress()
	{
	    string physicalAddress = string.Empty;
	    NetworkInterface[] nice = NetworkInterface.GetAllNetworkInterfaces();
	    foreach (NetworkInterface adaper in nice)
	    {
			Utility.DebugLog("adaper.Description:" + adaper.Description);
			// The loop stops at an interface whose description is en0, or at the first interface
			// with a non-empty address. With no interfaces, string.Empty is returned.
			if (adaper.Description == "en0")
			{
				physicalAddress = adaper.GetPhysicalAddress().ToString();
				break;
			}
			else
			{
				physicalAddress = adaper.GetPhysicalAddress().ToString();
				if (physicalAddress!=string.Empty)
				{
					break;
				}
			}
	    }
		Utility.DebugLog("physicalAddress : " + physicalAddress);

		return physicalAddress;
	}
}
