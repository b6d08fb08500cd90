using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;


public class IAPManager:MonoBehaviour {
	private static List<string> IAPProducts_title;
	private static List<string> IAPProductsListID;
	private static List<int> IAPCoins; //monedas
	private static List<int> IAPType; //tipo de icono a usar
	private static List<int>IAPPorcentage; //porcentaje de descuento
	private static List<int>IAPPackIcon; //icono del pack
	private static List<int>IAPisDeal; //es un deal?
	private static List<int>IAPMostrarEn; // numero de horas en las que tiene que estar en la aplicaci칩n para mostrar
	private static List<int>IAPOcultarEn; // numero de horas en las que se deja de mostrar la oferta
	private static List<string> IAPMoney;
	private static List<Pack> packs;

	//bandera to indicate a previous load took place
	public static bool IAPlist_PRE_loaded = false;
	public static bool IAPlist_loaded = false;

	public static event System.Action<int> OnNewPacks;
	public static event System.Action<string> OnPackPurchased;
		

	public static void Load_IAPs () {
		Debug.Log ("LOAD IAPs ");

		const string RESOURCE_NAME = "IAP_GENERA";

		// Reads the packs info
		AssetBundle bundle = AssetBundleLoaderManager.getAssetBundle( IAPsLoader.BUNDLE_NAME );
		TextAsset data = null;
		if( bundle )
		{
			data = bundle.LoadAsset( RESOURCE_NAME, typeof(TextAsset) ) as TextAsset;
		}
		else
		{
			data = (TextAsset) Resources.Load( RESOURCE_NAME, typeof(TextAsset) );
		}

		// Any exception from parsing the bundle copy, including a null asset, triggers a retry
		// from Resources. A failure in that retry propagates to the caller.
		try {

			parsePacks( data );

		} catch( Exception ) {
		
			// The file in the bundle has been unloaded!

			data = (TextAsset) Resources.Load( RESOURCE_NAME, typeof(TextAsset) );

			parsePacks( data );
		}
	
		// An empty file leaves the pre-load flag false, so the next caller loads again.
		if (IAPProductsListID.Count > 0) {
			IAPlist_PRE_loaded = true;
		}

		synchronizePacks();

	}

	private static void parsePacks( TextAsset data ) {

		Stream input = new MemoryStream( data.bytes );
	
		// Lists are rebuilt, not appended, so a reload replaces every pack. All lists stay
		// parallel to packs by index.
		IAPProducts_title = new List<string>();
		IAPProductsListID = new List<string>();
		IAPCoins = new List<int>();
		IAPPorcentage = new List<int>();
		IAPType = new List<int>();
		IAPPackIcon = new List<int>();
		IAPisDeal = new List<int>();
		IAPMostrarEn = new List<int>();
		IAPOcultarEn = new List<int>();
		IAPMoney = new List<string>();
		packs = new List<Pack>();

		using (StreamReader reader = new StreamReader (input)) {
			int index = 0;
			string line; 
		
			while ((line=reader.ReadLine()) != null) {
				Pack pack = new Pack();

				// Fields are ';'-separated. Fields 1, 3, 4, 5, 7, 9, 11, 13, 15 and 17 are read. A
				// line with fewer than 18 fields throws IndexOutOfRangeException, and a
				// non-integer in a numeric field throws FormatException.
				string[] keyvalue = line.Split (";" [0]);
				pack.Name = keyvalue [1];
				IAPProducts_title.Add (keyvalue [1]);
	
				pack.IDProduct = keyvalue [3];
				IAPProductsListID.Add (keyvalue [3]);
	
				pack.Prize = int.Parse (keyvalue [5]);
				IAPCoins.Add (pack.Prize);
			
				pack.Money = keyvalue [4];
				IAPMoney.Add (pack.Money);
		
				pack.Percentage = int.Parse (keyvalue [7]);
				IAPPorcentage.Add (pack.Percentage);
	
				pack.PType = int.Parse (keyvalue [9]);
				IAPType.Add (pack.PType);
	
				
				pack.Icon = int.Parse (keyvalue [11]);
				IAPPackIcon.Add (pack.Icon);
				
				int version = int.Parse(keyvalue [13]);
				// Only 1 marks a deal; IAPisDeal keeps the raw integer.
				pack.Deal = (version==1)? true:false;
				IAPisDeal.Add(version);

				pack.Start = int.Parse (keyvalue [15]);
				IAPMostrarEn.Add (pack.Start);
	
				
				pack.End = int.Parse (keyvalue [17]);
				IAPOcultarEn.Add (pack.End);

				pack.Region = 0;
				pack.WeaponId = pack.Weapon2Id = -1;
				pack.Bundle = false;
				pack.SKPrefabName = pack.UIPanelPrefab = null;

				parseExtraParams( keyvalue, 18, pack );

				// The first line of the file is always treated as the starter pack and uses the
				// starter-pack check. Every other pack uses the date, region and weapon rules.
				if( index == 0 ) {

					pack.Pred = isStarterPackAvailable;
				}
				else {

					pack.Pred = canBeShowed;
				}

				packs.Add( pack );

				index++;
			}

			NumPacks = index;
		
		}
		
	}

