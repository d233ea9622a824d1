using UnityEngine;

/// <summary>
/// A point with a position; Edge joins two of them.
/// </summary>
public class Point {

	public Vector3 position;
}
