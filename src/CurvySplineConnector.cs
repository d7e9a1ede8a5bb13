/*
 * Joins splines whose ends lie close together into longer splines. ConnectCurvySplines walks
 * sourceSplineList and asks SearchConnectableSpline for a partner whose matching end lies within
 * connectMaxOffset of the current spline's end. AddConnectSpline then copies the partner's control
 * points onto the surviving spline, and the other spline's object is destroyed. The connector type
 * decides which ends are compared and where the copied points go, and both helpers receive the
 * same type. Emptied slots are cleared from the list at the end.
 */
using UnityEngine;
using FluffyUnderware.Curvy;
using System.Collections.Generic;
using ExtensityMethodLibrary;

public class CurvySplineConnector : MonoBehaviour {
    public CurvySplineConnectorType targetConnectType = CurvySplineConnectorType.LastConnectFirst;

    public float connectMaxOffset = 0.5f;
    public bool ignoreHeighOffset = true;
    public bool combineTheTwoConnectPointToOnePoint = true;
    public List<CurvySpline> sourceSplineList = new List<CurvySpline>();
    public List<CurvySpline> resultSplineList = new List<CurvySpline>();

    public void Reset() {
        // Appends child splines without clearing the list first, so resetting twice can list a
        // spline twice.
        sourceSplineList.AddRange(gameObject.GetComponentsInChildren<CurvySpline>());
    }

    [ContextMenu("ConnectCurvySplines")]
    
    //拼接所有的需要拼接的线条
    public void ConnectCurvySplines() {

        //对每根线条，寻找可以连接的线条
        for (int i = 0; i < sourceSplineList.Count; i++) {
            // Skips slots whose spline was destroyed by an earlier merge.
            if(sourceSplineList[i] == null) continue;

            //选择可以连接的线条
            CurvySpline pairSpline = SearchConnectableSpline(sourceSplineList[i], sourceSplineList,targetConnectType);

            //拿到此线条
            CurvySpline keyTargetSpline = sourceSplineList[i];

            ////线条连接算法，比较更长的线条效果更佳
            if (pairSpline != null) {
                //如果当前线条的点多于
                if(keyTargetSpline.ControlPoints.Count >= pairSpline.ControlPoints.Count || targetConnectType == CurvySplineConnectorType.LastConnectFirst) {
                    // With LastConnectFirst the current spline always absorbs the partner, so the
                    // partner's start follows the current spline's end. For the other types, the
                    // spline with at least as many control points survives; for example, one with
                    // 12 points absorbs one with 5.
                    AddConnectSpline(ref keyTargetSpline, ref pairSpline, combineTheTwoConnectPointToOnePoint,targetConnectType);
                    // In either branch the loop then steps i back, so this slot is searched again
                    // and a merged spline can keep chaining onto further partners.
                    pairSpline.gameObject.DestroyObject();
                }
                else {
                    AddConnectSpline(ref pairSpline, ref keyTargetSpline, combineTheTwoConnectPointToOnePoint,targetConnectType);
                    keyTargetSpline.gameObject.DestroyObject();
                }

                //防止漏掉线条
                i--;
            }



        }

        //处理掉空线条
        ExtensityMethod.ClearNullItem(ref sourceSplineList);
    }




