/*
 * Points a guide hand at a target Transform passed in when the panel opens. Optional arguments
 * override the local offset, the bob vector and a stored animation name. UpdateUI puts the hand on
 * the target's world position and then shifts it by the offset in local space. If the bob vector
 * is non-zero, it loops a yoyo tween between that spot and the spot plus the vector.
 */
using DG.Tweening;
using SydaTia.Game;
using Ixberex;
using UnityEngine;

public class GuideSpineHandPanel : AbstractPanel
{
    [SerializeField]
    private Transform m_Hand;
    [SerializeField]
    protected Vector3 m_OffsetPos;

    private Transform m_Target;

    // NaN matches no position, so the first open places the hand even on a target at zero.
    protected Vector3 m_OldPos = new Vector3(float.NaN, float.NaN, 0f);

    private string m_SpineAnimName = null;

    [SerializeField]
    protected float m_FlySpeed = 500f;

    /// <summary>
    /// 移动到的坐标 0 不移动
    /// </summary>
    [SerializeField]
    protected Vector3 m_MoveToPos = new Vector3(0f, 15f, 0f);

    protected override void OnPanelOpen(params object[] args)
    {
        // With no arguments, the previous target and settings are kept, and nothing is redrawn.
        if (args.Length == 0)
        {
            return;
        }
        m_Target = args[0] as Transform;
        if (args.Length > 1)
        {
            // args[1] to args[3] must be a boxed Vector3, a boxed Vector3 and a string; any other
            // type makes these casts throw InvalidCastException.
            m_OffsetPos = (Vector3)args[1];
        }
        if (args.Length > 2)
        {
            m_MoveToPos = (Vector3)args[2];
        }
        if (args.Length > 3)
        {
            m_SpineAnimName = (string)args[3];
        }

        UpdateUI();
    }

    private void UpdateUI()
    {
        if (m_Target == null)
        {
            return;
        }
        Vector3 pos = GetHandPos();
        // Only x and y are compared, so a target that moves just in z is not re-placed.
        if (pos.x != m_OldPos.x || pos.y != m_OldPos.y)
        {
            m_Hand.position = pos;
            Vector3 pos1 = m_Hand.localPosition;
            pos1 += m_OffsetPos;
            m_Hand.localPosition = pos1;

            // Kills the running bob first, so re-placing the hand never stacks two looping tweens.
            // Example: with offset zero and bob vector (0,15,0), the hand swings between its local
            // y and y+15, one second each way.
            m_Hand.DOKill();
            if (m_MoveToPos != Vector3.zero)
            {
                m_Hand.DOLocalMove(pos1 + m_MoveToPos, 1).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
            }
            m_OldPos = pos;
        }
    }

    private Vector3 GetHandPos()
    {
        return m_Target.position;
    }
}
