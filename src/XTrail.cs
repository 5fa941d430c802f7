/*
 * Draws a ribbon mesh trailing Root. Bends holds points from the head at index 0 back to the tail.
 * Each process2 moves the head to Root, measures the polyline, trims points past MaxLength and
 * writes two vertices per point. bend and reset change the point count, so rebuildGeometry resizes
 * the mesh buffers first. With ParentTransform set, points are kept relative to it. construct must
 * run before the rest, as it fetches the mesh.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class XTrail : Proto
{
	public Transform ParentTransform;
	public MeshFilter MeshFilter;
	public Renderer Renderer;
	public Transform Root;
	public Transform Hook0;
	public Transform Hook1;

	public float MaxLength = 10;
	public float Width0 = 1;
	public float Width1 = 1;
	public bool UseHooks = false;

	public bool NormalizePartialLength = true;
	public bool BendWidthCompensation = true;
	public float MaxBendCompensation = 3;
	public float MinBendCompensation = 1;

	public Vector2 UVOffset = Vector2.zero;

	List<Bend> Bends = new List<Bend>();

	float Length = 0;
	float TipLength = 0;

	Mesh Mesh;

	class Bend
	{
		public Vector2 Position;
		public float NormalLength = 0; // [0->1]

		public Bend(float x, float y)
		{
			Position = new Vector2(x, y);
			NormalLength = 0;
		}

		public Bend(Vector2 v)
		{
			Position = v;
			NormalLength = 0;
		}

		public Bend(Bend bend, Vector2 offset)
		{
			Position = bend.Position + offset;
			NormalLength = bend.NormalLength;
		}
	}

	public void bend()
	{
		// The old head stays where it was and becomes a corner, while the new index 0 is the point
		// updateBends keeps moving.
		Bends.Insert(0, new Bend(Root.position));
		rebuildGeometry();
	}

	public void reset()
	{		
		buildEmptyTail();
	}

	public Bounds bounds()
	{
		return Renderer.bounds;
	}

	void updateBends()
	{
		if (ParentTransform)

			Bends[0].Position = Root.position - ParentTransform.position;
		else
			Bends[0].Position = Root.position;
	}

	void updateLength()
	{
		Length = 0;
		float length = 0;
		float delta = 0;
		int i = 0;
		// TipLength 1 draws the last segment whole. A trail shorter than MaxLength ends below
		// NormalLength 1 unless NormalizePartialLength sets it to 1.
		TipLength = 1;

		// Close up.
		Bends[0].NormalLength = 0;

		// Mid.
		for (i = 0; i < Bends.Count - 1; ++i) {
			delta = Vector2.Distance(Bends[i].Position, Bends[i + 1].Position);
			length += delta;
			if (length <= MaxLength) {
				Length = length;
				Bends[i + 1].NormalLength = Length / MaxLength;
			} else { // Overarch.
				// This is the fraction of the overflowing segment that still fits. For example,
				// MaxLength 10 with segments 6 and 8 gives (10 - 6) / 8 = 0.5. The third point
				// then gets NormalLength 1, and points from index 3 on are dropped.
				TipLength = (MaxLength - Length) / delta;
				Length = MaxLength;
				Bends[i + 1].NormalLength = 1;
				trimBends(i + 2);
				rebuildGeometry();
				return;
			}
		}

		// Far end.
		if (NormalizePartialLength)
			Bends[Bends.Count - 1].NormalLength = 1;
	}

	void trimBends(int from)
	{
		Bends.RemoveRange(from, Bends.Count - from);
	}

	void rebuildGeometry()
	{
		// Two vertices per point and six triangle indices per segment; for example, 3 points give
		// 6 vertices and 12 indices.
		int vc = Bends.Count * 2;
		int tic = (Bends.Count - 1) * 6;
		Vector3[] verts = new Vector3[vc];
		Vector2[] uvs = new Vector2[vc];
		int[] triangles = new int[tic];

		// Cleared first so the old triangle indices are dropped before the vertex count changes;
		// updateGeometry fills the zeroed arrays.
		Mesh.Clear();
		Mesh.vertices = verts;
		Mesh.uv = uvs;
		Mesh.triangles = triangles;
	}

	void updateGeometry()
	{
		// Bends on the current time frame.
		int i;
		for (i = 0; i < Bends.Count; ++i) {
			Bend b0 = bends(i - 1);
			Bend b1 = bends(i); // Always present.
			Bend b2 = bends(i + 1);

			if (ParentTransform) {
				// Copies shifted by the parent position are passed, so the stored parent-relative
				// points are left unchanged.
				buildSequentialPolyLinks(i,
					b0 == null ? null : new Bend(b0, ParentTransform.position),
					b1 == null ? null : new Bend(b1, ParentTransform.position),
					b2 == null ? null : new Bend(b2, ParentTransform.position));
			} else {
				buildSequentialPolyLinks(i, b0, b1, b2);
			}
		}

		Mesh.RecalculateBounds();
	}

	void buildSequentialPolyLinks(int i, Bend b0, Bend b1, Bend b2)
	{
		Vector2 v0 = b0 == null ? Vector2.zero : b0.Position;
		Vector2 v1 = b1.Position; 
		Vector2 v2 = b2 == null ? Vector2.zero : b2.Position;			
		v0 -= (Vector2)Root.position;
		v1 -= (Vector2)Root.position;
		v2 -= (Vector2)Root.position;

		float a1 = 0, a2 = 0;
		float f = 1;

		if (b0 == null) { // Leading case.
			a1 = com.xform.vectorAngle(v2 - v1);
			a2 = a1 + 90;
		} else if (b2 == null) { // Tail case.
			a1 = com.xform.vectorAngle(v1 - v0);
			a2 = a1 + 90;
		} else {
			// An interior point turns its edge by half the turn angle da, onto the bisector of
			// both segments.
			float da = com.xform.vectorAngleSigned(v1 - v0, v2 - v1, Vector3.forward);				
			a1 = com.xform.vectorAngle(v1 - v0);
			a2 = a1 + 90 + da / 2f;

			if (BendWidthCompensation) {
				// 1 / cos(da / 2) keeps the ribbon's width along each segment at a corner; a 90
				// degree turn gives about 1.41, which is then clamped between MinBendCompensation
				// and MaxBendCompensation.
				f = 1 / Mathf.Cos(Mathf.Deg2Rad * (da / 2));

				if (f > MaxBendCompensation)
					f = MaxBendCompensation;
				else if (f < MinBendCompensation)
					f = MinBendCompensation;
			}
		}

		int vi = i * 2;
		int ti = i * 6;

		Vector3[] verts = Mesh.vertices;
		Vector2[] uvs = Mesh.uv;
		int[] triangles = Mesh.triangles;

		// Width blends from Width0 at the head to Width1 at NormalLength 1; dw is the offset from
		// the point to each edge vertex.
		float w = Width0 + (Width1 - Width0) * b1.NormalLength;
		Vector2 dw = new Vector2(Mathf.Cos(Mathf.Deg2Rad * a2) * w * f, Mathf.Sin(Mathf.Deg2Rad * a2) * w * f);

		// Vertices
		if (b2 != null) {
			if (b0 == null && UseHooks) {
				verts[vi + 0] = Root.InverseTransformPoint(Hook1.position);
				verts[vi + 1] = Root.InverseTransformPoint(Hook0.position);
			} else {
				verts[vi + 0] = v1 + dw;
				verts[vi + 1] = v1 - dw;
			}

			// Triangles
			// First.
			triangles[ti + 0] = vi + 0;
			// Two triangles join this point's vertex pair to the next point's pair at vi + 2 and
			// vi + 3.
			triangles[ti + 1] = vi + 3;
			triangles[ti + 2] = vi + 1;
			// Second.
			triangles[ti + 3] = vi + 3;
			triangles[ti + 4] = vi + 0;
			triangles[ti + 5] = vi + 2;
		} else {
			// The last point adds no triangles; it is pulled back along its segment by TipLength
			// so the ribbon ends at MaxLength.
			Vector2 vEnd = v0 + (v1 - v0) * TipLength;
			verts[vi + 0] = vEnd + dw;
			verts[vi + 1] = vEnd - dw;
		}

		// UVs
		uvs[vi + 0] = new Vector2(0, b1.NormalLength) + UVOffset;
		uvs[vi + 1] = new Vector2(1, b1.NormalLength) + UVOffset;

		// The mesh array getters return copies, so edits take effect only when assigned back.
		Mesh.vertices = verts;
		Mesh.uv = uvs;
		Mesh.triangles = triangles;
	}

	Bend bends(int index)
	{
		return index >= 0 && index < Bends.Count ? Bends[index] : null;
	}

	void buildEmptyTail()
	{
		// Two points at Root give a single zero-length segment, the fewest points the updates
		// need.
		Bends.Clear();

		if (ParentTransform) {
			Bends.Add(new Bend(Root.position - ParentTransform.position));
			Bends.Add(new Bend(Root.position - ParentTransform.position));
		} else {
			Bends.Add(new Bend(Root.position));
			Bends.Add(new Bend(Root.position));
		}

		rebuildGeometry();
	}

	// Class Interface:
	public override void construct()
	{
		Mesh = MeshFilter.mesh;
		Mesh.MarkDynamic();
	}

	public override void begin()
	{
		reset();
	}

	public override void process2()
	{
		// The head moves first, then trimming may resize the buffers, and only then are vertices
		// written.
		updateBends();
		updateLength();
		updateGeometry();
	}
}