    //A->B  ,A连接上外部一条线  B
    public void  AddConnectSpline(ref CurvySpline target, ref CurvySpline additionConnectSpline,bool ignoreFirstPoint,CurvySplineConnectorType connectType = CurvySplineConnectorType.LastConnectFirst) {
        // ignoreFirstPoint drops the partner's point that lies on the joint, so the merged spline
        // has one point there instead of two; the caller passes
        // combineTheTwoConnectPointToOnePoint.
        if(additionConnectSpline == null)
            return;

        List<Vector3> realAddtionPoints = new List<Vector3>();

        //尾巴接着头
        if(connectType == CurvySplineConnectorType.LastConnectFirst) {
            // Tail to head: partner points are appended in their own order after the target's last
            // point. Target T0..T3 and partner P0..P2 give T0..T3, P1, P2 when the joint point is
            // dropped.
            for (int i = 0; i < additionConnectSpline.ControlPointCount; i++) {

                if (ignoreFirstPoint && i == 0)
                    continue;

                realAddtionPoints.Add(additionConnectSpline.ControlPoints[i].Position);
            }

            target.Add(realAddtionPoints.ToArray());
        }

        //头接着头
        if (connectType == CurvySplineConnectorType.FirstConnectFirst) {
           
            // Head to head: each partner point is added and moved to the first sibling slot, so
            // the points end up reversed in front of the target. P0..P2 with the joint dropped
            // gives P2, P1, T0 and so on. The spline is refreshed once, after all the moves.
            for (int i = 0; i < additionConnectSpline.ControlPointCount; i++) {

                if (ignoreFirstPoint && i == 0)
                    continue;

                realAddtionPoints.Add(additionConnectSpline.ControlPoints[i].Position);
                
                CurvySplineSegment curve = target.Add(true);
                curve.Position = additionConnectSpline.ControlPoints[i].Position;
                curve.transform.SetSiblingIndex(0);
            }
            
            target.RefreshImmediately();
        }

        //尾巴接着尾巴
        if(connectType == CurvySplineConnectorType.LastConnectLast) {
            // Tail to tail: the partner is walked from its last point backwards and appended, so
            // P0..P2 makes the target T0..Tn, P1, P0. Here the skipped joint point is the
            // partner's last one.
            for (int i = additionConnectSpline.ControlPointCount - 1; i >=0  ; i--) {

                if (ignoreFirstPoint && i == additionConnectSpline.ControlPointCount - 1)
                    continue;

                realAddtionPoints.Add(additionConnectSpline.ControlPoints[i].Position);
            }

            target.Add(realAddtionPoints.ToArray());
        }
    }






    //寻找可以和它连接的线条
    public CurvySpline SearchConnectableSpline(CurvySpline target,List<CurvySpline> searchList, CurvySplineConnectorType connectType = CurvySplineConnectorType.LastConnectFirst) {
        CurvySpline  result = null;

        

        //刷新数据
        target.RefreshImmediately(true, true, false);

        //根据是尾巴，还是头部去搜索，key is head or last , then search the list whether it can connect to key
        //尾巴去连接第一个锚点
        Vector3 vecTemp = Vector3.zero;
        // For LastConnectFirst and LastConnectLast, the target's last visible point is the one
        // compared; the FirstConnectFirst branch below replaces it with the first visible point.
        Transform checkPoint = target.LastVisibleControlPoint.Transform;

        if (connectType== CurvySplineConnectorType.LastConnectFirst) { 
            for (int i = 0; i < searchList.Count; i++) {
                if (searchList[i] == null || searchList[i] == target)
                    continue;

                searchList[i].RefreshImmediately(true, true, false);
                vecTemp = checkPoint.position - searchList[i].FirstVisibleControlPoint.Transform.position;

                // Ignoring the height offset compares only horizontal distance, so ends at
                // different heights can still match.
                if (ignoreHeighOffset) {
                    vecTemp.y = 0;
                }

                //判断距离
                if (vecTemp.magnitude < connectMaxOffset) {
                    result = searchList[i];
                    Debug.Log("Connect : " + target.name + " --> " + searchList[i].name);
                    break;
                }
            }
        }

        //尾巴连接最后一个锚点
        if (connectType == CurvySplineConnectorType.LastConnectLast) {

            checkPoint = target.LastVisibleControlPoint.Transform;
            for (int i = 0; i < searchList.Count; i++) {
                if (searchList[i] == null || searchList[i] == target)
                    continue;

                searchList[i].RefreshImmediately(true, true, false);
                vecTemp = checkPoint.position - searchList[i].LastVisibleControlPoint.Transform.position;


                if (ignoreHeighOffset) {
                    vecTemp.y = 0;
                }

                //判断距离
                if (vecTemp.magnitude < connectMaxOffset) {
                    result = searchList[i];
                    Debug.Log("Connect : " + target.name + " --> " + searchList[i].name);
                    break;
                }
            }
        }


        //头部连接第一个锚点
        if (connectType == CurvySplineConnectorType.FirstConnectFirst) {

            checkPoint = target.FirstVisibleControlPoint.Transform;
            for (int i = 0; i < searchList.Count; i++) {
                if (searchList[i] == null || searchList[i] == target)
                    continue;

                searchList[i].RefreshImmediately(true, true, false);
                vecTemp = checkPoint.position - searchList[i].FirstVisibleControlPoint.Transform.position;
                if (ignoreHeighOffset) {
                    vecTemp.y = 0;
                }

                //判断距离
                if (vecTemp.magnitude < connectMaxOffset) {
                    result = searchList[i];
                    Debug.Log("Connect : " + target.name + " --> " + searchList[i].name);
                    break;
                }
            }
        }


        return result;

    }
}
