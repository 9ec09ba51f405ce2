/*
 * Each frame moves this object to the main camera's x, y or both while keeping its own z, then
 * adds Offset when Addit is Offset.
 */
using UnityEngine;

public class CameraFollowScr : MonoBehaviour
{
    private GameObject CamrObjt;
    public Vector3 Offset;
    public enum FolowTypes {  Instant, Followed };
    public enum FollowTyper { JustX, JustY, Both };
    public enum Addits { None, Offset, };
    public FolowTypes Type;
    public FollowTyper Follow;
    public Addits Addit;

    // Start is called before the first frame update
    void Start()
    {
        // The camera is looked up by tag once, at Start, so a camera tagged or replaced later is
        // not followed.
        CamrObjt = GameObject.FindGameObjectWithTag("MainCamera");
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 Gofer = Vector3.zero;
        switch (Type)
        {
            case FolowTypes.Instant:
                switch (Follow)
                {
                    case FollowTyper.JustX:
                        Gofer = new Vector3(CamrObjt.transform.position.x, transform.position.y, transform.position.z);
                        break;
                    case FollowTyper.JustY:
                        Gofer = new Vector3(transform.position.x, CamrObjt.transform.position.y, transform.position.z);
                        break;
                    case FollowTyper.Both:
                        Gofer = new Vector3(CamrObjt.transform.position.x, CamrObjt.transform.position.y, transform.position.z);
                        break;
                }
                break;
        }
        switch (Addit)
        {
            case Addits.None:
                break;
            case Addits.Offset:
                // Offset is added after the copy; e.g. Both with Offset (0, 2, 0) places the
                // object 2 units above the camera.
                Gofer += Offset;
                break;
        }
        transform.position = Gofer;
    }
}
