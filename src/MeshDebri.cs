using UnityEngine;

/// <summary>
/// Breaks a mesh into debris: each piece takes trianglesPerDebri triangles of the mesh and is an
/// object from the cache (with a MeshFilter) placed where those triangles are on the source.
/// </summary>
public static class MeshDebri
{
    public static T[] explode<T>(CacheGroup cache, Transform parent, Transform source, Mesh mesh, int trianglesPerDebri) where T : Component
    {
        Vector3[] vertices = mesh.vertices;
        Vector2[] uvs = mesh.uv;
        int[] triangles = mesh.triangles;
        int pieceIndices = trianglesPerDebri * 3;
        int count = (triangles.Length + pieceIndices - 1) / pieceIndices;

        T[] result = new T[count];
        for (int d = 0; d < count; d++)
        {
            int first = d * pieceIndices;
            int n = Mathf.Min(pieceIndices, triangles.Length - first);

            Vector3 center = Vector3.zero;
            for (int i = 0; i < n; i++) center += vertices[triangles[first + i]];
            center /= n;

            // The piece's own vertices, around its centre.
            Vector3[] pieceVertices = new Vector3[n];
            Vector2[] pieceUvs = new Vector2[n];
            int[] pieceTriangles = new int[n];
            for (int i = 0; i < n; i++)
            {
                int v = triangles[first + i];
                pieceVertices[i] = vertices[v] - center;
                if (uvs.Length == vertices.Length) pieceUvs[i] = uvs[v];
                pieceTriangles[i] = i;
            }

            Mesh pieceMesh = new Mesh();
            pieceMesh.vertices = pieceVertices;
            pieceMesh.uv = pieceUvs;
            pieceMesh.triangles = pieceTriangles;

            // Placed on the source first, so the piece takes its world position, rotation and scale.
            GameObject piece = cache.get();
            piece.transform.parent = source;
            piece.transform.localPosition = center;
            piece.transform.localRotation = Quaternion.identity;
            piece.transform.localScale = Vector3.one;
            piece.transform.parent = parent;
            piece.GetComponent<MeshFilter>().mesh = pieceMesh;

            result[d] = piece.GetComponent<T>();
        }
        return result;
    }
}
