/*
 * Serializable data record for one treasure. It holds an id, a rarity, a sprite with its rotation
 * and position, and a capsule's offset, size and direction.
 */
using UnityEngine;
[System.Serializable]
public class Treasures  {

	public int treasureID;
	public int rareness;
	public float rotation;
	public Sprite img;
	public Vector2 offset;
	public Vector2 size;
	public CapsuleDirection2D direction;
	public Vector3 imgPos;

	/// <summary>
	/// Copies each argument into its field; the rad argument is stored in size.
	/// </summary>
	public Treasures(int id, int rarity, float rot, Sprite image, Vector2 offSet, Vector2 rad, Vector3 imagePos, CapsuleDirection2D dir) {
		treasureID = id;
		rareness = rarity;
		rotation = rot;
		img = image;
		offset = offSet;
		size = rad;
		imgPos = imagePos;
		direction = dir;
	}
}
