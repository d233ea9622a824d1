using UnityEngine;

public static class Tools
{
	/// <summary>
	/// Uses the winding of triangle0, triangle1, triangle2 as the normal; the overload checks the
	/// point against that.
	/// </summary>
	public static bool IsPointInsideTriangle(ref Vector3 point, 
	                                         ref Vector3 triangle0, 
	                                         ref Vector3 triangle1, 
	                                         ref Vector3 triangle2)
	{
		Vector3 triangleNormal = Vector3.Cross(triangle1 - triangle0, triangle2 - triangle0);
		return IsPointInsideTriangle(ref point, ref triangle0, ref triangle1, ref triangle2, ref triangleNormal);
	}
	public static bool IsPointInsideTriangle(ref Vector3 point, 
	                                         ref Vector3 triangle0, 
	                                         ref Vector3 triangle1, 
	                                         ref Vector3 triangle2, 
	                                         ref Vector3 triangleNormal)
	{
		// This checks if the triangle is actually triangle, if it is a point we can not have it inside a triangle
		if(Vector3.Cross(triangle1 - triangle0, triangle2 - triangle0) == Vector3.zero)
			return false;

		Vector3 vp0 = triangle0 - point;
		Vector3 vp1 = triangle1 - point;
		Vector3 vp2 = triangle2 - point;
		// Here we are comparing the normal of the triangle with the normals of the 3 triangles formed by the the points of the given triangle and the given point
		// If all the normals are in the same direction the point is inside the triangle
		if(Vector3.Dot(Vector3.Cross(vp0,vp1), triangleNormal) < 0.0f ||
		   Vector3.Dot(Vector3.Cross(vp1,vp2), triangleNormal) < 0.0f ||
		   Vector3.Dot(Vector3.Cross(vp2,vp0), triangleNormal) < 0.0f)
			return false;

		// Points on an edge or vertex give a zero dot product and count as inside.
		return true;
	}
}

public class Edge
{
	public int index;
	public Point point0;
	public Point point1;
	public Vector3 line;

	public Edge(Point point0, Point point1)
	{
		this.point0 = point0;
		this.point1 = point1;

		// Vector from point0 to point1, taken once; later moves of either point do not update it.
		line = point1.position - point0.position;
	}
}
