/*
 * Lets an obstacle be reset to its starting pose either as a kinematic wall, tinted by whether it
 * speeds up bounces, or as a free body tagged Movable. The tags and gainSpeed are what Labrab7
 * reads on contact.
 */
using System.Collections.Generic;
using UnityEngine;
public class Obstacle : MonoBehaviour
{
    public List<Material> materials;
    public bool gainSpeed;

    private Rigidbody rb;
    private MeshRenderer mr;
    private Vector3 startPos;
    private Quaternion startRot;
    private void Awake()
    {
        startPos = transform.position;
        startRot = transform.rotation;
        rb = GetComponent<Rigidbody>();
        mr = GetComponent<MeshRenderer>();
    }

    public void SetStatic(bool gain)
    {
        transform.SetPositionAndRotation(startPos, startRot);
        gainSpeed = gain;
        rb.isKinematic = true;
        gameObject.tag = "Obstacle";
        // The materials list needs at least three entries: index 0 plain, 1 speed-gain, 2 movable.
        if (gain)
            mr.material = materials[1];
        else
            mr.material = materials[0];
    }
    public void SetDynamic()
    {
        transform.SetPositionAndRotation(startPos, startRot);
        rb.isKinematic = false;
        rb.linearVelocity = rb.angularVelocity = Vector3.zero;
        gameObject.tag = "Movable";
        mr.material = materials[2];
    }
}
