/*
 * A map script whose player transform the tests expect to be the chosen vehicle.
 */
using UnityEngine;

public class MapCanvasController : MonoBehaviour
{
	public Transform playerTransform;
}