	private static void parseExtraParams( string[] keyvalue, int offset, Pack data ) {

		// From field 18 on, fields are read as key/value pairs, and unknown keys are skipped. A
		// recognised key in the last field has no value and throws at i+1.
		for( int i=offset; i<keyvalue.Length; i+=2 ) {
		
			if( keyvalue[i] == "region" ) {
			
				data.Region = int.Parse( keyvalue[i+1] );
			}
			else
			if( keyvalue[i] == "bundle" ) {
			
				data.Bundle = int.Parse( keyvalue[i+1] ) == 1;
			}
			else
			if( keyvalue[i] == "storekit_prefab" ) {
			
				data.SKPrefabName = keyvalue[i+1];
			}
			else
			if( keyvalue[i] == "ui_news_prefab" ) {
			
				data.UIPanelPrefab = keyvalue[i+1];
			}
			else
			if( keyvalue[i] == "weapon" ) {
			
				data.WeaponId = int.Parse( keyvalue[i+1] );
			}
			else
			if( keyvalue[i] == "weapon2" ) {
			
				data.Weapon2Id = int.Parse( keyvalue[i+1] );
			}
		}

	}

	public static int NumPacks {
	
		get;
		private set;
	}

	public static string GetId (int index) {
			return IAPProductsListID[index];
	}

	public static string GetTitle (int index) {
			return IAPProducts_title [index];
	}

	public static int GetCoins (int index) {
			return IAPCoins [index];
	}

	public static string GetMoney (int index) {
			return IAPMoney [index];

	}

	public static Pack GetPack (int index) {
	
		return packs[index];
	}

	public static int GetType (int index) {
		return IAPType[index];
	}
		
	public static int GetIcon (int index){
		return IAPPackIcon[index];
	}
	
	public static int StartIAP (int index) {
		return IAPMostrarEn[index];
	}
	
	public static int EndIAP (int index) {
		return IAPOcultarEn[index];
	}

	public static int GetRegion( int index ) {
	
		Pack aux = GetPack( index );
		if( aux != null ) {
		
			return aux.Region;
		}

		return -1;
	}

	public static int GetPrimaryWeapon( int index ) {

		Pack aux = GetPack( index );
		if( aux != null ) {
		
			return aux.WeaponId;
		}

		return -1;
	}

	public static Pack ObtainPackById( string id ) {

		for( int i=0; i<packs.Count; i++ ) {

			if( packs[i].IDProduct == id ) {
			
				return packs[i];
			}
		}

		return null;
	}

	public static bool IsStarterPackAvailable() {

		int lastMap = SaveLoadData.loadInt("last_map_unblocked", 1);
		int lastType = SaveLoadData.loadInt("last_type_mission_unblocked", 1);
		int lastMission = SaveLoadData.loadInt("last_mission_number_unblocked", 1);

		// A fresh save defaults to map 1, type 1, mission 1, so it counts as still in the tutorial
		// until it goes past mission 6 or moves beyond map or type 1.
		bool passed_tutorial = !(lastMap==1 && lastType==1 && lastMission<=6);

			// Checks if second region has already been unlocked

		bool region2unblocked = (SaveLoadData.loadInt("region_unlocked_2", 0) == 1);


			// Checks if positron rifle has already been unlocked

		int watDisruptorUnblocked = SaveLoadData.loadInt("weapon_6_unlocked", 0);

		int lastoffer = UnityEngine.PlayerPrefs.GetInt("starterlastoffer", 0); // Starter pack already purchased?



		// Checks that the offer starterpack has not been
		// terminated by the user himself

		int lasttime  = UnityEngine.PlayerPrefs.GetInt("timeplayed", 0);
		// Remaining = allowance minus saved play time minus this session's counter. For example,
		// 1000 - (700 + 250) = 50, which is still available.
		int timeLeft = DeadHunter.starterpackSecondsAvailable - (lasttime + DeadHunter.contadorsegundosjugados);
		int hoursToTakeAdvantageOfOffer = (timeLeft);

			// If the week has passed (168 hrs) it should be treated as not available

		return ( lastoffer != 1 &&
				 watDisruptorUnblocked != 1 && 
				 passed_tutorial && 
				 !region2unblocked && 
				 hoursToTakeAdvantageOfOffer > 0 );

	}

	public static bool CanBeShowed( int index ) {
	
		Pack p = GetPack( index );

		// Every parsed pack gets a Pred. The index must be below NumPacks, or GetPack throws
		// ArgumentOutOfRangeException.
		return p.Pred( p );
	}

