/*
 * Serializable data for prologue slides: a background texture plus text blocks, each an array of
 * lines.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PrologueSlidersBuilder{
	//Textures,
	public Texture2D BgTexture;
	//Handlers;
	public List<PrologueSliderTextBuilder>Texters = new List<PrologueSliderTextBuilder>();
}//Class;

[System.Serializable]
public class PrologueSliderTextBuilder{
	public string[] TextLines;
}//Class;
