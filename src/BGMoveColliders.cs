/*
 * When a collider tagged Object enters this trigger, it shifts the grandparent transform cached in
 * Awake along one axis, picked by the first flag that is set; negative flips the step.
 */
using UnityEngine;

public class BGMoveColliders : MonoBehaviour
{
    public bool vertical;
    public bool horizontal;
    public bool depth;
    public bool negative;

    private float sign;

    private Transform layer;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Object"))
        {
            // The x step scales with the layer's width: a localScale.x of 2 gives 8 * 2 / 2 = 8
            // units.
            if (vertical)
                layer.position = new Vector3(layer.position.x + 8 * layer.localScale.x /2 * sign, layer.position.y, layer.position.z);
            else if (horizontal)
                layer.position = new Vector3(layer.position.x, layer.position.y + 8 * sign, layer.position.z);
            else if (depth)
                transform.parent.parent.position = new Vector3(layer.position.x, layer.position.y, layer.position.z + 10 * sign);
        }
    }

    void Awake()
    {
        layer = transform.parent.parent;
        if (negative) sign = -1f;
        else sign = 1f;
    }
}