	private static bool canBeShowed( Pack p ) {

		// Checks if the date is within the range of showing date
		

		//Fecha instalacion
		int installDate = EncryptedPlayerPrefs.GetInt("install_date");
		long timenow = ConvertTime.convert_seconds(DateTime.Now);
		long daysPassed = timenow - installDate;

		bool dateOk = true;
		// A value of 0 disables that bound. For example, Start 3 and End 10 show the pack only
		// while daysPassed is between 3 and 10 inclusive.
		if( p.Start > 0 && p.Start > daysPassed ) {
		
			dateOk = false;
		}
		
		if( p.End > 0 && p.End < daysPassed ) {
		
			dateOk = false;
		}
		
		// PType 0 is never shown, whatever the dates.
		if( p.PType == 0 ) {
			dateOk = false;
		}




		// Region 0 and WeaponId -1 are the parse defaults and skip these checks. Otherwise the
		// region must be unlocked, and the pack hides once its weapon is unlocked.
		if( p.Region > 0 ) {
		
			string key = string.Format( "region_unlocked_{0}", p.Region );
			int regionLocked = SaveLoadData.loadInt( key, 0 );
			if(regionLocked == 0) {
				
				dateOk = false;
			}
		}

		if( p.WeaponId > 0 ) {
		
			string key = string.Format( "weapon_{0}_unlocked", p.WeaponId );
			int weaponAlreadyUnlocked = SaveLoadData.loadInt( key, 0 );
			if( weaponAlreadyUnlocked == 1 ) {
		
				dateOk = false;
			}
		}

		return dateOk;
	}

	private static bool isStarterPackAvailable( Pack p ) {
	
		return IsStarterPackAvailable();
	}

	/**
	 * Instantiates the storekit prefab for this pack if exists.
	 * Should not return null if this pack has a storekit prefab.
	 * 
	 * @return A game object with the storekit config
	 */
	public static GameObject InstantiateSKPrefab( int index ) {
	
		Pack p = GetPack( index );

		if( string.IsNullOrEmpty( p.SKPrefabName ) ) {
		
			return null;
		}

		// Bundle packs return the prefab asset itself, while the Resources path returns a new
		// instance.
		if( p.Bundle ) {

			AssetBundle bundle = AssetBundleLoaderManager.getAssetBundle( ServerOffersLoader.BUNDLE_NAME );

			return bundle.LoadAsset( p.SKPrefabName ) as GameObject;
		}

		UnityEngine.Object go = Resources.Load( string.Format( "Prefabs/{0}", p.SKPrefabName ) );
		if( go ) {
		
			return UnityEngine.Object.Instantiate( go ) as GameObject;
		}

		return null;
	}

	/**
	 * Instantiates the ui panel prefab for this pack if exists.
	 * Should not return null if this pack has a ui panel prefab.
	 * 
	 * @return A game object with the ui panel
	 */
	public static GameObject InstantiatePanelPrefab( int index ) {
	
		Pack p = GetPack( index );

		if( string.IsNullOrEmpty( p.UIPanelPrefab ) ) {
		
			return null;
		}

		if( p.Bundle ) {

			AssetBundle bundle = AssetBundleLoaderManager.getAssetBundle( ServerOffersLoader.BUNDLE_NAME );

			return bundle.LoadAsset( p.UIPanelPrefab ) as GameObject;
		}

		UnityEngine.Object go = Resources.Load( string.Format( "Prefabs/{0}", p.UIPanelPrefab ) );
		if( go ) {
		
			return UnityEngine.Object.Instantiate( go ) as GameObject;
		}

		return null;
	}

	public static GameObject InstantiatePanelPrefab( Pack p ) {
		
		if( string.IsNullOrEmpty( p.UIPanelPrefab ) ) {
			
			return null;
		}
		
		if( p.Bundle ) {
			
			AssetBundle bundle = AssetBundleLoaderManager.getAssetBundle( ServerOffersLoader.BUNDLE_NAME );
			
			return bundle.LoadAsset( p.UIPanelPrefab ) as GameObject;
		}
		
		UnityEngine.Object go = Resources.Load( string.Format( "Prefabs/{0}", p.UIPanelPrefab ) );
		if( go ) {
			
			return UnityEngine.Object.Instantiate( go ) as GameObject;
		}
		
		return null;
	}

	public static List<Pack> ObtainWeaponsPack() {

		return packs.FindAll( weaponPackPred );
	}

	private static bool weaponPackPred( Pack p ) {

		bool aux = true;		// True if no predicate
		if( p.Pred != null ) {
		
			aux = p.Pred( p );
		}

		// Weapon packs are PType 10, 12 or 20 and must pass their predicate. A pack with no
		// predicate counts as passing.
		return aux && (p.PType==10 || p.PType==12 || p.PType==20);
	}

	public static void NotifyPurchase( string idProduct ) {
	
		// The event is null when nothing is subscribed.
		if( OnPackPurchased != null ) {
		
			OnPackPurchased( idProduct );
		}
	}

	/**
	 * This way the ui will update the data if currently
	 * it is opened :)
	 */
	private static void synchronizePacks() {
	
		// Lets an open UI refresh with the local version after a reload.
		if( OnNewPacks != null ) {
		
			OnNewPacks( IAPsLoader.GetLocalVersion() );
		}
	}

}
