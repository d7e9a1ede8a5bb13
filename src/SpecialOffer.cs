using UnityEngine;
using UnityEngine.UI;

/// <summary>
///  特别提供
/// </summary>
public class SpecialOffer : SDKComponent {

	/// <summary>
	/// 项目钥匙（将会传给SDK中）
	/// </summary>
	public string key;
	
	/// <summary>
	/// 添加现金
	/// </summary>
	public int AddCoin;
	
	/// <summary>
	/// 是否删除广告（若对应计费点或处理了则需要开启）
	/// </summary>
	public bool removeAd;
	
	/// <summary>
	/// 点击购买
	/// </summary>
	public void ClickBuy () {
		SDKManager.Instance().BillItem(this , key);
	}

	/// <summary>
	/// 购买已成功
	/// </summary>
	public override void BuySucceeded () {
		Main.Sington().GetUserData().money += AddCoin;
		Debug.Log("BuyOK");
		if (removeAd) {
		}
		Destroy (gameObject);
	}
}
