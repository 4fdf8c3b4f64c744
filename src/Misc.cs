using UnityEngine;

/// <summary>
/// Hex grid helpers: odd rows are shifted half a cell to the right.
/// </summary>
public static class Misc {

	// axial directions (q, r) for the ring walk of GetNeighboursBig
	static int[] dq = { 1, 1, 0, -1, -1, 0 };
	static int[] dr = { 0, -1, -1, 0, 1, 1 };

	public static Index GetNeighbour(Index pIndex, int dRow, int dCol) {
		if (dRow != 0 && (pIndex.row & 1) == 1) {
			dCol++;
		}
		return new Index(pIndex.row + dRow, pIndex.col + dCol);
	}

	public static Index[] GetNeighbours(Index pIndex) {
		return new Index[] {
			GetNeighbour(pIndex, 0, -1), GetNeighbour(pIndex, 0, 1),
			GetNeighbour(pIndex, -1, -1), GetNeighbour(pIndex, -1, 0),
			GetNeighbour(pIndex, 1, -1), GetNeighbour(pIndex, 1, 0)
		};
	}

	/// <summary>
	/// The 12 cells at distance 2.
	/// </summary>
	public static Index[] GetNeighboursBig(Index pIndex) {
		Index[] result = new Index[12];
		int r = pIndex.row;
		int q = pIndex.col - (r - (r & 1)) / 2;
		// start two steps in direction 4, then walk the six sides
		q += dq[4] * 2;
		r += dr[4] * 2;
		int n = 0;
		for (int i = 0; i < 6; i++) {
			for (int j = 0; j < 2; j++) {
				result[n++] = new Index(r, q + (r - (r & 1)) / 2);
				q += dq[i];
				r += dr[i];
			}
		}
		return result;
	}

	/// <summary>
	/// Intersection of the infinite lines a1-a2 and b1-b2; b2 when they are parallel.
	/// </summary>
	public static Vector2 LineIntersectionPoint(Vector2 a1, Vector2 a2, Vector2 b1, Vector2 b2) {
		float d = (a1.x - a2.x) * (b1.y - b2.y) - (a1.y - a2.y) * (b1.x - b2.x);
		if (Mathf.Abs(d) < 0.000001f) {
			return b2;
		}
		float a = a1.x * a2.y - a1.y * a2.x;
		float b = b1.x * b2.y - b1.y * b2.x;
		return new Vector2((a * (b1.x - b2.x) - (a1.x - a2.x) * b) / d, (a * (b1.y - b2.y) - (a1.y - a2.y) * b) / d);
	}
}
