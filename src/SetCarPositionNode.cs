using UnityEngine;

// 标记: 关卡里巴士的出生位置
public class SetCarPositionNode : MonoBehaviour
{
}
