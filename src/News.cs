using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One news of the main menu's carousel, as NewsLoader reads it. ID is also the saved key that
/// marks it claimed; a OneTime news hides in later sessions once claimed; ReloadScene reloads the
/// menu after its prizes are given.
/// </summary>
public class News {
	public string		ID			{get; set;}
	public string		Title		{get; set;}
	public string		Text		{get; set;}
	public Texture		Img			{get; set;}
	public bool			OneTime		{get; set;}
	public bool			ReloadScene	{get; set;}
	public List<Prize>	Prizes		{get; set;}
}
