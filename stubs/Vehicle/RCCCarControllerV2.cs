// Stand-in for the vehicle physics add-on (plain stand-in; no physics here): RCCCarControllerV2.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl = true;
    public float speed;
}
