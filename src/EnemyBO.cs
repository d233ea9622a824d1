/*
 * Plain data holder for an enemy's type, position and rotation, starting at the origin with no
 * rotation.
 */
using UnityEngine;

public class EnemyBO {

	public enum Enemies {SHARK};
	public Enemies enemyName;

	public Vector3 enemyPosition;
	public Quaternion enemyRotation;

	public EnemyBO()
	{
		enemyPosition = Vector3.zero;
		enemyRotation = Quaternion.identity;
	}
}
