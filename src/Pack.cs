/*
 * Holds one store pack's description as settable properties: product id, name, price and currency,
 * deal window, bundle flag, prefab names, region and weapon ids. It has no behaviour of its own;
 * the code that creates a pack fills these values.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using GameAnalyticsSDK;

public class Pack {
    public  string	Money			{get; set;}	// Currency
    public string	Name			{get; set;}
    public string	IDProduct		{get; set;}
    public int		Prize			{get; set;}
    public int		Percentage		{get; set;}
    public int		PType			{get; set;}
    public int		Icon			{get; set;}
    public bool		Deal			{get; set;}	// if there is a deal
    public int		Start			{get; set;}	// start time of pack
    public int		End				{get; set;}	// end time of pack
    public bool		Bundle			{get; set;}	// is bundle / resource pack
    public string	SKPrefabName	{get; set;}
    public string	UIPanelPrefab	{get; set;}
    public int 		Region 			{get; set;}
    public int 		WeaponId 		{get; set;}
    public int 		Weapon2Id 		{get; set;}
    /// <summary>
    /// Holds a test over a Pack; this class never calls it, so the code holding the pack decides
    /// when it is evaluated.
    /// </summary>
    public Predicate<Pack> Pred 	{get; set;}
}
