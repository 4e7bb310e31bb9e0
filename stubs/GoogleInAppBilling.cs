// Stand-in for the Google in-app billing plug-in. No store is reachable: a purchase answers unpaid
// (PurchaseFailure). Only a test's own call sets answersPaid, and then it answers PurchaseSuccesse(id).
using System;
using UnityEngine;

public class GoogleInAppBilling
{
	public static event Action<string> PurchaseSuccesse;
	public static event Action PurchaseFailure;
	public static bool answersPaid;

	public static void PurchaseToBuy (string productId)
	{
		Engine.Print ("Store asked for " + productId);
		if (answersPaid)
			PurchaseSuccesse?.Invoke (productId);
		else
			PurchaseFailure?.Invoke ();
	}
}
