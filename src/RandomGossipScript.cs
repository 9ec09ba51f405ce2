using UnityEngine;

/// <summary>
/// Three gossip options of four lines each, read by the localization builder.
/// </summary>
public class RandomGossipScript : MonoBehaviour {

	public string Opt1Line1;
	public string Opt1Line2;
	public string Opt1Line3;
	public string Opt1Line4;

	public string Opt2Line1;
	public string Opt2Line2;
	public string Opt2Line3;
	public string Opt2Line4;

	public string Opt3Line1;
	public string Opt3Line2;
	public string Opt3Line3;
	public string Opt3Line4;
}
