/*
 * Shrinks this object linearly from its starting x-scale to nothing over one second, then destroys
 * it; after 0.5 s, a start scale of 2 is 1 on every axis.
 */
using System.Collections;
using UnityEngine;
public class Shadow : MonoBehaviour
{
    private float scaleMult;
    private float startScale;
    private void Start()
    {
        startScale = transform.localScale.x;
        scaleMult = 1;
        StartCoroutine(DestroyShadow());
    }

    private void Update()
    {
        scaleMult -= Time.deltaTime;
        float curScale = startScale * scaleMult;
        transform.localScale = new Vector3(curScale, curScale, curScale);
    }
    IEnumerator DestroyShadow()
    {
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
    }
}
