/*
 * Camera that follows the object tagged Target. It sits 1 unit up and 2.3 units forward in the
 * target's local space and is turned 180 degrees to face it. Until the target is found, it
 * searches again every frame.
 */
using UnityEngine;

public class TargetCamScript : MonoBehaviour 
{
    GameObject Target;
	
    void Start()
    { }
	 

    void Update () 
    {
        if (Target)
        {
            gameObject.transform.position = Target.transform.TransformPoint(0, 1, 2.3f);
            Quaternion rot = Quaternion.Euler(Target.transform.rotation.eulerAngles.x, Target.transform.rotation.eulerAngles.y + 180, Target.transform.rotation.eulerAngles.z);
            gameObject.transform.rotation = rot;
        }
        else 
        {
            Target = GameObject.FindGameObjectWithTag("Target");
        }
	}
}
