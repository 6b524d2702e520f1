// Stand-in for the Prime31 Google in-app billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase,
// GoogleSkuInfo, Prime31.Utils). Like the store it answers on a later frame, never inside the call
// that asked, and it answers unpaid: a purchase fails and the inventory holds no purchase. Only a
// caller's own call to GoogleIABManager.purchaseSucceeded or queryInventorySucceeded delivers one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GooglePurchase
{
	public string productId;

	public override string ToString()
	{
		return "<GooglePurchase> productId: " + productId;
	}
}

public class GoogleSkuInfo
{
	public string productId;

	public override string ToString()
	{
		return "<GoogleSkuInfo> productId: " + productId;
	}
}

public class GoogleIAB
{
	public static string publicKey;

	public static void init(string publicKey)
	{
		GoogleIAB.publicKey = publicKey;
	}

	public static void queryInventory(string[] skus)
	{
		List<GoogleSkuInfo> details = skus.Select(sku => new GoogleSkuInfo { productId = sku }).ToList();
		GoogleIABManager.Later(() => GoogleIABManager.queryInventorySucceeded(new List<GooglePurchase>(), details));
	}

	public static void purchaseProduct(string sku, string developerPayload)
	{
		GoogleIABManager.Later(() => GoogleIABManager.purchaseFailed("not paid: " + sku, 1));
	}
}

public class GoogleIABManager : MonoBehaviour
{
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	static GoogleIABManager manager;

	internal static void Later(Action answer)
	{
		if (!manager)
		{
			manager = new GameObject("GoogleIABManager").AddComponent<GoogleIABManager>();
		}
		manager.StartCoroutine(Answer(answer));
	}

	static IEnumerator Answer(Action answer)
	{
		yield return null;
		answer();
	}

	public static void purchaseSucceeded(GooglePurchase purchase)
	{
		if (purchaseSucceededEvent != null)
		{
			purchaseSucceededEvent(purchase);
		}
	}

	public static void purchaseFailed(string error, int response)
	{
		if (purchaseFailedEvent != null)
		{
			purchaseFailedEvent(error, response);
		}
	}

	public static void queryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		if (queryInventorySucceededEvent != null)
		{
			queryInventorySucceededEvent(purchases, skus);
		}
	}
}

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			Debug.Log(obj is IEnumerable ? string.Join(", ", ((IEnumerable)obj).Cast<object>()) : obj);
		}
	}
}
