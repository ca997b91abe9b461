/*
 * Traces a light ray through slabs of optical media and a resizable lens and redraws it every
 * frame with a LineRenderer. AddMaterial lines slabs up from x = -5 toward +x and moves the air
 * block just past the last one. SimulateRay casts from this object along angle degrees and bends
 * the ray at each hit with Snell's law, using the hit's OpticMaterial index, so every collider the
 * ray can reach is expected to carry an OpticMaterial.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OpticMaterial : MonoBehaviour
{
    public float refractiveIndex;
}

public class Labrab9 : MonoBehaviour
{
    public GameObject materialPrefab;
    public GameObject lense;
    public List<Material> colors;
    public Transform air;

    public Vector2 lenseSize = Vector2.one;
    public float lenseRefractiveIndex = 1;
    public float angle;
    public float thickness;
    public float refractiveIndex;

    private List<OpticMaterial> materials = new List<OpticMaterial>();
    private List<Vector3> rayPath = new List<Vector3>();
    private LineRenderer lineRenderer;
    private Vector3 lastMatPos;

    private void Update()
    {
        SimulateRay();
    }

    private void Start()
    {
        lineRenderer = GetComponent<LineRenderer>();
        lastMatPos = Vector3.left * 5;

        HideLense();
    }

    public void Restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void UpdateLense()
    {
        lense.transform.localScale = new Vector3(lenseSize.x, lenseSize.y, 1);
        lense.GetComponentInChildren<OpticMaterial>().refractiveIndex = lenseRefractiveIndex;
    }

    public void AddMaterial()
    {
        // Slabs abut: from x = -5, a 2-unit slab is centered at -4 and spans -5 to -3; the next
        // slab starts at -3, and air moves to -2.5.
        Vector3 spawnPos = lastMatPos + thickness / 2 * Vector3.right;
        GameObject medium = Instantiate(materialPrefab, spawnPos, Quaternion.identity);
        Transform matTransform = medium.transform;
        matTransform.localScale = new Vector3(thickness, matTransform.localScale.y, matTransform.localScale.z);

        OpticMaterial mat = matTransform.GetComponent<OpticMaterial>();
        mat.refractiveIndex = refractiveIndex;
        materials.Add(mat);

        MeshRenderer mr = matTransform.GetComponent<MeshRenderer>();
        // Count is read after the add, so the first slab takes colors[1 % colors.Count].
        mr.material = colors[materials.Count % colors.Count];

        lastMatPos += thickness * Vector3.right;

        air.position = lastMatPos + 0.5f * Vector3.right;
    }

    public void HideLense()
    {
        lense.SetActive(!lense.activeInHierarchy);
        // Air is shown exactly when the lens is hidden; Start calls this once, so the lens begins
        // opposite to its scene state.
        air.gameObject.SetActive(!lense.activeInHierarchy);
    }

    private void SimulateRay()
    {
        rayPath.Clear();
        rayPath.Add(transform.position + 2 * Vector3.back);

        Vector3 direction = Quaternion.Euler(0f, 0f, angle) * Vector3.right;
        Vector3 origin = transform.position;

        float currentRefractiveIndex = 1f;

        // A throwaway object gives currentObj a value before the first hit; Destroy is deferred to
        // the end of the frame, so the SetActive calls below still work.
        GameObject currentObj = new GameObject();
        Destroy(currentObj);

        while (Physics.Raycast(origin, direction, out RaycastHit hit))
        {
            currentObj.SetActive(true);
            rayPath.Add(hit.point + 2 * Vector3.back);
            OpticMaterial hitMaterial = hit.transform.GetComponent<OpticMaterial>();

            origin = hit.point;
            Vector3 normal = hit.normal;
            float n1 = currentRefractiveIndex;
            float n2 = hitMaterial.refractiveIndex;

            direction = RefractRay(direction, normal, n1, n2);
            // After total internal reflection the ray stays in the medium it came from.
            if (Vector3.Dot(direction, normal) < 0)
                currentRefractiveIndex = n2;
            currentObj = hit.transform.gameObject;
            // The hit object is switched off so the next cast passes through it to the next
            // medium; the first line of the loop switches the previous one back on.
            currentObj.SetActive(false);
        }
        currentObj.SetActive(true);

        // Path points sit 2 units toward -z from the hits, and the last segment runs 100 units
        // past the final hit.
        rayPath.Add(origin + 100 * direction + 2 * Vector3.back);

        UpdateLineRenderer();
    }

    private Vector3 RefractRay(Vector3 direction, Vector3 normal, float n1, float n2)
    {
        direction.Normalize();
        normal.Normalize();

        float eta = n1 / n2;
        float cosI = -Vector3.Dot(direction, normal);
        float sinT2 = eta * eta * (1.0f - cosI * cosI);

        // Past the critical angle: going from n = 1.5 into n = 1 at 60° incidence, sinT2 = 2.25 ×
        // 0.75 ≈ 1.69, so the ray reflects.
        if (sinT2 > 1.0f)
        {
            Debug.Log("Reflect");
            return Vector3.Reflect(direction, normal);
        }

        float cosT = Mathf.Sqrt(1.0f - sinT2);
        // This is the vector form of Snell's law; at head-on incidence cosI = 1 and cosT = 1, so
        // the ray keeps its direction.
        return eta * direction + (eta * cosI - cosT) * normal;
    }

    private void UpdateLineRenderer()
    {
        lineRenderer.positionCount = rayPath.Count;
        lineRenderer.SetPositions(rayPath.ToArray());
    }
}
