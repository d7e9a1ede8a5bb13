/*
 * Fills a cash shop's buy buttons from parallel inspector lists. GetCashButtons collects
 * BuyCashButton components under this object and orders them. FillInfos must run after it: by
 * position, it copies each button's key, price, coin amount and icon, and marks the last hotCount
 * buttons as hot. Back returns to the previously recorded scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// 商店
/// </summary>
public class Shop : MonoBehaviour {
	
	/// <summary>
	/// 子部件（自动收集）
	/// </summary>
	public List<BuyCashButton> cashButtons = new List<BuyCashButton>();

	public List<Sprite> cashButtonsIcons = new List<Sprite>();
	
	/// <summary>
	/// 购买项钥匙
	/// </summary>
	public List<string> itemsPurchaseKey = new List<string>();
	
	/// <summary>
	/// 购买项价格
	/// </summary>
	public List<float> itemsPurchasePrice = new List<float>();

	/// <summary>
	/// 添加现金数量
	/// </summary>
	public List<int> itemsAddCoinCount = new List<int>();

	// 热门数量
	public int hotCount = 3;

	/// <summary>
	/// 获取按钮
	/// </summary>
	[ContextMenu("GetCashButtons")]
	public void GetCashButtons() {
		cashButtons.Clear();

		cashButtons.AddRange(gameObject.GetComponentsInChildren<BuyCashButton>());
		// Orders buttons by ascending sibling index, so button i pairs with entry i of every list
		// in FillInfos.
		cashButtons.Sort((a,b) => {
			return a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex();
		});
	}

	/// <summary>
	/// 填充信息
	/// </summary>
	[ContextMenu("FillInfos")]
	public void FillInfos() {
		// Each list is read at index i, so each list needs at least cashButtons.Count entries or
		// the indexing throws.
		for (int i = 0; i < cashButtons.Count; i++) {
			cashButtons[i].key = itemsPurchaseKey[i];
			cashButtons[i].price = itemsPurchasePrice[i];
			cashButtons[i].AddCoin = itemsAddCoinCount[i];

			// 填充信息
			cashButtons[i].FillInfo();
			// 填充Icon
			cashButtons[i].icon.sprite = cashButtonsIcons[i];
			cashButtons[i].icon.SetNativeSize ();
			// With 6 buttons and hotCount 3, indices 0–2 hide the hot badge and 3–5 show it. A
			// hotCount of 0 hides every badge.
			if (i < cashButtons.Count - hotCount) {
				if (cashButtons[i].hotImage) {
					cashButtons[i].hotImage.gameObject.SetActive(false);
				}
			} 
			else {
				if (cashButtons[i].hotImage) {
					cashButtons[i].hotImage.gameObject.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// 返回
	/// </summary>
	public void Back () {
		// A return to "Garage" goes through Loading.LoadScene with the "Loading" scene. Any other
		// previous scene uses ChangeScene.StartChange.
		if (ChangeScene.lastSceneName == "Garage") {
			Loading.LoadScene(ChangeScene.lastSceneName, "Loading");
		}
		else {
			ChangeScene.StartChange(ChangeScene.lastSceneName, 2);
		}
	}

	
	private void OnBuy1 () {
		
	}
	private void OnBuy2 () {
		
	}
	private void OnBuy3 () {
		
	}
	private void OnBuy4 () {
	
	}
	private void OnBuy5 () {
		
	}
	
	private void OnBuy6 () {
		
	}
}
