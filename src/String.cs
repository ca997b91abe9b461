/*
 * Draws a three-point line from obj1 through this object to obj2, refreshed each frame so it
 * follows both ends as they move.
 */
using UnityEngine;
public class String : MonoBehaviour
{
    public Transform obj1;
    public Transform obj2;

    private LineRenderer lr;
    private void Awake()
    {
        lr = GetComponent<LineRenderer>();
        lr.positionCount = 3;
    }

    private void Update()
    {
        lr.SetPosition(0, obj1.position);
        lr.SetPosition(1, transform.position);
        lr.SetPosition(2, obj2.position);
    }
}
