/*
 * Draws a flat ring arc as a power meter whose sweep grows or shrinks by 3 degrees per frame while
 * GameControl allows shooting. AddPower sets the direction, SkillFull locks the meter full, and
 * GameStop empties it. UpdateMesh rebuilds the mesh from the current angle.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
public class Circle3D : MonoBehaviour
{
    public float Radius = 6;
    public float innerRadius = 3.0f;
    public int Segments = 60;
    public float angleDegree = 0.0f;
    private MeshFilter meshFilter;
    private Mesh mesh;
    private float speed;
    private GameControl control;

    // Use this for initialization
    void Start()
    {
        control = GameObject.Find("GameControl").GetComponent<GameControl>();
        meshFilter = GetComponent<MeshFilter>();
        mesh = new Mesh();
        meshFilter.mesh = mesh;
        GetComponent<MeshRenderer>().material.color = new Color(0.6f, 1.0f, 0.8745098f, 1.0f);
    }

    // Update is called once per frame
    void Update()
    {
        var canShot = control.CanShot();
        if (canShot)
        {
            angleDegree += speed;
            // Clamps the angle to 0..360. SkillFull's 361 is brought back to 360 on the next
            // shooting frame, with speed still 0.
            if (angleDegree >= 360.0f)
            {
                angleDegree = 360.0f;
            }

            if (angleDegree <= 0.0f)
            {
                angleDegree = 0.0f;
            }

            UpdateMesh(mesh, Radius, innerRadius, angleDegree, Segments);
        }
    }

    void UpdateMesh(Mesh mesh, float radius, float innerradius, float angledegree, int segments)
    {
        // One outer and one inner vertex per step, from angledegree down to 0. For example, 60
        // segments at 90 degrees give 122 vertices spaced 1.5 degrees apart.
        var verticesCount = segments * 2 + 2;
        Vector3[] vertices = new Vector3[verticesCount];
        float angleRad = Mathf.Deg2Rad * angledegree;
        float angleCur = angleRad;
        float angleStep = angleRad / segments;

        for (int i = 0; i < verticesCount; i += 2)
        {
            float cosA = Mathf.Cos(angleCur);
            float sinA = Mathf.Sin(angleCur);
            vertices[i] = new Vector3(radius * cosA, 0, radius * sinA);
            vertices[i + 1] = new Vector3(innerradius * cosA, 0, innerradius * sinA);
            angleCur -= angleStep;
        }

        var triCount = segments * 6;
        int[] tris = new int[triCount];
        var curCount = 0;
        var curIndex = 0;

        while (curCount < triCount)
        {
            // Each segment joins vertex pairs i,i+1 and i+2,i+3 into two triangles.
            tris[curCount] = curIndex;
            tris[curCount + 1] = curIndex + 3;
            tris[curCount + 2] = curIndex + 1;
            tris[curCount + 3] = curIndex + 2;
            tris[curCount + 4] = curIndex + 3;
            tris[curCount + 5] = curIndex;
            curCount += 6;
            curIndex += 2;
        }

        Vector2[] uvs = new Vector2[verticesCount];

        for (int i = 0; i < verticesCount; i++)
        {
            // UVs map x and z over the outer radius into 0..1, so the texture is laid out as on a
            // full disc.
            uvs[i] = new Vector2((vertices[i].x / radius) / 2 + 0.5f, (vertices[i].z / radius) / 2 + 0.5f);
        }

        // Vertices are assigned before triangles so the indices refer to a mesh that already holds
        // that many vertices.
        mesh.vertices = vertices;
        mesh.triangles = tris;
        mesh.uv = uvs;
    }

    public float AddPower(bool isAdding)
    {
        // Once the meter is full, speed is forced to 0 whatever isAdding is, until GameStop resets
        // the angle.
        if (angleDegree >= 360.0f)
        {
            speed = 0;
            return angleDegree;
        }
        if (isAdding)
        {
            speed = 3.0f;
        }
        else
        {
            speed = -3.0f;
        }
        return angleDegree;
    }

    public void GameStop()
    {
        angleDegree = 0;
        UpdateMesh(mesh, Radius, innerRadius, angleDegree, Segments);
    }

    public void SkillFull()
    {
        angleDegree = 361;
        speed = 0;
    }

}
