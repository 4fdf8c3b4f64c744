/*
 * Describes one cubic Bezier segment with p1 and p4 as end points and p2 and p3 as their handles.
 * The curve is rebuilt every frame in the editor and once on Awake in play. UpdatePath snaps a
 * segment onto the end of previousPath so chained segments meet in a matching direction.
 * CalculateMesh turns the curve into a flat strip whose vertex, triangle and UV arrays share one
 * layout: a first row of points followed by a second row.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MyPath : MonoBehaviour {
    public Transform p1;
    public Transform p2;
    public Transform p3;
    public Transform p4;
    public LTBezierPath path;
    public MyPath previousPath;

	public int texRepeat = 2;
	/// <summary>
	/// Half the strip width: each vertex lies this far to one side of the curve, so the strip is
	/// 0.2 wide.
	/// </summary>
	private float width = 0.1f;
	public int segNum = 20;

	void Awake()
	{
		if(Application.isPlaying)
		{
			UpdatePath();
		}
	}

	// Update is called once per frame
	void Update () {
		if(!Application.isPlaying)
		{
			UpdatePath();
		}
	}

	public void CalculateMesh(int pSegmentNumber)
	{
		UpdatePath();
		MeshFilter filter = GetComponent<MeshFilter>();
		
		if (filter == null) {
			Debug.LogError("MeshFilter not found!");
			return;
		}

		// The old mesh is destroyed first so each rebuild replaces it rather than adding another.
		if (filter.sharedMesh != null)
			DestroyImmediate(filter.sharedMesh);
		filter.mesh = new Mesh();

		Mesh mesh = filter.sharedMesh;

		if(mesh == null)
		{
			filter.mesh = new Mesh();
			mesh = filter.sharedMesh;
		}

		Vector3[] vertices = GetVerts(pSegmentNumber);
		int[] triangles = GetTris(pSegmentNumber);

		mesh.Clear();
		mesh.vertices = vertices;
		mesh.triangles = triangles;

		Vector2[] uvs = GetUVs(pSegmentNumber);

		mesh.uv = uvs;
		
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		mesh.Optimize();

	}



	private Vector2[] GetUVs(int pSegmentNumber)
	{
		// UV u is 0 on the first row and 1 on the second, while v runs from 0 to texRepeat along
		// the curve. With 20 points and texRepeat 2, point 19 gets v = 2 * 19 / 19 = 2, so the
		// texture repeats twice. At least two points are needed.
		Vector2[] uvs = new Vector2[pSegmentNumber * 2];
		
		int uvCounter = 0;
		
		for(int i = 0; i < pSegmentNumber; i++)
		{
			uvs[uvCounter++] = new Vector2(0, (float)texRepeat * i / (pSegmentNumber-1) );
		}
		for(int i = 0; i < pSegmentNumber; i++)
		{
			uvs[uvCounter++] = new Vector2(1, (float)texRepeat * i / (pSegmentNumber-1) );
		}

		return uvs;
	}

	private int[] GetTris(int pSegmentNumber)
	{
		int[] triangles = new int[pSegmentNumber * 2 * 3];

		int triangleCounter = 0;
		// Each step joins points i and i+1 of the first row with points i+n+1 and i+n of the
		// second row as two triangles; with n = 20, step 0 gives (0, 1, 21) and (0, 21, 20).
		for(int i = 0; i < pSegmentNumber-1; i++)
		{
			triangles[triangleCounter++] = i;
			triangles[triangleCounter++] = i+1;
			triangles[triangleCounter++] = i+pSegmentNumber+1;

			triangles[triangleCounter++] = i;
			triangles[triangleCounter++] = i + pSegmentNumber + 1;
			triangles[triangleCounter++] = i + pSegmentNumber;
		}
		return triangles;
	}

	private Vector3[] GetVerts(int pSegmentNumber)
	{
		Vector3[] verts = new Vector3[pSegmentNumber * 2];
		
		int vertCounter = 0;
		
		for(int i = 0; i < pSegmentNumber; i++)
		{
			if(i > 0 && i < pSegmentNumber-1)
			{
				Vector3 v = path.point(i/(float)(pSegmentNumber-1)) - path.point((i-1)/(float)(pSegmentNumber-1));
				// Crossing forward with a vector (x, y) in the XY plane gives (-y, x), a
				// perpendicular used to push the point sideways.
				Vector3 v2 = Vector3.Cross(Vector3.forward, v);
				verts[vertCounter] = path.point(i/(float)(pSegmentNumber-1)) + v2.normalized * width;
			}	
			if(i == 0)
			{
				// Here the handle vector p1 - p2 points backward along the curve, so the sign is
				// flipped to keep this vertex on the same side as the interior ones.
				Vector3 v = p1.position - p2.position;
				Vector3 v2 = Vector3.Cross(Vector3.forward, v);
				verts[vertCounter] = path.point(i/(float)(pSegmentNumber-1)) - v2.normalized * width;
			}
			if(i == pSegmentNumber-1)
			{
				Vector3 v = p4.position - p3.position;
				Vector3 v2 = Vector3.Cross(Vector3.forward, v);
				verts[vertCounter] = path.point(i/(float)(pSegmentNumber-1)) + v2.normalized * width;
			}
			
			// Mesh vertices are in local space, so the object's position is removed.
			verts[vertCounter] -= transform.position;
			vertCounter++;
		}
		for(int i = 0; i < pSegmentNumber; i++)
		{
			if(i > 0 && i < pSegmentNumber-1)
			{
				Vector3 v = path.point(i/(float)(pSegmentNumber-1)) - path.point((i-1)/(float)(pSegmentNumber-1));
				Vector3 v2 = Vector3.Cross(Vector3.forward, v);
				verts[vertCounter] = path.point(i/(float)(pSegmentNumber-1)) - v2.normalized * width;
			}	
			if(i == 0)
			{
				Vector3 v = p1.position - p2.position;
				Vector3 v2 = Vector3.Cross(Vector3.forward, v);
				verts[vertCounter] = path.point(i/(float)(pSegmentNumber-1)) + v2.normalized * width;
			}
			if(i == pSegmentNumber-1)
			{
				Vector3 v = p4.position - p3.position;
				Vector3 v2 = Vector3.Cross(Vector3.forward, v);
				verts[vertCounter] = path.point(i/(float)(pSegmentNumber-1)) - v2.normalized * width;
			}
			verts[vertCounter] -= transform.position;
			vertCounter++;
		}
		
		return verts;
	}

	public void UpdatePath()
	{
		if(previousPath != null)
		{
			// The handle keeps its previous length from p1 but takes the direction of the previous
			// segment's end tangent. With a length of 2 and that tangent along +x, p2 lands 2
			// units right of the joined point.
			float dist = Vector3.Distance(p1.position, p2.position);

			p1.position = previousPath.p4.position;

			Vector3 v = previousPath.p4.position - previousPath.p3.position;

			p2.position = p1.position + v.normalized * dist;
		}

		Vector3[] allPoints = new Vector3[4];
		allPoints[0] = p1.position;
		// Points go in as start, p3, p2, end, the order LTBezierPath reads as start, end handle,
		// start handle, end.
		allPoints[1] = p3.position;
		allPoints[2] = p2.position;
		allPoints[3] = p4.position;

		path = new LTBezierPath(allPoints);
	}

	void OnDrawGizmos()
	{
		if(!Application.isPlaying)
		{
			Gizmos.color = Color.red;
			LeanTween.drawBezierPath(p1.position, p2.position, p3.position, p4.position);

			Gizmos.DrawLine(p1.position, p2.position);
			Gizmos.DrawLine(p3.position, p4.position);
		}
	}
}
