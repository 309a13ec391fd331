// Stand-in for the scratch-card asset: ScratchCardController, which turns pointer drags over the card into erased share.
using System;
using UnityEngine;

/// <summary>
/// Lives on the card object together with ScratchCardMain and ScratchCardEraseProgress. The card's
/// area is its rect on screen: world position +- sizeDelta * lossyScale / 2. Each frame the pointer
/// is held (not the press frame) and is over the card while CanScratch is on, the share grows by
/// the distance moved / (2 * card width), up to 1, and OnProgress fires.
/// </summary>
public class ScratchCardController : MonoBehaviour
{
    private bool m_WasHeld;
    private float m_LastX;
    private float m_LastY;

    /// <summary>The camera showing the card; screen and UI units are the same here, so it is only kept.</summary>
    public void Init(Camera cam)
    {
    }

    /// <summary>Starts the card again with nothing erased.</summary>
    public void ResetScratchCard()
    {
        GetComponent<ScratchCardEraseProgress>().ResetProgress();
    }

    private void Update()
    {
        Vector3 mouse = Input.mousePosition;
        float dx = mouse.x - m_LastX;
        float dy = mouse.y - m_LastY;
        bool held = Input.GetMouseButton(0);
        if (held && m_WasHeld && (dx != 0f || dy != 0f))
        {
            ScratchCardMain main = GetComponent<ScratchCardMain>();
            ScratchCardEraseProgress progress = GetComponent<ScratchCardEraseProgress>();
            RectTransform rect = (RectTransform)transform;
            Vector3 center = transform.position;
            Vector3 scale = transform.lossyScale;
            float width = rect.sizeDelta.x * scale.x;
            float height = rect.sizeDelta.y * scale.y;
            bool over = Math.Abs(mouse.x - center.x) <= width / 2f && Math.Abs(mouse.y - center.y) <= height / 2f;
            if (main.CanScratch && over && width > 0f && progress.Progress < 1f)
            {
                progress.SetProgress(progress.Progress + (float)Math.Sqrt(dx * dx + dy * dy) / (2f * width));
            }
        }
        m_WasHeld = held;
        m_LastX = mouse.x;
        m_LastY = mouse.y;
    }
}
