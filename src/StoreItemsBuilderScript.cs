/*
 * Serializable data for one store item: base price, name and four text lines.
 */
using UnityEngine;

[System.Serializable]
public class StoreItemsBuilderScript {

	public int BasePrice;
	public string ItemName;
	public string ItemLine1;
	public string ItemLine2;
	public string ItemLine3;
	public string ItemLine4;

}
