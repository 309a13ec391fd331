// Stand-in for the scratch-card asset: ScratchCardMain, the switch and reveal of one card (global namespace, as ScratchPanel uses it without a using).
using UnityEngine;

/// <summary>
/// Lives on the card object together with ScratchCardController and ScratchCardEraseProgress.
/// </summary>
public class ScratchCardMain : MonoBehaviour
{
    /// <summary>Whether a drag over the card erases it.</summary>
    public bool CanScratch = true;

    /// <summary>Reveals the whole card: the erased share becomes 1 and OnProgress(1) fires.</summary>
    public void ShowAll()
    {
        GetComponent<ScratchCardEraseProgress>().SetProgress(1f);
    }
}
