using UnityEngine;

/**
 * A pointer in Cardboard is an object that helps users determine the direction they are looking.
 * Unity UI elements must be interfaced through the Cardboard UI Canvas and Cardboard UI Input
 * Module. 3D scene objects can have event triggers attached to them to provide additional
 * interactivity, but even without event triggers, the gaze pointer will still need to work with
 * the objects for visual feedback.
 *
 * Pointer canvases supports both, adding canvases has no effect on the scene, 3D objects still
 * can't be interacted with without event triggers.
 */
public interface ICardboardPointer {
  /// <summary>
  /// These are called when gaze input is turned on or off for this pointer.
  /// </summary>
  void OnGazeEnabled();
  void OnGazeDisabled();
  /// <summary>
  /// Start, Stay and Exit follow the gaze target. Stay repeats while the same object is looked at.
  /// </summary>
  void OnGazeStart(Camera camera, GameObject targetObject, Vector3 intersectionPosition);
  void OnGazeStay(Camera camera, GameObject targetObject, Vector3 intersectionPosition);
  void OnGazeExit(Camera camera, GameObject targetObject);
  /// <summary>
  /// These mark the start and end of a trigger press, such as a tap or headset button.
  /// </summary>
  void OnGazeTriggerStart(Camera camera);
  void OnGazeTriggerEnd(Camera camera);
}
