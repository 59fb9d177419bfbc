/*
 * Draws an aiming arrow: each frame the end piece is set along the throw direction from
 * PullAndRelease, then the middle piece is placed, turned and stretched between start and end,
 * which is why end is positioned first.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    [SerializeField] private PullAndRelease pullAndRelease;
    [SerializeField] private GameObject start;
    [SerializeField] private GameObject middle;
    [SerializeField] private GameObject end;

    private void OnDisable()
    {
        // Disabling hides end and middle; Update turns end back on, while middle's visibility is
        // decided by distance each frame.
        end.gameObject.SetActive(false);
        middle.gameObject.SetActive(false);
    }

    private void Update()
    {
        if(!end.gameObject.activeSelf)
            end.gameObject.SetActive(true);
        
        SetArrowEndPosition();
        SetArrowMiddleTransform();
    }
    
    public void SetArrowMiddleTransform()
    {
        if (middle == null || end == null || start == null) return;

        Vector3 dir = end.transform.position - start.transform.position;
        // Middle sits at end minus dir/2.45, which is about 59% of the way from start to end.
        middle.transform.position = end.transform.position - dir / 2.45f;
        middle.transform.LookAt(end.transform.position);
        middle.transform.eulerAngles += Vector3.right * 90;

        float dist = Vector3.Distance(start.transform.position, end.transform.position);

        if(dist < 1.85f)
            middle.gameObject.SetActive(false);
        else
            middle.gameObject.SetActive(true);
            
        // The child's y scale follows 0.042 * max(0.01, dist-1)^1.2 * 6.2, so at dist 2 it becomes
        // 0.2604.
        middle.transform.GetChild(0).transform.localScale = new Vector3(
            middle.transform.GetChild(0).transform.localScale.x, (0.042f * Mathf.Pow(Mathf.Max(0.01f,dist-1), 1.2f)) * 6.2f,
            middle.transform.GetChild(0).transform.localScale.z);
    }


    public void SetArrowEndPosition()
    {
        if (pullAndRelease == null || start == null) return;

        Vector2 normalizedDir = pullAndRelease.GetThrowDirection().normalized;
        // The offset is one third of a unit in local space, and a zero throw direction leaves end
        // on start.
        end.transform.localPosition = start.transform.localPosition + new Vector3(normalizedDir.x, normalizedDir.y, 0) / 3;
        end.transform.LookAt(start.transform.position);
    }

    private void LateUpdate()
    {
        if (middle.transform.eulerAngles.y < 0.01f)
        {
            middle.transform.eulerAngles = new Vector3(middle.transform.eulerAngles.x, 90, middle.transform.eulerAngles.z);
        }
    }
}
