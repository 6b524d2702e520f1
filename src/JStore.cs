/*
 * A store screen for three in-app products. It starts the billing plugin, asks which products are
 * already owned, and requests a purchase when a tap lands on one of three buttons. The purchase
 * and inventory callbacks record ownership as PlayerPrefs flags and hide the matching buttons.
 * checkLocks hides buttons from those flags at start and again after each success callback.
 * onTimeclick allows only one purchase request to be outstanding until a callback clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class JStore : MonoBehaviour {
	
	GUITexture Store_Text;
	GUITexture noads;
	GUITexture unlockguns;
	GUITexture unlockgunslevels;
	GUITexture Exit_BT;
	GUITexture Buy1;
	GUITexture Buy2;
	GUITexture Buy3;
	public GUITexture btn1;
	public GUITexture btn2;
	public GUITexture btn3;

	
	Vector3 Store_Textpos = new Vector3(0.4f,0.85f,2);
	Vector3 noadspos = new Vector3(0.06f,0.19f,1);
	Vector3 unlockgunspos = new Vector3(0.36f,0.19f,1);
	Vector3 unlockgunslevelspos = new Vector3(0.66f,0.19f,1);
	Vector3 Exit_BTpos = new Vector3(0,0,2);
	Vector3 Buy1pos = new Vector3(0.11f,0.15f,1);
	Vector3 Buy2pos = new Vector3(0.42f,0.15f,1);
	Vector3 Buy3pos = new Vector3(0.71f,0.15f,1);
	
	
	/// <summary>
	/// This is set when a purchase is requested and cleared only by the success or failure
	/// callback. While it is set, taps start no purchase.
	/// </summary>
	bool onTimeclick; 
	
	bool mgamesclicked;
	public GameObject storeObj;

	void Start () {
		
		// This runs before billing is set up, so buttons for items already recorded locally are
		// hidden straight away.
		checkLocks();
		
	string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		GoogleIAB.init(key);
		
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		
		onTimeclick = false;
// define all the skus with their types
		string[] skus = new string[] { "com.cyrivo.racetheplanes.removeads", "com.cyrivo.racetheplanes.unlockallplanes", "com.cyrivo.racetheplanes.unlockall", };
		// Owned products come back through queryInventorySucceededEvent, which writes the same
		// flags again.
		GoogleIAB.queryInventory(skus);
		}
	
	void checkLocks() {
	// Only the exact string "true" counts as bought; any other stored value leaves the button
	// shown.
	if(PlayerPrefs.GetString(gameConfigs.NoAdsDone) =="true" ) {
		btn1.gameObject.SetActive(false);
	}
		if (PlayerPrefs.GetString(GameEnums.PlaneNumber2) =="true" && 
		    PlayerPrefs.GetString(GameEnums.PlaneNumber3) =="true" && PlayerPrefs.GetString(GameEnums.PlaneNumber4) =="true"
		    && PlayerPrefs.GetString(GameEnums.PlaneNumber5) =="true") {
		btn2.gameObject.SetActive(false);
		}
		
		// btn3 hides only when all four plane flags are set and at least 12 levels are unlocked,
		// which is exactly what buying the third product writes.
		if (PlayerPrefs.GetString(GameEnums.PlaneNumber2) =="true" && 
		    PlayerPrefs.GetString(GameEnums.PlaneNumber3) =="true" && PlayerPrefs.GetString(GameEnums.PlaneNumber4) =="true"
		    && PlayerPrefs.GetString(GameEnums.PlaneNumber5) =="true" && PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs) >=12) {
		btn3.gameObject.SetActive(false);
		}

	}
	/// <summary>
	/// Each product id is matched on its own, and checkLocks then runs again. So buying the
	/// all-planes product also hides btn3 when 12 levels are already unlocked.
	/// </summary>
	private void purchaseSucceededEvent( GooglePurchase purchase )
{
	onTimeclick =false;
	if(purchase.productId == "com.cyrivo.racetheplanes.removeads"){
		PlayerPrefs.SetString(gameConfigs.NoAdsDone,"true"); 
		btn1.gameObject.SetActive(false);
	}
	
		if(purchase.productId == "com.cyrivo.racetheplanes.unlockallplanes"){
		PlayerPrefs.SetString(GameEnums.PlaneNumber2, "true");
		PlayerPrefs.SetString(GameEnums.PlaneNumber3, "true");
		PlayerPrefs.SetString(GameEnums.PlaneNumber4, "true");
		PlayerPrefs.SetString(GameEnums.PlaneNumber5, "true");
		btn2.gameObject.SetActive(false);
		
	}
	if(purchase.productId == "com.cyrivo.racetheplanes.unlockall"){
		PlayerPrefs.SetString(GameEnums.PlaneNumber2, "true");
		PlayerPrefs.SetString(GameEnums.PlaneNumber3, "true");
		PlayerPrefs.SetString(GameEnums.PlaneNumber4, "true");
		PlayerPrefs.SetString(GameEnums.PlaneNumber5, "true");
		PlayerPrefs.SetInt(GameEnums.TotalUnlockedLevs,12); 
		btn3.gameObject.SetActive(false); 
	}
	checkLocks();
}


void purchaseFailedEvent( string error, int code )
{
	// Clearing the flag lets a button start a purchase again after a failed one.
	onTimeclick =false;
	string[] skus = new string[] { "com.cyrivo.racetheplanes.removeads", "com.cyrivo.racetheplanes.unlockallplanes", "com.cyrivo.racetheplanes.unlockall", };
}

	void queryInventoryFailedEvent( string error )
	{
	}


/// <summary>
/// This applies the same unlocks as purchaseSucceededEvent for every owned product, so the order of
/// the returned purchases does not change the result.
/// </summary>
void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
{
	Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
	

	foreach(var pur in purchases)
	{
		if(pur.productId == "com.cyrivo.racetheplanes.removeads"){
			PlayerPrefs.SetString(gameConfigs.NoAdsDone,"true"); 
			btn1.gameObject.SetActive(false);
		}
		
		if(pur.productId == "com.cyrivo.racetheplanes.unlockallplanes"){
			PlayerPrefs.SetString(GameEnums.PlaneNumber2, "true");
			PlayerPrefs.SetString(GameEnums.PlaneNumber3, "true");
			PlayerPrefs.SetString(GameEnums.PlaneNumber4, "true");
			PlayerPrefs.SetString(GameEnums.PlaneNumber5, "true");
			btn2.gameObject.SetActive(false);
			
		}
		if(pur.productId == "com.cyrivo.racetheplanes.unlockall"){
			PlayerPrefs.SetString(GameEnums.PlaneNumber2, "true");
			PlayerPrefs.SetString(GameEnums.PlaneNumber3, "true");
			PlayerPrefs.SetString(GameEnums.PlaneNumber4, "true");
			PlayerPrefs.SetString(GameEnums.PlaneNumber5, "true");
			
			PlayerPrefs.SetInt(GameEnums.TotalUnlockedLevs,12); 
			
			btn3.gameObject.SetActive(false); 
		}
		
		
	}
	checkLocks();
	}
	
	void Update(){
		if (Input.GetMouseButtonDown(0)) {
				// Only the frame the left button goes down is handled, and not while
				// WebViewTest.ismoreGamesShowing is set.
				if(!WebViewTest.ismoreGamesShowing){
				MovingControls(Input.mousePosition);
				}
		} 
	
	}
	
	/// <summary>
	/// The three checks run in order, and the first hit sets onTimeclick, so one tap requests at
	/// most one product even if the rects overlap.
	/// </summary>
	void MovingControls(Vector2 position){
		
		if(btn1.GetScreenRect().Contains(position) && !onTimeclick) {
			Debug.Log("Btn Click1");
				GoogleIAB.purchaseProduct("com.cyrivo.racetheplanes.removeads","payload that gets stored and returned");
			onTimeclick = true;
		}
		
		if(btn2.GetScreenRect().Contains(position) && !onTimeclick) {
		Debug.Log("Btn Click2");
			GoogleIAB.purchaseProduct("com.cyrivo.racetheplanes.unlockallplanes","payload that gets stored and returned");
			onTimeclick = true;
		}
		
		if(btn3.GetScreenRect().Contains(position) && !onTimeclick) {
		Debug.Log("Btn Click3");
			GoogleIAB.purchaseProduct("com.cyrivo.racetheplanes.unlockall","payload that gets stored and returned");
			onTimeclick = true;
		}
	}
	
	
}
