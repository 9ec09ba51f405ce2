/*
 * Serializable containers for epilogue text: a titled item holds blocks of lines, and each block's
 * AfterDialogTime is read as the delay after it finishes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EpilogueTextBuilderInsideScr
{
	public float AfterDialogTime = 1f;
	public List<string> Liners = new List<string>();
	
	public List<bool> Doners = new List<bool>();
}
[Serializable]
public class EpilogueTextBuilderScr
{
	public string Titler;
	public bool DoneWritting;
	public List<EpilogueTextBuilderInsideScr> Liners = new List<EpilogueTextBuilderInsideScr>();
}
