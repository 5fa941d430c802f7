/*
 * Starts an iOS in-app purchase of one fixed product when pressed.
 */
using UnityEngine;

public class ButtonBuyItem1 : axUIButton 
{
	protected override void action()
	{
		ISN_Singleton<IOSInAppPurchaseManager>.Instance.BuyProduct("inventory.adfree");
	}
}
