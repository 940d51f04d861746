/*
 * Holds the data for one slice: the object that was cut, the world positions where the cut entered
 * and left it, and the resulting child objects.
 */
using System.Collections.Generic;
using UnityEngine;


public class SpriteSlicer2DSliceInfo
{

    public GameObject SlicedObject { get; set; }
    public Vector2 SliceEnterWorldPosition { get; set; }
    public Vector2 SliceExitWorldPosition { get; set; }

    /// <summary>
    /// Starts as an empty list, so children can be added without creating one first.
    /// </summary>
    List<GameObject> m_ChildObjects = new List<GameObject>();
    public List<GameObject> ChildObjects
    {
        get { return m_ChildObjects; }
        set { m_ChildObjects = value; }
    }

}
