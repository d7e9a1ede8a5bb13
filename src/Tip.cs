using UnityEngine;
using DG.Tweening;

public class Tip : MonoBehaviour {
		
		/// <summary>
		/// 阅读结束
		/// </summary>
		public bool readOver = false;
		
		/// <summary>
		/// 开始
		/// </summary>
	void Start () {
		DOVirtual.DelayedCall(1, ReadOver);
		TimeManager.scale = 0;
	}
		
		/// <summary>
		/// 阅读结束
		/// </summary>
		void ReadOver () {
			readOver = true;
		}
		
		/// <summary>
		/// Update this instance.
		/// </summary>
		void Update () {
		if (readOver && Input.GetMouseButtonDown(0)){
				Destroy(gameObject);
						TimeManager.scale = 1;
		}
	}
}
