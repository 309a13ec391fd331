// Stand-in for the scratch-card asset: ScratchCardEraseProgress, the erased share of one card and its OnProgress event.
using System;
using UnityEngine;

/// <summary>
/// Lives on the card object together with ScratchCardMain and ScratchCardController.
/// </summary>
public class ScratchCardEraseProgress : MonoBehaviour
{
    private float m_Progress;

    /// <summary>Fires with the erased share (0..1) each time it grows.</summary>
    public event Action<float> OnProgress;

    internal float Progress
    {
        get { return m_Progress; }
    }

    internal void SetProgress(float progress)
    {
        m_Progress = Math.Min(1f, progress);
        if (OnProgress != null) OnProgress(m_Progress);
    }

    /// <summary>Back to nothing erased, without an event.</summary>
    internal void ResetProgress()
    {
        m_Progress = 0f;
    }
}
