// Stand-in for the CnControls add-on (replacement): on-screen d-pad buttons that drive named axes.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string name)
        {
            float v = 0f;
            foreach (DpadAxis a in DpadAxis.pressed)
                if (a != null && a.AxisName == name && a.Live)
                    v += a.AxisMultiplier;
            return v;
        }
    }

    public class DpadAxis : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        internal static readonly List<DpadAxis> pressed = new List<DpadAxis>();

        static DpadAxis()
        {
            Host.Resetting += pressed.Clear;
        }

        public string AxisName;
        public float AxisMultiplier;

        public int LastFingerId { get; private set; } = -1;

        // False while a disabled DpadInputHelper above pauses the input.
        internal bool Live
        {
            get
            {
                DpadInputHelper h = GetComponentInParent<DpadInputHelper>();
                return h == null || h.enabled;
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (!Live)
                return;
            LastFingerId = eventData.pointerId;
            if (!pressed.Contains(this))
                pressed.Add(this);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            TryRelease(eventData.pointerId);
        }

        public void TryRelease(int fingerId)
        {
            if (fingerId != LastFingerId)
                return;
            LastFingerId = -1;
            pressed.Remove(this);
        }
    }

    // On the controls' root: the game disables it to pause the d-pad input under it.
    public class DpadInputHelper : MonoBehaviour
    {
    }
}
