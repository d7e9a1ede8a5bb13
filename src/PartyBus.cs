/*
 * Holds a reference to the body currently attached to this vehicle.
 */
using UnityEngine;

// 拖挂的车: 当前连着的车身
public class PartyBus : MonoBehaviour
{
    public GameObject nowConnetBody;
}
