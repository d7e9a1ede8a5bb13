/*
 * One-shot checkpoint. When an object whose root is tagged Player enters, it deactivates its own
 * GameObject and posts TriggerCheckPoint.
 */
using System;
using UnityEngine;

// 检查点: 玩家进入后发消息, 然后消失
public class MessageTrigger : MonoBehaviour
{
    [Serializable]
    public class RandomObject
    {
        public int itemIndex = -1;
    }

    public RandomObject randomObject;

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.root.tag == "Player")
        {
            gameObject.SetActive(false);
            NotificationCenter.DefaultCenter.PostNotification(this, "TriggerCheckPoint");
        }
    }
}
