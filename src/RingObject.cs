using UnityEngine;

/// <summary>
/// A flat ring around the tower, built as a mesh between two radii in the way Circle3D builds its
/// own.
/// </summary>
public class RingObject : MonoBehaviour {
    public int Segments = 60;

    /// <summary>
    /// angleDegree 0 makes the whole ring; height lifts it.
    /// </summary>
    public void baseObjects (float innerRadius, float outerRadius, float angleDegree, float height) {
        if (angleDegree <= 0) {
            angleDegree = 360;
        }
        var verticesCount = Segments * 2 + 2;
        Vector3[] vertices = new Vector3[verticesCount];
        float angleStep = Mathf.Deg2Rad * angleDegree / Segments;
        for (int i = 0; i < verticesCount; i += 2) {
            float angle = angleStep * (i / 2);
            vertices[i] = new Vector3 (outerRadius * Mathf.Cos (angle), height, outerRadius * Mathf.Sin (angle));
            vertices[i + 1] = new Vector3 (innerRadius * Mathf.Cos (angle), height, innerRadius * Mathf.Sin (angle));
        }
        int[] tris = new int[Segments * 6];
        for (int i = 0, v = 0; i < tris.Length; i += 6, v += 2) {
            tris[i] = v;
            tris[i + 1] = v + 3;
            tris[i + 2] = v + 1;
            tris[i + 3] = v + 2;
            tris[i + 4] = v + 3;
            tris[i + 5] = v;
        }
        Mesh mesh = new Mesh ();
        mesh.vertices = vertices;
        mesh.triangles = tris;
        GetComponent<MeshFilter> ().mesh = mesh;
    }
}
