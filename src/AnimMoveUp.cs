/*
 * Drifts the object up to a random local Y of 160 to 299 (the int upper bound is exclusive) over
 * 3.5 to 5 s after a 0.6 to 1.2 s delay, restarting endlessly.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;

public class AnimMoveUp : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        int randY = Random.Range(160, 300);
        float randTime = Random.Range(3.5f, 5f);
        float randdelay = Random.Range(0.6f, 1.2f);
        transform.DOLocalMoveY(randY, randTime).SetDelay(randdelay).SetLoops(-1);
    }

    /// <summary>
    /// Variant that plays once and draws fresh random values on each completion by calling itself
    /// again.
    /// </summary>
    void PlayAnim()
    {
        int randY = Random.Range(160, 300);
        float randTime = Random.Range(3.5f, 5f);
        float randdelay = Random.Range(0.6f, 1.2f);
        transform.DOLocalMoveY(randY, randTime).SetDelay(randdelay).SetLoops(1).OnComplete(() => { PlayAnim(); });
    }
}
