/*
 * Temporarily frames the target for a set time on an orthographic camera. It eases position toward
 * target plus offset and size toward zoomSize for zoomingDuration, waits, then eases back to the
 * starting position and size for the same duration. Every step uses unscaled time, so it runs
 * while the time scale is zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraController : MonoBehaviour
{
    [SerializeField]
    private Transform target;
    [SerializeField]
    private Vector2 offset;
    [SerializeField]
    private float zoomSize = 4;
    [SerializeField]
    private float zoomingDuration = 2;
    private Camera camera;

    private void Awake()
    {
        camera = GetComponent<Camera>();
    }

    public void StartZoomTargetDuringTime(float _time)
    {
        StartCoroutine(ZoomTargetDuringTime(_time));
    }

    private IEnumerator ZoomTargetDuringTime(float _time)
    {
        // With no target or a non-positive time the coroutine ends without touching the camera.
        if (target == null || _time <= 0) yield break;
        Vector2 targetPos = new Vector2(target.position.x, target.position.y) + offset;
        Vector2 startPos = transform.position;
        float startZoom = camera.orthographicSize;
        float _zoomingDuration = zoomingDuration;
        while (_zoomingDuration > 0)
        {
            // Each frame lerps from the current position, so movement eases out and need not land
            // exactly on target. With distance 4, duration 2 and a 0.02 second frame, t is 0.04.
            Vector2 nextPos = Vector2.Lerp(transform.position, targetPos, (Time.unscaledDeltaTime * Vector2.Distance(startPos, targetPos) / zoomingDuration));
            transform.position = new Vector3(nextPos.x, nextPos.y, transform.position.z);
            camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, zoomSize, (Time.unscaledDeltaTime * Mathf.Abs(zoomSize - startZoom) * 0.9f / zoomingDuration));
            _zoomingDuration -= Time.unscaledDeltaTime;
            yield return null;
        }

        // The given time covers zoom-in plus hold, so _time 5 with duration 2 holds for 3 seconds.
        yield return new WaitForSecondsRealtime(_time - zoomingDuration);

        // The return uses half the zoom-in rates, so it moves more slowly and may end short of the
        // start when the loop stops.
        _zoomingDuration = zoomingDuration;
        while (_zoomingDuration > 0)
        {
            Vector2 nextPos = Vector2.Lerp(transform.position, startPos, (Time.unscaledDeltaTime * Vector2.Distance(startPos, targetPos) * 0.5f / zoomingDuration));
            transform.position = new Vector3(nextPos.x, nextPos.y, transform.position.z);
            camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, startZoom, (Time.unscaledDeltaTime * Mathf.Abs(zoomSize - startZoom) * 0.45f / zoomingDuration));
            _zoomingDuration -= Time.unscaledDeltaTime;
            yield return null;
        }
    }
}
