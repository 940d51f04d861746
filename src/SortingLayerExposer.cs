/*
 * Copies the inspector-set sorting layer name and order onto the attached ParticleRenderer when
 * the object awakes.
 */
using UnityEngine;

public class SortingLayerExposer : MonoBehaviour {
    public int SortingOrder;
    public string SortingLayerName = "Default";

    void Awake() {
        GetComponent<ParticleRenderer>().sortingLayerName = SortingLayerName;
        GetComponent<ParticleRenderer>().sortingOrder = SortingOrder;
    }
}
