/*
 * Shows another TextMesh as a drop shadow. Every frame it copies the target's text and moves to
 * the target's position plus OffsetX, OffsetY and OffsetZ, drawn in TextColor, which Start sets
 * once.
 */
using UnityEngine;

public class ShadowTextScript : MonoBehaviour {

    public GameObject TargetText;

    private TextMesh TextToCopy;
    private TextMesh ShadowText;

    public float OffsetY;
    public float OffsetX; 
    public float OffsetZ; 
    public Color TextColor; 

    void Start ()
    {
        TextToCopy = TargetText.GetComponent<TextMesh>();
        ShadowText = GetComponent<TextMesh>();
        ShadowText.color = TextColor; 
    }

void Update ()
    {
        transform.position = new Vector3(TargetText.transform.position.x + OffsetX, TargetText.transform.position.y + OffsetY, TargetText.transform.position.z + OffsetZ);
        ShadowText.text = TextToCopy.text;
    }
}
