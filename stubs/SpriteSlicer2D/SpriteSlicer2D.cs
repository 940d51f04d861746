// Stand-in for the Sprite Slicer 2D asset (not on this machine): SliceSprite cuts an object along the line from the
// world start point to the end point into two pieces. Each piece is a new GameObject under the sliced object's parent
// with a copy of its sprite renderer (name, sprite), a Rigidbody2D and a PolygonCollider2D, placed half a unit from the
// line on its own side: ChildObjects[0] on the right of the line's direction (below a left-to-right cut), ChildObjects[1]
// on its left. The sliced object is deactivated, or destroyed when destroySlicedObjects is set, and the cut is added
// to the caller's list.
using System.Collections.Generic;
using UnityEngine;

public static class SpriteSlicer2D
{
	public static void SliceSprite(Vector3 worldStartPoint, Vector3 worldEndPoint, GameObject sprite, bool destroySlicedObjects, ref List<SpriteSlicer2DSliceInfo> slicedObjectInfo)
	{
		Vector2 start = worldStartPoint;
		Vector2 along = ((Vector2)worldEndPoint - start).normalized;
		Vector2 left = new Vector2(-along.y, along.x);
		Vector2 offset = (Vector2)sprite.transform.position - start;
		Vector2 onLine = start + along * (offset.x * along.x + offset.y * along.y);

		SpriteSlicer2DSliceInfo info = new SpriteSlicer2DSliceInfo();
		info.SlicedObject = sprite;
		info.SliceEnterWorldPosition = worldStartPoint;
		info.SliceExitWorldPosition = worldEndPoint;
		info.ChildObjects.Add(MakePiece(sprite, onLine - left * 0.5f));
		info.ChildObjects.Add(MakePiece(sprite, onLine + left * 0.5f));
		slicedObjectInfo.Add(info);

		if (destroySlicedObjects)
			Object.Destroy(sprite);
		else
			sprite.SetActive(false);
	}

	static GameObject MakePiece(GameObject sprite, Vector2 position)
	{
		GameObject piece = new GameObject(sprite.name);
		piece.transform.SetParent(sprite.transform.parent, false);
		piece.transform.position = new Vector3(position.x, position.y, sprite.transform.position.z);
		piece.transform.rotation = sprite.transform.rotation;
		piece.transform.localScale = sprite.transform.localScale;
		piece.AddComponent<SpriteRenderer>().sprite = sprite.GetComponent<SpriteRenderer>().sprite;
		piece.AddComponent<Rigidbody2D>();
		piece.AddComponent<PolygonCollider2D>();
		return piece;
	}
}
