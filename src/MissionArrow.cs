/*
 * Turns this transform to face lookTarget every frame while one is set, and recolours the first
 * Graphic found in its children.
 */
using UnityEngine;
using UnityEngine.UI;

// 指向目标的箭头
public class MissionArrow : MonoBehaviour
{
    public Transform lookTarget;

    void Update()
    {
        if (lookTarget != null)
        {
            transform.LookAt(lookTarget);
        }
    }

    public void ChangeColor(Color color)
    {
        GetComponentInChildren<Graphic>().color = color;
    }
}
