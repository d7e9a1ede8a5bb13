/*
 * Turns all nitro effect objects on or off together, according to flag.
 */
using UnityEngine;

// 氮气加速特效
public class NosControl : MonoBehaviour
{
    public GameObject[] nosEffects;

    public void NosToogle(bool flag)
    {
        foreach (GameObject effect in nosEffects)
        {
            effect.SetActive(flag);
        }
    }
}
