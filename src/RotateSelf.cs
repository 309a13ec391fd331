/*
 * Spins the object endlessly about local Z, one full turn per 0.5 s. StartRotate does nothing
 * while a spin exists, and EndRotate kills every tween targeting the transform.
 */
using UnityEngine;
using Ixberex;
using DG.Tweening;

public class RotateSelf : MonoBehaviour
{
    Tweener m_Anim;
    public void StartRotate()
    {
        if (m_Anim == null)
        {
            m_Anim = transform.DOLocalRotate(new Vector3(0, 0, 360), 0.5f,RotateMode.FastBeyond360).SetLoops(-1);
        }
    }
    public void EndRotate()
    {
        if (m_Anim != null)
        {
            transform.DOKill();
            m_Anim = null;
        }
    }
}
