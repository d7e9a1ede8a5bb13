/*
 * Collects the splines under root whose direct parent's name contains parentKeyStr. The search
 * recurses into children that have no spline, but never looks below an object that has one, so
 * splines nested under another spline are not collected.
 */
using UnityEngine;
using FluffyUnderware.Curvy;
using System.Collections.Generic;

//搜索该结构下面所有子类线条
public class CurvySplineSelector : MonoBehaviour {
    public Transform root;
    public string parentKeyStr;
    public CurvyInterpolation interpolationType;
    public List<CurvySpline> childrenSpline = new List<CurvySpline>();
    public List<CurvySpline> cloneSplineList = new List<CurvySpline>();

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    [ContextMenu("SearchChildrenSpline")]
    public void SearchChildrenSpline() {
        if (root == null)
            return;

        // The list is cleared before each search, so results never pile up across runs.
        childrenSpline.Clear();
        SearchChildrenSpline(root, ref childrenSpline);
    }

    public void SearchChildrenSpline(Transform target,ref List<CurvySpline> resultList) {
        for (int i = 0; i < target.childCount; i++) {
            var child = target.GetChild(i);
            var curvySpline = child.gameObject.GetComponent<CurvySpline>();

            if (curvySpline != null) {
                if (target.name.Contains(parentKeyStr))
                    resultList.Add(curvySpline);
            }
            else {
                SearchChildrenSpline(child, ref resultList);
            }
        }
    }
}
