// Stand-in for the mesh-splitting plugin: instead of cutting the mesh, the object is split into two
// clones, one each side of the hit point, and the original is removed.
using UnityEngine;

public class ShatterTool : MonoBehaviour {

	// The original is generation 1; its pieces are one generation further.
	public int generation = 1;
	// Pieces of the last generation do not split again, or a piece still touching the player would
	// split on every hit.
	public int generationLimit = 2;

	public void Shatter(Vector3 point) {
		if (generation >= generationLimit) {
			return;
		}
		Vector3 scale = transform.localScale;
		Vector3 position = transform.position;
		float halfWidth = scale.x * 0.5f;
		Vector3 pieceScale = new Vector3(halfWidth, scale.y, scale.z);

		for (int side = -1; side <= 1; side += 2) {
			Vector3 piecePosition = new Vector3(point.x + side * halfWidth * 0.5f, position.y, position.z);
			GameObject piece = (GameObject)Instantiate(gameObject, piecePosition, transform.rotation);
			piece.transform.localScale = pieceScale;
			piece.GetComponent<ShatterTool>().generation = generation + 1;
			// Pieces fly apart on their own script, which nothing else in the game starts.
			ShatterScatterScript scatter = piece.GetComponent<ShatterScatterScript>();
			if (scatter != null) {
				scatter.startScatter();
			}
		}
		Destroy(gameObject);
	}
}
