/*
 * Runs an action behind a fade of the level's black panel: fade in over 0.3 s, call the action,
 * then fade out and hide the panel unless keepBlack is set. SetUpdate(true) runs the tweens on
 * unscaled time, so the transition still plays while the game is paused.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace LPHintInfo
{
    // 黑屏过渡: 关卡黑幕渐黑, 执行动作, 再渐亮 (keepBlack 时停在黑屏); 不受时间缩放影响
    public static class HintInfoManage
    {
        public static void PlayBlackEffect(Action action, bool keepBlack)
        {
            Image black = CarParkGameRule.single != null ? CarParkGameRule.single.blackPanel : null;
            if (black == null)
            {
                // When there is no rule instance or no panel, the action still runs after the same
                // 0.3 s delay, just without a fade.
                DOVirtual.DelayedCall(0.3f, () => action());
                return;
            }
            // The panel needs a CanvasGroup. Alpha is reset to 0 so every call starts fully
            // transparent.
            CanvasGroup group = black.GetComponent<CanvasGroup>();
            black.gameObject.SetActive(true);
            group.alpha = 0;
            group.DOFade(1, 0.3f).SetUpdate(true).OnComplete(() =>
            {
                action();
                if (!keepBlack)
                {
                    group.DOFade(0, 0.3f).SetUpdate(true).OnComplete(() => black.gameObject.SetActive(false));
                }
            });
        }
    }
}
