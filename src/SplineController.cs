using UnityEngine;
using System.Collections;

/// <summary>
/// A flight path through the children of SplineRoot, taken in name order and reached at even
/// times over Duration seconds.
/// </summary>
public class SplineController : MonoBehaviour
{
    public GameObject SplineRoot;
    public float Duration = 10;
    private SplineNode[] mNodes;

    public void GetAllChildAndInit()
    {
        ArrayList children = new ArrayList();
        foreach (Transform child in SplineRoot.transform)
        {
            children.Add(child);
        }
        children.Sort(new GameObjectNameComparer());
        mNodes = new SplineNode[children.Count];
        for (int i = 0; i < children.Count; i++)
        {
            Transform t = (Transform)children[i];
            mNodes[i] = new SplineNode(t.position, t.rotation, Duration * i / (children.Count - 1), new Vector2(0, 1));
        }
    }

    /// <summary>
    /// The point at time t on a Catmull-Rom curve through the nodes; null past the last node.
    /// </summary>
    public PositionAndRotationValue getPointAtTime(float t)
    {
        int last = mNodes.Length - 1;
        if (t < 0 || t > mNodes[last].ArrivalTime)
        {
            return null;
        }
        int i = 0;
        while (i < last - 1 && mNodes[i + 1].ArrivalTime < t)
        {
            i++;
        }
        float u = (t - mNodes[i].GetLeaveTime()) / (mNodes[i + 1].ArrivalTime - mNodes[i].GetLeaveTime());
        Vector3 p0 = mNodes[i == 0 ? 0 : i - 1].Point;
        Vector3 p1 = mNodes[i].Point;
        Vector3 p2 = mNodes[i + 1].Point;
        Vector3 p3 = mNodes[i + 2 > last ? last : i + 2].Point;
        PositionAndRotationValue val = new PositionAndRotationValue();
        val.p = 0.5f * (2 * p1 + (p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * u * u + (3 * p1 - p0 - 3 * p2 + p3) * u * u * u);
        val.r = Quaternion.Lerp(mNodes[i].Rot, mNodes[i + 1].Rot, u);
        return val;
    }
}
