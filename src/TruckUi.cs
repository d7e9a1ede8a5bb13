using UnityEngine;

// 卡车界面 (场景里的普通组件)
public class TruckUi : MonoBehaviour
{
}
