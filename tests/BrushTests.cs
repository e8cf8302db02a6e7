/*
 * Checks two brush helpers by their behaviour: a group reparents added objects under itself, and
 * CleanUp removes the group together with them. A stroke appends points in order, returns the last
 * one as current and hands out its own list, so clearing that list empties the stroke.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BrushTests
{
    [Fact]
    public void AGroupHoldsItsObjectsAndCleanUpDestroysThemWithIt()
    {
        qb_Group group = new GameObject("Group").AddComponent<qb_Group>();
        GameObject item = new GameObject("Item");
        group.AddObject(item);
        Assert.Same(group.transform, item.transform.parent);
        group.CleanUp();
        Assert.Null(GameObject.Find("Group"));
        Assert.Null(GameObject.Find("Item"));
    }

    [Fact]
    public void AStrokeAppendsPointsAndHandsOutItsLiveList()
    {
        qb_Stroke stroke = new qb_Stroke();
        stroke.AddPoint(Vector3.zero, Vector3.up, Vector3.forward);
        qb_Point last = stroke.AddPoint(Vector3.up, Vector3.up, Vector3.forward);
        Assert.Same(last, stroke.GetCurPoint());
        Assert.Equal(new[] { Vector3.zero, Vector3.up }, stroke.GetPoints().Select(point => point.position));
        stroke.GetPoints().Clear();
        Assert.Empty(stroke.GetPoints());
    }
}
