/*
 * Holds only a reference to an engine smoke particle system.
 */
using UnityEngine;

// 发动机: 启动时的烟
public class CarMachineCtrl : MonoBehaviour
{
    public ParticleSystem engineSmoke;
}
